using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using static DorsaVio.Functions.MailManager;

namespace DorsaVio.Functions
{
    /// <summary>
    /// The state of one local mail folder, stored as JSON in its folderState.ifo.
    /// </summary>
    public class FolderState
    {
        public FolderState()
        {
            _reset();
        }

        private void                _reset()
        {
            __eMailFolderType       = EMailFolderType.Unknow;
            __hidden                = false;
        }

        /// <summary>
        /// Resets the instance, then fills it from the file, so one instance can be reused across
        /// folders. False for a missing, empty or unreadable file.
        /// </summary>
        public bool                 _load(string path)
        {
            bool                    value = false;

            _reset();

            try
            {
                string              stateData = IO._getFileStream(path);

                if (!string.IsNullOrEmpty(stateData))
                {
                    JsonConvert.PopulateObject(stateData, this);
                    value = true;
                }
            }
            catch
            {
                _reset();
                value = false;
            }

            return value;
        }

        [JsonConverter(typeof(StringEnumConverter))]
        public EMailFolderType      __eMailFolderType { get; set; }
        public bool                 __hidden { get; set; }
    }
}
