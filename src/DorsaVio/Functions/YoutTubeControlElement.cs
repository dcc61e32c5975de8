namespace DorsaVio.Functions
{
    /// <summary>
    /// One help video shown beside a message: the video ID and its title.
    /// </summary>
    public class YoutTubeControlElement
    {
        public string               ID { get; set; }
        public string               Title { get; set; }
    }
}
