/*
 * Tests Crypt's MD5 hashing, password-based string encryption and the marked data format,
 * including whole files rewritten in place. Encrypted data carries a leading marker and only
 * marked text is decrypted. Unmarked text passes through, and data that fails to decrypt leaves a
 * file unchanged with false as the result.
 */
using System.IO;
using DorsaVio.Functions;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// MD5, text with a password, and the computer-bound data and file format.
    /// </summary>
    public class CryptTests
    {
        [Fact]
        public void MD5OfAbc()
        {
            // "abc" is the standard MD5 test vector; whitespace-only input gives null instead of a
            // hash.
            Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Crypt._MD5_encrypt("abc"));
            Assert.Null(Crypt._MD5_encrypt(" "));
        }

        [Fact]
        public void TextWithPasswordRoundTripsOnlyWithThatPassword()
        {
            string secret = Crypt._enCryptString("Grüße an Anna", "geheim");
            Assert.NotEqual("Grüße an Anna", secret);
            Assert.Equal("Grüße an Anna", Crypt._deCryptString(secret, "geheim"));
            // A wrong password yields some other text rather than an exception.
            Assert.NotEqual("Grüße an Anna", Crypt._deCryptString(secret, "falsch"));
            // An empty password gives null.
            Assert.Null(Crypt._enCryptString("text", ""));
        }

        [Fact]
        public void ComputerBoundDataRoundTripsAndPlainTextPassesThrough()
        {
            string data = Crypt._enCryptZenlaTecData("theme=klassisch");
            Assert.StartsWith("<!4UC#!>", data);
            Assert.Equal("theme=klassisch", Crypt._deCryptZenlaTecData(data));
            Assert.Equal("plain text", Crypt._deCryptZenlaTecData("plain text"));
            // The registration ID in RunTime equals a freshly created one, so it stays the same
            // between calls.
            Assert.Equal(RunTime.__registrationID, new LicenseManager()._createRegistrationID());
        }

        [Fact]
        public void EncryptedFileIsDecryptedInPlace()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, Crypt._enCryptZenlaTecData("a=1\r\nb=2\r\n"));
                // Decryption rewrites the file with the plain text and reports true.
                Assert.True(Crypt._deCryptZenlaTecFile(path));
                Assert.Equal("a=1\r\nb=2\r\n", File.ReadAllText(path));

                // Data of another computer can't be decrypted here: the file stays as it is.
                string foreign = "<!4UC#!>" + Crypt._enCryptString("a=1", "another computer");
                File.WriteAllText(path, foreign);
                Assert.False(Crypt._deCryptZenlaTecFile(path));
                Assert.Equal(foreign, File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void PlainFileIsEncryptedOnceAndDecryptsBack()
        {
            string path = Path.GetTempFileName();
            try
            {
                File.WriteAllText(path, "a=1\r\nb=2\r\n");
                // Encrypting a plain file returns true and puts the marker at its start.
                Assert.True(Crypt._enCryptFile(path));
                Assert.StartsWith("<!4UC#!>", File.ReadAllText(path));
                Assert.True(Crypt._deCryptZenlaTecFile(path));
                Assert.Equal("a=1\r\nb=2\r\n", File.ReadAllText(path));

                // Passing false writes a different marker; _deCryptZenlaTecFile reverses both
                // forms.
                Assert.True(Crypt._enCryptFile(path, false));
                Assert.StartsWith("<!4AC#!>", File.ReadAllText(path));
                Assert.True(Crypt._deCryptZenlaTecFile(path));
                Assert.Equal("a=1\r\nb=2\r\n", File.ReadAllText(path));
            }
            finally
            {
                File.Delete(path);
            }
        }
    }
}
