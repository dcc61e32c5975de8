/*
 * Converts strings to numbers, booleans and GUIDs, and cleans, replaces or shortens text.
 * Conversions return a fallback value instead of throwing: 0, false, Guid.Empty or -1, depending
 * on the method and on where the input failed. _formatString chains null replacement, truncation,
 * lowercasing and _removeInvalidChars, and _getEMailAddressFromString builds on
 * _getEMailAddressesFromString.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace DorsaVio.Functions
{
    public static class Format
    {
        /// <summary>
        /// Returns 0 when Validation._isNumeric rejects the input; parsing uses Convert.ToDecimal
        /// with the current culture.
        /// </summary>
        public static decimal _convertToDecimal(string thisValue)
        {
            decimal _return = 0;

            if (Validation._isNumeric(thisValue))
            {
                _return = Convert.ToDecimal(thisValue);
            }

            return _return;
        }

        /// <summary>
        /// Goes through double so decimal strings are accepted; Convert.ToInt32 rounds to the
        /// nearest even integer on ties, so "2.5" gives 2 and "3.5" gives 4. Non-numeric input
        /// gives 0 and a failed conversion gives -1, the same as the input "-1".
        /// </summary>
        public static int _convertToInt(string thisValue)
        {
            int _return = 0;

            if (Validation._isNumeric(thisValue))
            {
                try
                {
                    _return = Convert.ToInt32(Convert.ToDouble(thisValue));
                }
                catch
                {
                    _return = -1;
                }
            }

            return _return;
        }

        public static bool _convertToBool(string thisValue)
        {
            bool _return = false;

            if (thisValue == null)
            {
                return false;
            }
            
            // Matching is case-insensitive; only "true", "1", "ja", "yes" and "on" give true, and
            // everything else gives false.
            switch (thisValue.ToLower())
            {
                case "true":
                    _return = true;
                    break;

                case "1":
                    _return = true;
                    break;

                case "ja":
                    _return = true;
                    break;

                case "yes":
                    _return = true;
                    break;

                case "on":
                    _return = true;
                    break;

                default:
                    _return = false;
                    break;
            }

            return _return;
        }

        public static string _convertBoolToYesNo(bool thisValue, string yes, string no)
        {
            if (thisValue)
            {
                return yes;
            }
            else
            {
                return no;
            }
        }

        public static Guid _convertToGUID(string guid)
        {
            Guid _return = Guid.Empty;

            if (Validation._isGUID(guid))
            {
                try
                {
                    _return = Guid.Parse(guid);
                }
                catch
                {
                    _return = Guid.Empty;
                }
            }

            return _return;
        }

        /// <summary>
        /// Same fallback scheme as _convertToInt: 0 for non-numeric input, -1 when float.Parse
        /// fails.
        /// </summary>
        public static float _convertToFloat(string thisValue)
        {
            float _return = 0;

            if (Validation._isNumeric(thisValue))
            {
                try
                {
                    _return = float.Parse(thisValue);
                }
                catch
                {
                    _return = -1;
                }
            }

            return _return;
        }

        public static string _formatNumeric(string numeric)
        {
            string _return = numeric;

            // Pads a single-character numeric string to two digits: "7" gives "07", while "12" and
            // non-numeric input come back unchanged.
            if (Validation._isNumeric(numeric) && numeric.Length == 1)
            {
                _return = "0" + numeric;
            }

            return _return;
        }

        public static string _formatCurrency(decimal numeric, int decimalChar = 2)
        {
            // Uses the "C" format with decimalChar decimal places in the current culture's
            // currency format.
            return numeric.ToString("C" + decimalChar.ToString());
        }

        public static string _replaceIsNull(object input, string replace)
        {
            if (input == null)
            {
                return replace;
            }
            else
            {
                return Convert.ToString(input);
            }
        }

        public static string _replace(string input, string replace, string replaceWith)
        {
            // A null or empty input returns replaceWith, not the input.
            if (!string.IsNullOrEmpty(input))
            {
                return input.Replace(replace, replaceWith);
            }
            else
            {
                return replaceWith;
            }
        }

        public static string _replaceIsNullOrEmpty(object input, string replace)
        {
            // Whitespace-only input counts as empty here.
            if (input == null || input.ToString().Trim() == "")
            {
                return replace;
            }
            else
            {
                return Convert.ToString(input);
            }
        }

        /// <summary>
        /// Steps run in a fixed order: null replacement, cut to maxLength, optional lowercasing,
        /// then removal of invalidChars. Because removal comes after the cut and also trims, the
        /// result can be shorter than maxLength.
        /// </summary>
        public static string _formatString(string input, string replaceNull, string invalidChars, int maxLength, bool toLower)
        {
            string _return = input;

            if (_return == null && replaceNull != null)
            {
                _return = replaceNull;
            }

            if (!string.IsNullOrEmpty(_return))
            {
                if (_return.Length > maxLength)
                {
                    _return = _return.Substring(0, maxLength);
                }
            }

            if (!string.IsNullOrEmpty(_return) && toLower)
            {
                _return = _return.ToLower();
            }

            // Validierung mit Funktion
            if (!string.IsNullOrEmpty(_return) && !string.IsNullOrEmpty(invalidChars))
            {
                _return = _removeInvalidChars(_return, invalidChars);
            }

            return _return;
        }

        /// <summary>
        /// Keeps characters found in allowChars plus newline, tab and carriage return, after
        /// trimming the input and stripping leading underscores. With enableReplace, German umlauts
        /// and ß are transliterated, so "Grüße" gives "Gruesse". Any other rejected character first
        /// trims what has been built so far, then appends replaceString. Null or blank input, or a
        /// null allowChars, gives "".
        /// </summary>
        public static string _removeSpecialChars(string inputString, string allowChars, bool enableReplace, string replaceString = " ")
        {
            string _return = "";
            try
            {
                if (inputString != null && inputString.Trim() != "")
                {
                    if (replaceString == null)
                    {
                        replaceString = " ";
                    }

                    inputString = inputString.Trim();
                    while (inputString.StartsWith("_"))
                    {
                        inputString = inputString.Substring(1);
                    }

                    char[] chars = inputString.ToCharArray();
                    for (int intLauf = 0; intLauf <= chars.Length - 1; intLauf++)
                    {
                        if (allowChars.IndexOf(chars[intLauf].ToString()) > -1 || chars[intLauf].ToString() == "\n" || chars[intLauf].ToString() == "\t" || chars[intLauf].ToString() == "\r")
                        {
                            _return = _return + chars[intLauf].ToString();
                        }
                        else
                        {
                            if (enableReplace)
                            {
                                switch (chars[intLauf].ToString())
                                {
                                    case "ß":
                                        _return = _return + "ss";
                                        break;

                                    case "ö":
                                        _return = _return + "oe";
                                        break;

                                    case "ä":
                                        _return = _return + "ae";
                                        break;

                                    case "ü":
                                        _return = _return + "ue";
                                        break;

                                    case "Ö":
                                        _return = _return + "Oe";
                                        break;

                                    case "Ä":
                                        _return = _return + "Ae";
                                        break;

                                    case "Ü":
                                        _return = _return + "Ue";
                                        break;

                                    default:
                                        // Trimming before appending keeps runs of rejected
                                        // characters from piling up leading spaces: with
                                        // allowChars "ab", "a !b" gives "a b".
                                        _return = _return.Trim();
                                        _return = _return + replaceString;
                                        break;
                                }
                            }
                            else
                            {
                                _return = _return + replaceString;
                            }
                        }
                    }
                }
            }
            catch
            {
                _return = "";
            }

            return _return;
        }

        /// <summary>
        /// Trims the input and then removes every occurrence of each listed character; null or
        /// empty input comes back as is, and on an exception the untrimmed original is returned.
        /// </summary>
        public static string _removeInvalidChars(string inputString, char[] zeichen)
        {
            string _return = inputString;

            try
            {
                if (!string.IsNullOrEmpty(inputString))
                {
                    _return = inputString.Trim();
                    for (int intLauf = 0; intLauf <= zeichen.Length - 1; intLauf++)
                    {
                        _return = _return.Replace(Convert.ToString(zeichen[intLauf]), "");
                    }
                }
            }
            catch
            {
                _return = inputString;
            }

            return _return;
        }

        /// <summary>
        /// String form of the overload above; a null invalidChars throws inside the try and returns
        /// the original input.
        /// </summary>
        public static string _removeInvalidChars(string inputString, string invalidChars)
        {
            string _return = inputString;

            try
            {
                if (!string.IsNullOrEmpty(inputString))
                {
                    _return = inputString.Trim();

                    char[] chars = invalidChars.ToCharArray();
                    for (int intLauf = 0; intLauf <= chars.Length - 1; intLauf++)
                    {
                        _return = _return.Replace(Convert.ToString(chars[intLauf]), "");
                    }
                }
            }
            catch
            {
                _return = inputString;
            }

            return _return;
        }

        public static string _replaceCaseInsensitive(string input, string search, string replacement)
        {
            try
            {
                // Regex.Escape makes the search text literal, and doubling "$" keeps the
                // replacement from being read as group references, so replacing "abc" in "ABCd"
                // with "$1" gives "$1d". Any exception returns the input unchanged.
                return Regex.Replace(
                    input,
                    Regex.Escape(search),
                    replacement.Replace("$", "$$"),
                    RegexOptions.IgnoreCase
                );
            }
            catch
            {
                return input;
            }
        }

        public static string _formatSize(long value, SizeUnits unit)
        {
            // The enum position is the power of 1024: 1536 with KB gives 1.5, formatted as "1.50"
            // with the current culture's decimal separator.
            return (value / Math.Pow(1024, (long)unit)).ToString("0.00");
        }

        public static List<string> _getEMailAddressesFromString(string value)
        {
            List<string> _return = new List<string>();

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // Matches local part, "@", domain and a 2 to 6 letter ending, ignoring case;
                    // returns an empty list for null or empty input and null on an exception.
                    Regex regex = new Regex(@"[A-Z0-9._%+-]+@[A-Z0-9.-]+\.[A-Z]{2,6}", RegexOptions.IgnoreCase);
                    var mail = regex.Matches(value);
                    if (mail != null && mail.Count > 0)
                    {
                        foreach (Match match in mail)
                        {
                            _return.Add(match.Value);
                        }
                    }
                }
            }
            catch
            {
                _return = null;
            }

            return _return;
        }

        /// <summary>
        /// Returns the first extracted address that also passes Validation._isValidEmail, or null
        /// if none does.
        /// </summary>
        public static string _getEMailAddressFromString(string value)
        {
            string _return = null;

            try
            {
                if (!string.IsNullOrEmpty(value))
                {
                    var mail = _getEMailAddressesFromString(value);
                    if (mail != null && mail.Count > 0)
                    {
                        foreach (string m in mail)
                        {
                            if (Validation._isValidEmail(m))
                            {
                                _return = m;
                                break;
                            }
                        }
                    }
                }
            }
            catch
            {
                _return = null;
            }

            return _return;
        }

        /// <summary>
        /// The order of the members sets the exponent used by _formatSize, so inserting a member
        /// would shift every unit after it.
        /// </summary>
        public enum SizeUnits
        {
            Byte,
            KB,
            MB,
            GB,
            TB,
            PB,
            EB,
            ZB,
            YB
        }
    }
}
