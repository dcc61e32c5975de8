/*
 * Carries an image as a string named stream, together with its WebView2 capture-preview format and
 * its width and height.
 */
using Microsoft.Web.WebView2.Core;

namespace DorsaVio.Functions
{
    public class Base64Image
    {
        public string stream { get; set; }
        public CoreWebView2CapturePreviewImageFormat type { get; set; }
        public int width { get; set; }
        public int height { get; set; }
    }
}
