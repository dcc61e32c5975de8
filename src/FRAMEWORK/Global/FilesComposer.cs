using System;
using System.IO;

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
            // The chunk size is an int, so a scaled size above int.MaxValue overflows; for example
            // 2 GBytes gives 2 * 1024^3, which does not fit.
            int fileSize = sizeType == SizeType.Bytes ? chunkSize : this._getFileSize(chunkSize, sizeType);
            using (FileStream fileStream = new FileStream(inputFile, FileMode.Open, FileAccess.Read)) {
                int position = 0;
                // Each outer pass writes one part file of at most fileSize bytes; the last part
                // holds the rest. An empty input file creates no parts.
                while (fileStream.Position < fileStream.Length) {
                    using (FileStream fileStreamOut = new FileStream(Path.Combine(ouputPath, Path.GetFileName(this._preparePathFileName(inputFile, position))), FileMode.Create, FileAccess.Write)) {
                        var nRead = fileSize;
                        int bytesRead;
                        byte[] buffer = new byte[fileSize];
                        while (nRead > 0 && (bytesRead = fileStream.Read(buffer, 0, Math.Min(nRead, fileSize))) > 0) {
                            fileStreamOut.Write(buffer, 0, bytesRead);
                            nRead -= bytesRead;
                        }
                        position += 1;
                    }
                }
            }
        }

        private int _getFileSize(int chunkSize, SizeType sizeType) {
            switch (sizeType) {
                case SizeType.KBytes:
                    return chunkSize * 1024;
                case SizeType.MBytes:
                    return chunkSize * 1024 * 1024;
                case SizeType.GBytes:
                    return chunkSize * 1024 * 1024 * 1024;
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
                // Parts are found by name prefix only and joined in name order, which is part order
                // thanks to the fixed-width numbering.
                var filesToMerge = this._getFilesToMerge(outputPath, Path.GetFileNameWithoutExtension(fileName));
                if (filesToMerge.Length <= 0) {
                    return;
                }
                Array.Sort(filesToMerge, StringComparer.Ordinal);
                // Create truncates, so an existing longer target file keeps no bytes of its own.
                using (FileStream fileStream = new FileStream(Path.Combine(outputPath, fileName), FileMode.Create, FileAccess.Write)) {
                    foreach (var file in filesToMerge) {
                        var counter = 0;
                        byte[] buffer = new byte[1024];
                        using (FileStream fileIn = new FileStream(file, FileMode.OpenOrCreate, FileAccess.Read)) {
                            while ((counter = fileIn.Read(buffer, 0, 1024)) > 0) {
                                fileStream.Write(buffer, 0, counter);
                            }
                        }
                        // Each part is deleted right after it is copied; if the merge fails
                        // midway, the parts already copied are gone.
                        if (deleteOriginFile) {
                            File.Delete(file);
                        }
                    }
                }
            }
        }

        #endregion

        #region _getFilesToMerge

        private string[] _getFilesToMerge(string outPutPath, string fileNameWithoutExtension) {
            // The pattern is <name>*.part, so other .part files that start with the same name are
            // picked up as well.
            return Directory.GetFiles(outPutPath, fileNameWithoutExtension + "*" + FilesComposer.__cutUpExtension);
        }

        #endregion
    }

}
