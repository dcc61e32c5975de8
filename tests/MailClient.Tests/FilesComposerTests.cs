/*
 * Checks that FilesComposer splits a file into numbered ".part" files and merges them back into
 * the same bytes, each test in its own random temp folder that Dispose deletes. The expected names
 * follow base.index.ext.part, with the index padded to three digits by default or to the width
 * given to the constructor. Merging removes its parts on success and must keep them when the
 * result cannot be written.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using FRAMEWORK.Global;
using Xunit;

namespace MailClient.Tests
{
    /// <summary>
    /// Split a file into numbered parts and merge them back.
    /// </summary>
    public class FilesComposerTests : IDisposable
    {
        private readonly string _folder = Path.Combine(Path.GetTempPath(), "composer-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_folder, true);
        }

        [Fact]
        public void MergeOfSplitPartsGivesSameBytesOverLongerFile()
        {
            string input = Path.Combine(_folder, "in", "data.bin");
            string output = Path.Combine(_folder, "out");
            Directory.CreateDirectory(Path.GetDirectoryName(input));
            Directory.CreateDirectory(output);
            // The pattern i*7 % 251 changes from byte to byte (0, 7, 14, ...), so parts merged in
            // the wrong order would not match.
            byte[] bytes = Enumerable.Range(0, 25000).Select(i => (byte)(i * 7 % 251)).ToArray();
            File.WriteAllBytes(input, bytes);
            // A larger stale target of 30,000 zero bytes goes in first; the equality check below
            // only holds if the merge replaces it, rather than writing over its start and leaving
            // 5,000 old bytes.
            File.WriteAllBytes(Path.Combine(output, "data.bin"), new byte[30000]);

            var composer = new FilesComposer();
            composer._splitFileBySizeOfFiles(input, output, 1, FilesComposer.SizeType.KBytes);
            // 25,000 bytes in 1 KB parts gives indices 0 to 24, and the last one is written as
            // "024".
            Assert.Equal(25, Directory.GetFiles(output, "*.part").Length);
            Assert.True(File.Exists(Path.Combine(output, "data.024.bin.part")));

            composer._mergeFiles(output, "data.bin");
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(output, "data.bin")));
            Assert.Empty(Directory.GetFiles(output, "*.part"));
        }

        [Fact]
        public void PartsBeyondTheWidthOtherFilesPartsAndChunksOfGigabytes()
        {
            string input = Path.Combine(_folder, "data.bin");
            string output = Path.Combine(_folder, "out");
            Directory.CreateDirectory(output);
            byte[] bytes = Enumerable.Range(0, 12).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(input, bytes);
            // This part of another file shares the "data" prefix, and it must survive the merge of
            // "data.bin".
            File.WriteAllBytes(Path.Combine(output, "data2.0.bin.part"), new byte[] { 99 });

            // With width 1, index 11 still appears in full as "11".
            var composer = new FilesComposer(1);
            // Without a unit, the 12-byte file becomes twelve one-byte parts numbered 0 to 11.
            composer._splitFileBySizeOfFiles(input, output, 1);
            Assert.True(File.Exists(Path.Combine(output, "data.11.bin.part")));
            composer._mergeFiles(output, "data.bin");
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(output, "data.bin")));
            Assert.True(File.Exists(Path.Combine(output, "data2.0.bin.part")));

            // A 2 GB chunk exceeds the file, so one part holds all 12 bytes and no second part
            // exists.
            composer._splitFileBySizeOfFiles(input, output, 2, FilesComposer.SizeType.GBytes);
            Assert.Equal(bytes, File.ReadAllBytes(Path.Combine(output, "data.0.bin.part")));
            Assert.False(File.Exists(Path.Combine(output, "data.1.bin.part")));
        }

        [Fact]
        public void PartsAreKeptWhenTheMergedFileCannotBeWritten()
        {
            string input = Path.Combine(_folder, "data.bin");
            string output = Path.Combine(_folder, "out");
            Directory.CreateDirectory(output);
            File.WriteAllBytes(input, new byte[25000]);
            new FilesComposer()._splitFileBySizeOfFiles(input, output, 1, FilesComposer.SizeType.KBytes);
            // The merged file lands on a full disk.
            Process.Start("ln", "-s /dev/full \"" + Path.Combine(output, "data.bin") + "\"").WaitForExit();

            // Writes to /dev/full fail with "no space left on device", which surfaces as
            // IOException; all 25 parts must still exist afterwards.
            Assert.Throws<IOException>(() => new FilesComposer()._mergeFiles(output, "data.bin"));
            Assert.Equal(25, Directory.GetFiles(output, "*.part").Length);
        }
    }
}
