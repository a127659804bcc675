/*
 * Unpacks a source zip into the working directory, picks out known part files by name during
 * extraction, builds part objects from them, runs them in a fixed order and zips the working
 * directory to the output path. Generate is the only entry point. ExtractArchive fills the
 * file-path fields through RegisterFile, and CreateParts then reads those paths. The inspection
 * part runs before the document because the document takes its outputs, and the content, summary
 * and collection parts run after the document because they consume its results. InsertionIdMissing
 * and HasInspectionItems are only ever set to true and never reset within an instance.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace GeneratePrototype.Function.Import {
    public class ProjectImporter {
        /// <summary>
        /// Shared by all instances and set to 10 in the static constructor; CreateUniqueName
        /// increments before use, so the first name ends in 11.
        /// </summary>
        private static int _nameCounter;
        private readonly PIEQ.RIEo _context;
        private readonly string _workingDirectory;
        /// <summary>
        /// Full paths of the part files, filled by RegisterFile during extraction; for each kind
        /// the first matching entry wins and later duplicates are ignored.
        /// </summary>
        private string _summaryFile;
        private string _documentFile;
        private string _documentSetting;
        private string _contentFile;
        private string _collectionFile;
        private string _documentFolderName;
        private string _inspectionFile;
        /// <summary>
        /// Sibling paths are built in CreateParts and placed in the same folder as their part file.
        /// </summary>
        private string _summarySiblingFile;
        private string _documentSiblingFile;
        private string _contentSiblingFile;
        private string _collectionSiblingFile;
        private string _inspectionSiblingFile;
        private string _sourceArchivePath;
        private uItY.JItB _result;
        private string _outputArchivePath;
        private lIiW.pIi0 _documentConfiguration;
        private ayEt.GyEw _inspectionConfiguration;
        private bool _hasInspectionItems;
        private bool _insertionIdMissing;
        private IEnumerable<string> _inspectionItems;

        static ProjectImporter() {
            dLvA.DLvO.MTTr();
            _nameCounter = 10;
        }

        public string DocumentSetting {
            set { _documentSetting = value; }
        }

        public string SourceArchivePath {
            get { return _sourceArchivePath; }
            set { _sourceArchivePath = value; }
        }

        public uItY.JItB Result {
            get { return _result; }
            private set { _result = value; }
        }

        public string OutputArchivePath {
            get { return _outputArchivePath; }
            set { _outputArchivePath = value; }
        }

        public lIiW.pIi0 DocumentConfiguration {
            get { return _documentConfiguration; }
            set { _documentConfiguration = value; }
        }

        public ayEt.GyEw InspectionConfiguration {
            get { return _inspectionConfiguration; }
            set { _inspectionConfiguration = value; }
        }

        public bool HasInspectionItems {
            get { return _hasInspectionItems; }
            private set { _hasInspectionItems = value; }
        }

        public bool InsertionIdMissing {
            get { return _insertionIdMissing; }
            private set { _insertionIdMissing = value; }
        }

        public IEnumerable<string> InspectionItems {
            get { return _inspectionItems; }
            private set { _inspectionItems = value; }
        }

        /// <summary>
        /// The only return is true; the unsuccessful path shown here leaves by exception, such as
        /// the one thrown at the end of ExtractArchive.
        /// </summary>
        public bool Generate() {
            DIw9.fIws document;
            QIoZ.AIoX collection;
            FIEp.zIE2 summary;
            aIor.eIox content;
            IIQc.iIQN inspection;

            // Extraction must come first because it sets the part file paths and context flags
            // that CreateParts reads.
            ExtractArchive(SourceArchivePath);
            CreateParts(out document, out collection, out summary, out content, out inspection);
            // Inspection is generated before the document, since two of its outputs are passed
            // into the document below.
            PrepareInspection(inspection);

            document.pIwR(_workingDirectory);
            document.eIw7(content.DIoL());
            document.uIwW(DocumentConfiguration);
            document.nIwl(_context);
            document.pIw5(_documentFolderName);
            document.AIwJ(inspection.VIQH());
            document.xIwz(inspection.gIQb());
            document.Generate();
            // Only the DidNotFindInsertionId status is acted on; any other status leaves
            // InsertionIdMissing unchanged.
            DIw9.fIws.DocumentPartStatus status = document.IItN();
            if (status.Equals(DIw9.fIws.DocumentPartStatus.DidNotFindInsertionId)) {
                InsertionIdMissing = true;
            }
            Result = document.sIwh();

            // These parts take values from the generated document, so they must follow
            // document.Generate; the collection also receives a value from content after content
            // has been generated.
            content.XIoT(document.BItr());
            content.Generate();
            summary.aIwN(document.FIwK());
            collection.dIoK(document.WIwZ());
            collection.Add(content.sIos());
            collection.Generate();
            summary.Generate();

            // Zips the whole working directory, including the extracted files and anything the
            // parts wrote there.
            CreateArchive(OutputArchivePath, _workingDirectory);

            return true;
        }

        /// <summary>
        /// Each call advances the static counter, so names differ across calls within the process,
        /// while the text before the number stays fixed.
        /// </summary>
        public static string CreateUniqueName() {
            _nameCounter = _nameCounter + 1;
            return lLQ0.ELQe.ULf1(279482) + lLQ0.ELQe.ULf1(279492) + _nameCounter.ToString();
        }

        /// <summary>
        /// Items are recorded only when the check on inspection.aIQw() passes; otherwise
        /// HasInspectionItems and InspectionItems keep their previous values.
        /// </summary>
        private void PrepareInspection(IIQc.iIQN inspection) {
            inspection.oIQT(InspectionConfiguration);
            inspection.Generate();
            if (eVaz.mVap.yV7Q<string>(inspection.aIQw())) {
                HasInspectionItems = true;
                InspectionItems = inspection.aIQw();
            }
        }

        /// <summary>
        /// Depends on ExtractArchive having run; if a part file was never registered, its field is
        /// null, GetDirectoryName returns null and Path.Combine throws ArgumentNullException.
        /// </summary>
        private void CreateParts(out DIw9.fIws document, out QIoZ.AIoX collection, out FIEp.zIE2 summary, out aIor.eIox content, out IIQc.iIQN inspection) {
            _collectionSiblingFile = Path.Combine(Path.GetDirectoryName(_collectionFile), lLQ0.ELQe.ULf1(278992));
            collection = new QIoZ.AIoX(_collectionFile, _collectionSiblingFile);

            _documentSiblingFile = Path.Combine(Path.GetDirectoryName(_documentFile), lLQ0.ELQe.ULf1(279048));
            document = new DIw9.fIws(_documentFile, _documentSiblingFile, _documentSetting);

            _summarySiblingFile = Path.Combine(Path.GetDirectoryName(_summaryFile), lLQ0.ELQe.ULf1(279084));
            summary = new FIEp.zIE2(_summaryFile, _summarySiblingFile);

            _inspectionSiblingFile = Path.Combine(Path.GetDirectoryName(_inspectionFile), lLQ0.ELQe.ULf1(279128));
            inspection = new IIQc.iIQN(_inspectionFile, _inspectionSiblingFile);

            // Branches on _context.RIEe(); on the else branch _contentFile is overwritten with a
            // path in the document's folder, using the same name RegisterFile matches for content
            // files, and the part gets no sibling path.
            if (_context.RIEe()) {
                _contentSiblingFile = Path.Combine(Path.GetDirectoryName(_contentFile), lLQ0.ELQe.ULf1(279170));
                content = new aIor.eIox(_contentFile, _contentSiblingFile);
            }
            else {
                _contentFile = Path.Combine(Path.GetDirectoryName(_documentFile), lLQ0.ELQe.ULf1(279218));
                content = new aIor.eIox(_contentFile);
            }
        }

        private void ExtractArchive(string archivePath) {
            string directory = _workingDirectory;
            // Reads from a copy with a random GUID-based name inside the working directory, and
            // deletes it once the zip stream is closed.
            string tempPath = Path.Combine(directory, Guid.NewGuid().ToString() + lLQ0.ELQe.ULf1(152876));
            File.Copy(archivePath, tempPath);
            using (var zipStream = new ZipInputStream(File.OpenRead(tempPath))) {
                ZipEntry entry;
                while ((entry = zipStream.GetNextEntry()) != null) {
                    // Entries that would resolve outside the working directory, such as names
                    // containing ../, are skipped entirely and are neither registered nor written.
                    if (!IsInsideWorkingDirectory(entry.Name)) {
                        continue;
                    }
                    string folderName = Path.GetDirectoryName(entry.Name);
                    string fileName = Path.GetFileName(entry.Name);
                    // Registration also runs for directory entries, whose file name is empty and
                    // matches no part name.
                    RegisterFile(folderName, fileName);
                    // Also creates the parent folder for file entries, so File.Create below has a
                    // directory to write into.
                    if (folderName.Length > 0) {
                        Directory.CreateDirectory(Path.Combine(_workingDirectory, folderName));
                    }
                    if (fileName != string.Empty) {
                        // File.Create overwrites an existing file at the same path.
                        using (var output = File.Create(Path.Combine(_workingDirectory, entry.Name))) {
                            CopyStream(zipStream, output);
                        }
                    }
                }
            }
            File.Delete(tempPath);
            // Checked only after extraction, so when this throws the temporary copy has already
            // been deleted.
            if (!_context.VIEa()) {
                throw new Exception(lLQ0.ELQe.ULf1(279248));
            }
        }

        /// <summary>
        /// Resolves both paths to full form and compares them by ordinal prefix; the trailing
        /// separator keeps a sibling like /work2 from passing as inside /work. An empty working
        /// directory resolves to the current directory.
        /// </summary>
        private bool IsInsideWorkingDirectory(string entryName) {
            string basePath = Path.GetFullPath(string.IsNullOrEmpty(_workingDirectory) ? "." : _workingDirectory);
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal)) {
                basePath += Path.DirectorySeparatorChar;
            }
            string targetPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            return targetPath.StartsWith(basePath, StringComparison.Ordinal);
        }

        /// <summary>
        /// Copies in 2048-byte chunks until Read returns 0, writing only the count actually read on
        /// each pass, so short reads are handled.
        /// </summary>
        private void CopyStream(Stream source, Stream target) {
            byte[] buffer = new byte[2048];
            int count = source.Read(buffer, 0, buffer.Length);
            while (count > 0) {
                target.Write(buffer, 0, count);
                count = source.Read(buffer, 0, buffer.Length);
            }
        }

        /// <summary>
        /// Matches on the file name alone, so a part file is recognized at any folder depth.
        /// Content and inspection matches also set flags on _context.
        /// </summary>
        private void RegisterFile(string folderName, string fileName) {
            if (fileName == lLQ0.ELQe.ULf1(279322)) {
                if (!string.IsNullOrEmpty(_documentFile)) {
                    return;
                }
                // The relative folder is kept separately because Generate passes it to the
                // document part.
                _documentFolderName = folderName;
                _documentFile = Path.Combine(Path.Combine(_workingDirectory, folderName), fileName);
            }
            else if (fileName == lLQ0.ELQe.ULf1(279350)) {
                if (!string.IsNullOrEmpty(_collectionFile)) {
                    return;
                }
                _collectionFile = Path.Combine(Path.Combine(_workingDirectory, folderName), fileName);
            }
            else if (fileName == lLQ0.ELQe.ULf1(279388)) {
                if (string.IsNullOrEmpty(_summaryFile)) {
                    _summaryFile = Path.Combine(Path.Combine(_workingDirectory, folderName), fileName);
                }
            }
            else if (fileName == lLQ0.ELQe.ULf1(279218)) {
                if (!string.IsNullOrEmpty(_contentFile)) {
                    return;
                }
                _context.IIE0(true);
                _contentFile = Path.Combine(Path.Combine(_workingDirectory, folderName), fileName);
            }
            else if (fileName == lLQ0.ELQe.ULf1(279430)) {
                if (!string.IsNullOrEmpty(_inspectionFile)) {
                    return;
                }
                _context.AIEk(true);
                _inspectionFile = Path.Combine(Path.Combine(_workingDirectory, folderName), fileName);
            }
        }

        /// <summary>
        /// FastZip recurses into subfolders because the third argument is true, and it uses the
        /// last argument as the file filter.
        /// </summary>
        private void CreateArchive(string zipFileName, string sourceDirectory) {
            new FastZip().CreateZip(zipFileName, sourceDirectory, true, lLQ0.ELQe.ULf1(279454));
        }
    }
}
