using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace DorsaVio.Functions
{
    /// <summary>
    /// Checks whether a text can be read as the type that Format and DateTimes convert it to.
    /// </summary>
    public static class Validation
    {
        private static readonly string[]    DateTimeFormats = new string[] { "d.M.yyyy", "d.M.yyyy H:mm", "d.M.yyyy H:mm:ss",
                                                                             "yyyy-M-d", "yyyy-M-d H:mm", "yyyy-M-d H:mm:ss",
                                                                             "yyyy-M-dTH:mm:ss", "yyyy-M-dTH:mm:ssZ" };

        /// <summary>
        /// True for a finite number in the current culture, as Convert.ToDouble reads it; false
        /// for null, empty text, words and "NaN".
        /// </summary>
        public static bool                  _isNumeric(string value)
        {
            double                          number;

            return !string.IsNullOrEmpty(value)
                   && double.TryParse(value, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.CurrentCulture, out number)
                   && !double.IsNaN(number) && !double.IsInfinity(number);
        }

        /// <summary>
        /// True for "1", "0", "true" and "false" in any case, the values _saveUserConfig writes.
        /// </summary>
        public static bool                  _isBool(string value)
        {
            switch ((value ?? "").Trim().ToLower())
            {
                case "1":
                case "0":
                case "true":
                case "false":
                    return true;

                default:
                    return false;
            }
        }

        /// <summary>
        /// True for a date in the current culture, a German date ("24.12.2026", with or without
        /// time) or an ISO date ("2026-12-24", "2026-12-24 10:30:15", "2026-12-24T10:30:15Z").
        /// </summary>
        public static bool                  _isDateTime(string value)
        {
            DateTime                        dateTime;

            return !string.IsNullOrEmpty(value)
                   && (DateTime.TryParse(value, out dateTime)
                       || DateTime.TryParseExact(value.Trim(), DateTimeFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out dateTime));
        }

        public static bool                  _isGUID(string value)
        {
            Guid                            guid;

            return Guid.TryParse(value, out guid);
        }

        /// <summary>
        /// True for one plain address such as "anna@example.org": no spaces, names or brackets.
        /// </summary>
        public static bool                  _isValidEmail(string value)
        {
            return !string.IsNullOrEmpty(value) && Regex.IsMatch(value, @"^[^@\s<>()\[\],;:""]+@[^@\s<>()\[\],;:""]+\.[A-Za-z]{2,}$");
        }
    }
}
