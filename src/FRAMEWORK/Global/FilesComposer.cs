using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace FRAMEWORK.Global {
    /// <summary>
    /// Split and merge files
    /// </summary>
    public class FilesComposer {
        #region Variables

        public const string __cutUpExtension = ".part";
        public const string __separator = ".";

        /// <summary>
        /// Width of the zero-padded part number; split and merge must use the same width so that
        /// name order matches part order.
        /// </summary>
        private readonly int __zerosInFilesNumbered = 3;

        public enum SizeType {
            Bytes,
            KBytes,
            MBytes,
            GBytes
        }

        #endregion

        /// <summary>
        /// Zero or negative values keep the default width of 3.
        /// </summary>
        public FilesComposer(int zerosInFilesNumbered = 3) {
            if (zerosInFilesNumbered > 0) {
                this.__zerosInFilesNumbered = zerosInFilesNumbered;
            }
        }

        #region _splitFileBySizeOfFiles

        /// <summary>
        /// EXAMPLE:
        /// FilesComposer filesComposer = new FilesComposer(zerosForNumering);
        /// filesComposer._splitFileBySizeOfFiles(<inputFile>, <outputPath>, <size:1024>)
        /// </summary>
        /// <param name="inputFile"></param>
        /// <param name="ouputPath"></param>
        /// <param name="chunkSize"></param>
        public void _splitFileBySizeOfFiles(string inputFile,
                                            string ouputPath,
                                            int chunkSize,
                                            SizeType sizeType = SizeType.Bytes) {
            // The scaled size is a long, as 2 GBytes and more do not fit in an int; the buffer holds
            // at most 1 MB of it at a time.
            long fileSize = sizeType == SizeType.Bytes ? chunkSize : this._getFileSize(chunkSize, sizeType);
            using (FileStream fileStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read)) {
                int position = 0;
                // Each outer pass writes one part file of at most fileSize bytes; the last part
                // holds the rest. An empty input file creates no parts.
                while (fileStream.Position < fileStream.Length) {
                    using (FileStream fileStreamOut = new FileStream(Path.Combine(ouputPath, Path.GetFileName(this._preparePathFileName(inputFile, position))), FileMode.Create, FileAccess.Write)) {
                        var bytesLeft = fileSize;
                        int bytesRead;
                        byte[] buffer = new byte[Math.Min(fileSize, 1024 * 1024)];
                        while (bytesLeft > 0 && (bytesRead = fileStream.Read(buffer, 0, (int)Math.Min(bytesLeft, buffer.Length))) > 0) {
                            fileStreamOut.Write(buffer, 0, bytesRead);
                            bytesLeft -= bytesRead;
                        }
                        position += 1;
                    }
                }
            }
        }

        private long _getFileSize(int chunkSize, SizeType sizeType) {
            switch (sizeType) {
                case SizeType.KBytes:
                    return chunkSize * 1024L;
                case SizeType.MBytes:
                    return chunkSize * 1024L * 1024;
                case SizeType.GBytes:
                    return chunkSize * 1024L * 1024 * 1024;
            }
            return chunkSize;
        }

        #endregion

        #region _preparePathFileName

        private string _preparePathFileName(string inputFile, int position) {
            // Example: "C:\\in\\data.zip" with position 7 and width 3 gives "data.007.zip.part";
            // the part number comes before the original extension.
            var newFileName = Path.GetFileNameWithoutExtension(inputFile) + __separator + position.ToString().PadLeft(__zerosInFilesNumbered, '0') + Path.GetExtension(inputFile) + __cutUpExtension;
            return Path.Combine(Path.GetDirectoryName(inputFile), newFileName);
        }

        #endregion

        #region _mergeFiles

        /// <summary>
        /// EXAMPLE:
        /// FilesComposer filesComposer = new FilesComposer(zerosForNumering);
        /// filesComposer._mergeFiles(<outputPath>, <fileName>)
        /// </summary>
        /// <param name="outputPath"></param>
        /// <param name="fileName"></param>
        /// <param name="deleteOriginFile"></param>
        public void _mergeFiles(string outputPath,
                                string fileName,
                                bool deleteOriginFile = true) {
            if (!string.IsNullOrEmpty(outputPath) && !string.IsNullOrEmpty(fileName)) {
                // Only this file's parts are found, in part number order.
                var filesToMerge = this._getFilesToMerge(outputPath, fileName);
                if (filesToMerge.Length <= 0) {
                    return;
                }
                // Create truncates, so an existing longer target file keeps no bytes of its own.
                using (FileStream fileStream = new FileStream(Path.Combine(outputPath, fileName), FileMode.Create, FileAccess.Write)) {
                    foreach (var file in filesToMerge) {
                        var counter = 0;
                        byte[] buffer = new byte[1024];
                        using (FileStream fileIn = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read)) {
                            while ((counter = fileIn.Read(buffer, 0, buffer.Length)) > 0) {
                                fileStream.Write(buffer, 0, counter);
                            }
                        }
                    }
                }
                // The parts are deleted only once the whole file is written; if the merge fails
                // midway, they are all kept.
                if (deleteOriginFile) {
                    foreach (var file in filesToMerge) {
                        File.Delete(file);
                    }
                }
            }
        }

        #endregion

        #region _getFilesToMerge

        private string[] _getFilesToMerge(string outPutPath, string fileName) {
            // The parts are <name>.<number><extension>.part; other files whose name starts the same
            // are left out. Numbers of one width sort by name, a longer number comes later.
            var pattern = new Regex("^" + Regex.Escape(Path.GetFileNameWithoutExtension(fileName) + __separator) + "[0-9]+" + Regex.Escape(Path.GetExtension(fileName) + __cutUpExtension) + "$", RegexOptions.IgnoreCase);
            return Directory.GetFiles(outPutPath).Where(file => pattern.IsMatch(Path.GetFileName(file))).OrderBy(file => file.Length).ThenBy(file => file, StringComparer.Ordinal).ToArray();
        }

        #endregion
    }

}
