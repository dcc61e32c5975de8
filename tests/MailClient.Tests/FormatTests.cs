/*
 * Checks Format's conversions from strings to values, its text cleanup and its address extraction
 * under the invariant culture. The constructor switches the thread culture so that "3.7" and
 * "1.50" use a dot, and Dispose restores the culture captured before the switch.
 */
using System;
using System.Globalization;
using System.Threading;
using DorsaVio.Functions;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// Text and number formatting and conversion.
    /// </summary>
    public class FormatTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this holds the culture that was
        /// in effect before the switch.
        /// </summary>
        private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

        public FormatTests()
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _culture;
        }

        [Fact]
        public void ConvertsBoolsNumbersAndSizes()
        {
            Assert.True(Format._convertToBool("ja"));
            Assert.True(Format._convertToBool("ON"));
            Assert.False(Format._convertToBool("nein"));
            Assert.False(Format._convertToBool(null));
            // "3.7" gives 4, so the value is rounded, not truncated. Unparsable text and NaN give
            // 0, and a value beyond the int range gives -1.
            Assert.Equal(4, Format._convertToInt("3.7"));
            Assert.Equal(0, Format._convertToInt("abc"));
            Assert.Equal(0, Format._convertToInt("NaN"));
            Assert.Equal(-1, Format._convertToInt("99999999999"));
            Assert.Equal(2.5m, Format._convertToDecimal("2.5"));
            Assert.Equal(Guid.Empty, Format._convertToGUID("kein guid"));
            Assert.Equal("05", Format._formatNumeric("5"));
            // 1536 bytes divided by 1024 is 1.5, shown with two decimals as "1.50".
            Assert.Equal("1.50", Format._formatSize(1536, Format.SizeUnits.KB));
        }

        [Fact]
        public void CleansText()
        {
            // The expected result drops the underscores and the "!", and spells ü, ß and ö out as
            // ue, ss and oe.
            Assert.Equal("Gruesse aus Koeln", Format._removeSpecialChars("__Grüße aus Köln!", "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ ", true, ""));
            Assert.Equal("hallo", Format._formatString("HALLO WELT", null, "", 5, true));
            Assert.Equal("-", Format._formatString(null, "-", "", 5, false));
            Assert.Equal("abc", Format._removeInvalidChars(" a?b&c ", "?&"));
            // Input made only of whitespace counts as empty and is replaced.
            Assert.Equal("x", Format._replaceIsNullOrEmpty(" ", "x"));
            Assert.Equal("Hallo Anna", Format._replaceCaseInsensitive("Hallo NAME", "name", "Anna"));
        }

        [Fact]
        public void FindsFirstValidAddressInText()
        {
            // Only the first address is returned, without the angle brackets or the trailing
            // comma.
            Assert.Equal("anna@example.org", Format._getEMailAddressFromString("Von: Anna <anna@example.org>, Kopie bob@example.de"));
            Assert.Equal(2, Format._getEMailAddressesFromString("anna@example.org; bob@example.de").Count);
            Assert.Null(Format._getEMailAddressFromString("keine Adresse"));
        }
    }
}
