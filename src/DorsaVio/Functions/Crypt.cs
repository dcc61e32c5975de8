/*
 * Turns text into an MD5 hex digest, and into AES ciphertext and back, with the key always taken
 * as the MD5 hash of a password. Encrypted text is stored as Base64 behind one of two
 * eight-character headers: "<!4AC#!>" marks text under DefaultKey and "<!4UC#!>" marks text under
 * RunTime.__registrationID, and the decrypting methods choose the password from that header.
 * _enCryptFile puts a plain file behind the first header and can then move it to the second, while
 * _deCryptZenlaTecFile writes the plain text back. Failures are caught and come back as null,
 * false or the unchanged input.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace DorsaVio.Functions
{
    public static class Crypt
    {
        /// <summary>
        /// Used by both _enCryptString and _deCryptString; its 16 bytes match the 128-bit AES
        /// block, and text encrypted with one set of bytes decrypts only with the same set.
        /// </summary>
        private static readonly byte[]  IV = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8,
                                                          9, 10, 11, 12, 13, 14, 15, 16 };

        private static readonly int     BlockSize = 128;

        /// <summary>
        /// Password for texts and files behind the "&lt;!4AC#!&gt;" header; data already stored
        /// that way no longer decrypts if this value changes.
        /// </summary>
        private static readonly string  DefaultKey = "<DEFAULT_KEY>";

        /// <summary>
        /// Returns the 16-byte MD5 digest of the input's UTF-8 bytes as 32 lowercase hex
        /// characters, two per byte from "x2". For null or blank input, the thrown
        /// ArgumentException lands in the empty catch, so the method returns null instead of
        /// throwing.
        /// </summary>
        public static string            _MD5_encrypt(string input)
        {
            string                      value = null;

            try
            {
                if (input == null || input.Trim() == "")
                {
                    throw new ArgumentException(@"input darf nicht null und nicht leer sein");
                }

                MD5CryptoServiceProvider    md5 = new MD5CryptoServiceProvider();
                byte[]                      binary = Encoding.UTF8.GetBytes(input);
                StringBuilder               stringBuilder = new StringBuilder();

                binary = md5.ComputeHash(binary);

                foreach (byte item in binary)
                {
                    stringBuilder.Append(item.ToString("x2"));
                }

                value = stringBuilder.ToString();
            }
            catch
            {
            }

            return value;
        }


        /// <summary>
        /// Encrypts the UTF-16 bytes of the input with AES and returns them as Base64. The key is
        /// the 16-byte MD5 hash of the UTF-16 password, so AES runs with a 128-bit key whatever the
        /// password length. A null or empty input or password, and any exception, give null.
        /// </summary>
        public static string            _enCryptString(string input, string password)
        {
            string                      value = null;

            try
            {
                if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(password))
                {
                    byte[] stream = UnicodeEncoding.Unicode.GetBytes(input);
                    Aes aes = Aes.Create();
                    MD5 md5 = MD5.Create();
                    aes.BlockSize = BlockSize;
                    aes.Key = md5.ComputeHash(Encoding.Unicode.GetBytes(password));
                    aes.IV = IV;

                    using (MemoryStream memorystream = new MemoryStream())
                    {
                        using (CryptoStream encryptionstream = new CryptoStream(memorystream, aes.CreateEncryptor(), CryptoStreamMode.Write))
                        {
                            encryptionstream.Write(stream, 0, stream.Length);
                            encryptionstream.FlushFinalBlock();
                        }

                        value = Convert.ToBase64String(memorystream.ToArray());
                    }
                }
            }
            catch
            {
                value = null;
            }

            return value;
        }


        /// <summary>
        /// Reverses _enCryptString with the same MD5-derived key and IV, returning null for empty
        /// arguments or for any exception, such as one from bad Base64.
        /// </summary>
        public static string                _deCryptString(string input, string password)
        {
            string                          value = null;

            try
            {
                if (!string.IsNullOrEmpty(input) && !string.IsNullOrEmpty(password))
                {
                    byte[] stream = Convert.FromBase64String(input);
                    Aes aes = Aes.Create();
                    MD5 md5 = MD5.Create();

                    aes.Key = md5.ComputeHash(Encoding.Unicode.GetBytes(password));
                    aes.IV = IV;

                    using (MemoryStream memorystream = new MemoryStream(stream))
                    {
                        using (CryptoStream decryptionstream = new CryptoStream(memorystream, aes.CreateDecryptor(), CryptoStreamMode.Read))
                        {
                            byte[]              bytes = new byte[stream.Length];

                            decryptionstream.Read(bytes, 0, bytes.Length);

                            value = Encoding.Unicode.GetString(bytes);
                        }
                    }

                    if (!string.IsNullOrEmpty(value))
                    {
                        // The read buffer is as long as the ciphertext, so its unused tail stays
                        // zero and decodes to '\0' characters. For example, a two-character text
                        // is 4 UTF-16 bytes with a 16-byte ciphertext, so the 12 spare zero bytes
                        // become six '\0' characters that are removed here.
                        value = value.Replace("\0", "");
                    }
                }
            }
            catch
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        /// Encrypts under RunTime.__registrationID behind the "&lt;!4UC#!&gt;" header, then
        /// decrypts the result again. It returns null unless that round trip gives back exactly the
        /// input, so any non-null result decrypts to the input with the current registration ID. A
        /// null or empty input gives null.
        /// </summary>
        public static string            _enCryptZenlaTecData(string input)
        {
            string                      value = null;

            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    value = "<!4UC#!>" + _enCryptString(input, RunTime.__registrationID);

                    // INTEGRITY-CHECK
                    if (input != _deCryptZenlaTecData(value))
                    {
                        value = null;
                    }
                }
            }
            catch
            {
                value = null;
            }

            return value;
        }

        /// <summary>
        /// Returns the input unchanged when it has neither header, and also, through the catch,
        /// when decrypting throws. Otherwise the text after the eight-character header is decrypted
        /// with the password that the header names.
        /// </summary>
        public static string            _deCryptZenlaTecData(string input)
        {
            string                      value = input;

            try
            {
                if (!string.IsNullOrEmpty(input))
                {
                    if (input.StartsWith("<!4AC#!>"))
                    {
                        value = input.Substring(8);
                        value = _deCryptString(value, DefaultKey);
                    }

                    if (input.StartsWith("<!4UC#!>"))
                    {
                        value = input.Substring(8);
                        value = _deCryptString(value, RunTime.__registrationID);
                    }

                    if (!string.IsNullOrEmpty(value))
                    {
                        value = value.Replace("\0", "");
                    }
                }
            }
            catch
            {
                value = input;
            }
            finally
            {
                // Evtl. Ergebnis leer 
                value = Format._replaceIsNullOrEmpty(value, input);
            }

            return value;
        }

        /// <summary>
        /// Rewrites a file that has a header as its plain text, using the password that the header
        /// names. It returns true when there is nothing to do: no path, a missing or empty file, or
        /// a file without either header. It returns false when decryption gives nothing, when
        /// IO._createTextFile reports failure, or on an exception; the &amp;&amp; skips the write
        /// when decryption gave nothing.
        /// </summary>
        public static bool              _deCryptZenlaTecFile(string filePath)
        {
            bool                        value = true;
            bool                        wasdecrypted = false;
            string                      bufferValue = string.Empty;

            try
            {
                if (!string.IsNullOrEmpty(filePath) && IO._existFile(filePath))
                {
                    string              buffer = IO._getFileStream(filePath, null);

                    if (!string.IsNullOrEmpty(buffer))
                    {
                        if (buffer.StartsWith("<!4AC#!>"))
                        {
                            bufferValue = buffer.Substring(8);
                            bufferValue = _deCryptString(bufferValue, DefaultKey);
                            wasdecrypted = true;
                        }

                        if (buffer.StartsWith("<!4UC#!>"))
                        {
                            bufferValue = buffer.Substring(8);
                            bufferValue = _deCryptString(bufferValue, RunTime.__registrationID);
                            wasdecrypted = true;
                        }

                        if (wasdecrypted)
                        {
                            if (!string.IsNullOrEmpty(bufferValue))
                            {
                                bufferValue = bufferValue.Replace("\0", "");
                            }

                            // File ohne Header; a file that can't be decrypted stays as it is
                            value = !string.IsNullOrEmpty(bufferValue) && IO._createTextFile(filePath, bufferValue, false);
                        }
                    }
                }
            }
            catch
            {
                value = false;
            }

            return value;
        }

        /// <summary>
        /// Encrypts a file in place in up to two steps, reading and writing with Encoding.Default.
        /// Text without a header is first stored behind "&lt;!4AC#!&gt;" under DefaultKey. With
        /// enableUC, any text behind that header is then decrypted and stored again through
        /// _enCryptZenlaTecData under the registration ID. A plain file therefore ends up behind
        /// "&lt;!4UC#!&gt;" after two writes, while a file already behind that header is left alone
        /// and gives false.
        /// </summary>
        public static bool              _enCryptFile(string filePath, bool enableUC = true)
        {
            bool                        value = false;

            try
            {
                if (!string.IsNullOrEmpty(filePath) && File.Exists(filePath))
                {
                    string              buffer = File.ReadAllText(filePath, Encoding.Default);

                    // NICHT VERSCHLÜSSELT
                    if (!buffer.StartsWith("<!4AC#!>") && !buffer.StartsWith("<!4UC#!>"))
                    {
                        buffer = _enCryptString(buffer, DefaultKey);

                        if (!string.IsNullOrEmpty(buffer))
                        {
                            buffer = "<!4AC#!>" + buffer;
                            File.WriteAllText(filePath, buffer, Encoding.Default);
                            value = true;
                        }
                    }

                    // VERSCHLÜSSELT WURDE AC (also a file just encrypted above)
                    if (enableUC && buffer.StartsWith("<!4AC#!>"))
                    {
                        buffer = buffer.Substring(8);
                        buffer = _deCryptString(buffer, DefaultKey);

                        if (!string.IsNullOrEmpty(buffer))
                        {
                            File.WriteAllText(filePath, _enCryptZenlaTecData(buffer), Encoding.Default);
                            value = true;
                        }
                    }
                }
            }
            catch
            {
                value = false;
            }

            return value;
        }
    }
}
