using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

namespace DorsaVio.Functions
{
    public static class ImageFunctions
    {
        /// <summary>
        /// The image from localPath when it is there; else it is downloaded from the URL, saved
        /// under localPath and loaded from there. Null on failure.
        /// </summary>
        public static BitmapImage       _bitmapImageFromUrl(string url, string localPath)
        {
            BitmapImage                 value = null;

            try
            {
                if (!IO._existFile(localPath))
                {
                    // Downloaded on a pool thread, so waiting here cannot block the UI thread's
                    // continuation of the download.
                    byte[]              bytes = Task.Run(() => HttpFunctions._downloadAsync(url)).Result;

                    if (bytes == null || bytes.Length == 0)
                    {
                        return null;
                    }

                    IO._createFolder(Path.GetDirectoryName(localPath), true);
                    File.WriteAllBytes(localPath, bytes);
                }

                value = new BitmapImage();
                value.BeginInit();
                value.CacheOption = BitmapCacheOption.OnLoad;
                value.UriSource = new Uri(localPath, UriKind.Absolute);
                value.EndInit();
            }
            catch (Exception ex)
            {
                ErrorHandling._writeToLogFile("ImageFunctions", "_bitmapImageFromUrl", ex);
                value = null;
            }

            return value;
        }
    }
}
