/*
 * Holds horizontal and vertical DPI scale factors, which a new instance sets to 1 each.
 */
namespace DorsaVio.Functions
{
    public class DPIScaleFactor
    {
        public float        __dpiX { get; set; }
        public float        __dpiY { get; set; }


        public DPIScaleFactor()
        {
            __dpiX = 1F;
            __dpiY = 1F;
        }
    }
}
