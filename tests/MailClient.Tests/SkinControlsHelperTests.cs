/*
 * Checks how SkinControlsHelper reads colors and fonts from settings text and maps scale levels to
 * factors.
 */
using System.Drawing;
using System.Globalization;
using System.Threading;
using DorsaVio.Functions;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// The System.Drawing parts of the skin helpers.
    /// </summary>
    public class SkinControlsHelperTests
    {
        [Fact]
        public void ColorsFromSettingsText()
        {
            // Colors are compared via ToArgb because Color equality also compares name and
            // known-color state, so FromArgb(0,0,255) would not equal Color.Blue. The accepted
            // forms are three semicolon parts as RGB, four comma parts with alpha first,
            // #AARRGGBB, #RRGGBB with alpha 255, and color names. "rgba(...)", bad hex and empty
            // text return the fallback.
            Assert.Equal(Color.FromArgb(10, 20, 30).ToArgb(), SkinControlsHelper._getColor("10;20;30", Color.Red).ToArgb());
            Assert.Equal(Color.FromArgb(40, 10, 20, 30).ToArgb(), SkinControlsHelper._getColor("40,10,20,30", Color.Red).ToArgb());
            Assert.Equal(Color.FromArgb(255, 16, 32, 48).ToArgb(), SkinControlsHelper._getColor("#FF102030", Color.Red).ToArgb());
            Assert.Equal(Color.FromArgb(255, 16, 32, 48).ToArgb(), SkinControlsHelper._getColor("#102030", Color.Red).ToArgb());
            Assert.Equal(Color.Red, SkinControlsHelper._getColor("rgba(1,2,3,4)", Color.Red));
            Assert.Equal(Color.Red, SkinControlsHelper._getColor("#XYZ", Color.Red));
            Assert.Equal(Color.Red, SkinControlsHelper._getColor("", Color.Red));
            Assert.Equal(Color.Blue.ToArgb(), SkinControlsHelper._getColor("Blue", Color.Red).ToArgb());
        }

        [Fact]
        public void FontsFromSettingsText()
        {
            // The culture is set so that the size text parses the same on any machine.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            var defaultFont = new Font(FontFamily.GenericSansSerif, 9);

            Font font = SkinControlsHelper._getFont("Arial;12;bold", defaultFont, 10);
            Assert.Equal(12, font.Size);
            Assert.Equal(FontStyle.Bold, font.Style);

            // With the extra true argument, the test expects the default font's size 9 and an
            // underline style instead of the parsed values.
            font = SkinControlsHelper._getFont("Arial;12", defaultFont, 10, true);
            Assert.Equal(9, font.Size);
            Assert.Equal(FontStyle.Underline, font.Style);
            Assert.Null(SkinControlsHelper._getFont("", null, 10));
        }

        [Fact]
        public void ScaleLevels()
        {
            // Level 11, the default scale factor in the settings tests, maps to 1.0. Levels 8 and
            // 16 give 0.65 and 1.55, and 20 gives 1.0.
            Assert.Equal(0.65, SkinControlsHelper._getScaleXY(8));
            Assert.Equal(1.0, SkinControlsHelper._getScaleXY(11));
            Assert.Equal(1.55, SkinControlsHelper._getScaleXY(16));
            Assert.Equal(1.0, SkinControlsHelper._getScaleXY(20));
        }
    }
}
