/*
 * Unpacks a zip archive into a fixed working folder under the user's documents, finding each
 * generator's input by file name while extracting. It then runs a model check and the document,
 * diagram, package and report generators, and zips the whole working folder into the output
 * archive. Generate drives the sequence. ExtractArchive fills the source-path fields through
 * hackPath, and CreateGenerators derives an output folder beside each source from those fields.
 * The document generator's results then feed the diagram, package and report generators. Callers
 * set InputArchivePath, OutputArchivePath, Settings and CheckOptions before Generate, then read
 * Result, HasMessages, Messages and InsertionIdNotFound.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace QuaratiaRPInterop.Generation
{
    /**
     * <summary>
     * Extracts an input archive into a temporary folder, runs the generators on the files
     * it contains and packs the generated output into an output archive.
     * </summary>
     */
    public class SiteGen
    {
        /// <summary>
        /// Shared by all instances and never reset, so names from GetNuniqueDir keep increasing for
        /// the life of the process.
        /// </summary>
        private static int _nextUniqueDir = 10;
        /// <summary>
        /// Records which inputs were found during extraction; hackPath marks the diagram and model
        /// sources, and ExtractArchive asks it whether the archive is complete.
        /// </summary>
        private readonly ArchiveContents _archiveContents;
        private readonly String _temporaryOutputDirectory;
        private String _reportSourcePath;
        private String _documentSourcePath;
        private String _insertionId;
        private String _diagramSourcePath;
        private String _packageSourcePath;
        /// <summary>
        /// Folder of mkdocs.yml relative to the archive root, not the extracted location; it is
        /// handed to the document generator as its source directory.
        /// </summary>
        private String _documentDirectory;
        private String _modelSourcePath;
        private String _reportOutputPath;
        private String _documentOutputPath;
        private String _diagramOutputPath;
        private String _packageOutputPath;
        private String _modelOutputPath;
        private String _inputArchivePath;
        private GenerationResult _result;
        private String _outputArchivePath;
        private DocumentSettings _settings;
        private ModelCheckOptions _checkOptions;
        private bool _hasMessages;
        private bool _insertionIdNotFound;
        private IEnumerable<string> _messages;

        /// <summary>
        /// Write-only and must be set before Generate, because CreateGenerators passes the value to
        /// the DocumentGenerator constructor; the constructor sets a default of insertion_id.
        /// </summary>
        public String InsertionId
        {
            set { _insertionId = value; }
        }

        public String InputArchivePath
        {
            set { _inputArchivePath = value; }
            get { return _inputArchivePath; }
        }

        /// <summary>
        /// Replaced with the document generator's result once the document is built; until then it
        /// holds the empty instance made by the constructor.
        /// </summary>
        public GenerationResult Result
        {
            get { return _result; }
            private set { _result = value; }
        }

        public String OutputArchivePath
        {
            set { _outputArchivePath = value; }
            get { return _outputArchivePath; }
        }

        public DocumentSettings Settings
        {
            set { _settings = value; }
            get { return _settings; }
        }

        public ModelCheckOptions CheckOptions
        {
            set { _checkOptions = value; }
            get { return _checkOptions; }
        }

        /// <summary>
        /// Only ever set to true, in CheckModel; while it is false, Messages stays null.
        /// </summary>
        public bool HasMessages
        {
            get { return _hasMessages; }
            private set { _hasMessages = value; }
        }

        /// <summary>
        /// Set when the document generator reports that it did not find the insertion id in the
        /// document source.
        /// </summary>
        public bool InsertionIdNotFound
        {
            get { return _insertionIdNotFound; }
            private set { _insertionIdNotFound = value; }
        }

        public IEnumerable<string> Messages
        {
            get { return _messages; }
            private set { _messages = value; }
        }

        public SiteGen()
        {
            _archiveContents = new ArchiveContents();
            _insertionId = "insertion_id";
            _result = new GenerationResult();
            // The working folder has a fixed name, so every instance extracts into and zips from
            // the same folder; CreateDirectory does nothing if it already exists.
            _temporaryOutputDirectory = Path.Combine(Util.GetMyDocuments(), "siteoutput");
            Directory.CreateDirectory(_temporaryOutputDirectory);
        }

        public bool Generate()
        {
            DocumentGenerator documentGenerator;
            PackageGenerator packageGenerator;
            ReportGenerator reportGenerator;
            DiagramGenerator diagramGenerator;
            ModelChecker modelChecker;

            // Extraction must come first: it sets the source-path fields that CreateGenerators
            // reads, and it throws if the archive lacks required files.
            ExtractArchive(InputArchivePath);
            CreateGenerators(out documentGenerator, out packageGenerator, out reportGenerator, out diagramGenerator, out modelChecker);
            // The model check runs before document generation because its model data and index are
            // passed to the document generator below.
            CheckModel(modelChecker);

            documentGenerator.SetOutputDirectory(_temporaryOutputDirectory);
            // Diagram paths are taken before the diagram generator has run; that generator only
            // runs after the document supplies its diagram references.
            documentGenerator.SetDiagramPaths(diagramGenerator.GetDiagramPaths());
            documentGenerator.SetSettings(Settings);
            documentGenerator.SetArchiveContents(_archiveContents);
            documentGenerator.SetSourceDirectory(_documentDirectory);
            documentGenerator.SetModelData(modelChecker.GetModelData());
            documentGenerator.SetModelIndex(modelChecker.GetModelIndex());
            documentGenerator.Generate();

            DocumentGenerator.DocumentPartStatus status = documentGenerator.GetDocumentPartStatus();
            if (status.Equals(DocumentGenerator.DocumentPartStatus.DidNotFindInsertionId))
            {
                InsertionIdNotFound = true;
            }
            Result = documentGenerator.GetResult();

            // Diagrams are generated from the references found in the generated document, and the
            // package then takes the diagram output files along with the document's output path.
            diagramGenerator.SetDiagramReferences(documentGenerator.GetDiagramReferences());
            diagramGenerator.Generate();
            reportGenerator.SetDocumentInfo(documentGenerator.GetDocumentInfo());
            packageGenerator.SetDocumentPath(documentGenerator.GetOutputPath());
            packageGenerator.Add(diagramGenerator.GetOutputFiles());
            packageGenerator.Generate();
            reportGenerator.Generate();

            // The whole working folder, extracted inputs included, goes into the output archive.
            CreateOutputArchive(OutputArchivePath, _temporaryOutputDirectory);
            // Returns true whenever it gets here; failures surface as exceptions from the steps
            // above.
            return true;
        }

        private void CheckModel(ModelChecker modelChecker)
        {
            modelChecker.SetOptions(CheckOptions);
            modelChecker.Generate();
            // The flag and messages are only set when the checker reports at least one message;
            // otherwise they keep their earlier values.
            if (CollectionUtil.HasItems<string>(modelChecker.GetMessages()))
            {
                HasMessages = true;
                Messages = modelChecker.GetMessages();
            }
        }

        private void CreateGenerators(
            out DocumentGenerator documentGenerator,
            out PackageGenerator packageGenerator,
            out ReportGenerator reportGenerator,
            out DiagramGenerator diagramGenerator,
            out ModelChecker modelChecker)
        {
            // Each output folder sits beside its source in the same extracted directory. If a
            // source was never found, its path field is null, Path.GetDirectoryName returns null
            // and Path.Combine throws ArgumentNullException.
            _packageOutputPath = Path.Combine(Path.GetDirectoryName(_packageSourcePath), "package_output");
            packageGenerator = new PackageGenerator(_packageSourcePath, _packageOutputPath);

            _documentOutputPath = Path.Combine(Path.GetDirectoryName(_documentSourcePath), "document_output");
            documentGenerator = new DocumentGenerator(_documentSourcePath, _documentOutputPath, _insertionId);

            _reportOutputPath = Path.Combine(Path.GetDirectoryName(_reportSourcePath), "report_output");
            reportGenerator = new ReportGenerator(_reportSourcePath, _reportOutputPath);

            _modelOutputPath = Path.Combine(Path.GetDirectoryName(_modelSourcePath), "model_output");
            modelChecker = new ModelChecker(_modelSourcePath, _modelOutputPath);

            // Without a confluenceSiteTemplate entry in the archive, a path of that name beside
            // mkdocs.yml is used instead, and the diagram generator is built without an output
            // folder.
            if (!_archiveContents.IsDiagramSourceFound())
            {
                _diagramSourcePath = Path.Combine(Path.GetDirectoryName(_documentSourcePath), "confluenceSiteTemplate");
                diagramGenerator = new DiagramGenerator(_diagramSourcePath);
                return;
            }

            _diagramOutputPath = Path.Combine(Path.GetDirectoryName(_diagramSourcePath), "diagram_output");
            diagramGenerator = new DiagramGenerator(_diagramSourcePath, _diagramOutputPath);
        }

        private void ExtractArchive(String sourceArchiveFile)
        {
            string outputDirectory = _temporaryOutputDirectory;
            // Extraction reads a GUID-named copy inside the working folder rather than the
            // caller's file; the copy is deleted after the loop.
            string archiveCopy = Path.Combine(outputDirectory, Guid.NewGuid().ToString() + ".tmp");
            File.Copy(sourceArchiveFile, archiveCopy);
            using (ZipInputStream zipInputStream = new ZipInputStream(File.OpenRead(archiveCopy)))
            {
                ZipEntry zipEntry;
                while ((zipEntry = zipInputStream.GetNextEntry()) != null)
                {
                    // Resolved before anything is written, so an entry whose name leads outside
                    // the working folder stops extraction with an IOException.
                    string entryPath = ResolveEntryPath(outputDirectory, zipEntry.Name);
                    var directoryName = Path.GetDirectoryName(zipEntry.Name);
                    string filename = Path.GetFileName(zipEntry.Name);
                    // Called for every entry, directory entries included, before the file is
                    // written; it only records paths.
                    hackPath(directoryName, filename);
                    if (directoryName.Length > 0)
                    {
                        Directory.CreateDirectory(Path.Combine(outputDirectory, directoryName));
                    }

                    // Directory entries have an empty file name, so only their folder is created.
                    if (filename != String.Empty)
                    {
                        using (FileStream fileStream = File.Create(entryPath))
                        {
                            CopyFileStream(zipInputStream, fileStream);
                        }
                    }
                }
            }
            File.Delete(archiveCopy);
            // The completeness check runs after every entry has been extracted, so the extracted
            // files remain in the working folder when it throws.
            if (!_archiveContents.IsComplete())
            {
                throw new Exception("The archive does not contain the required files.");
            }
        }

        private static string ResolveEntryPath(string baseDirectory, string entryName)
        {
            string basePath = Path.GetFullPath(baseDirectory);
            // The trailing separator makes the prefix test exact: without it, a sibling folder
            // such as siteoutput2 would pass as inside siteoutput.
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                basePath += Path.DirectorySeparatorChar;
            }
            string fullPath = Path.GetFullPath(Path.Combine(basePath, entryName));
            // Example: with base C:\Docs\siteoutput\ and entry ../x.txt, GetFullPath resolves to
            // C:\Docs\x.txt, which lacks the prefix, so this throws. The comparison is ordinal and
            // therefore case-sensitive.
            if (!fullPath.StartsWith(basePath, StringComparison.Ordinal))
            {
                throw new IOException("The archive entry '" + entryName + "' lies outside the output directory.");
            }
            return fullPath;
        }

        private void CopyFileStream(Stream inStream, Stream outStream)
        {
            int size;
            byte[] buffer = null;
            // Copies in chunks of at most 2048 bytes until Read returns zero, which for a
            // ZipInputStream marks the end of the current entry.
            do
            {
                buffer = new byte[2048];
                size = inStream.Read(buffer, 0, buffer.Length);
                if (size <= 0) break;
                outStream.Write(buffer, 0, size);
            } while (size > 0);
        }

        /// <summary>
        /// Matches entries by file name only; for each recognised name the first entry seen wins
        /// and later ones are ignored. Stored paths point into the working folder, except
        /// _documentDirectory, which keeps the archive-relative folder.
        /// </summary>
        private void hackPath(string directoryName, string filename)
        {
            if (filename == "mkdocs.yml")
            {
                if (string.IsNullOrEmpty(_documentSourcePath))
                {
                    _documentDirectory = directoryName;
                    _documentSourcePath = Path.Combine(Path.Combine(_temporaryOutputDirectory, directoryName), filename);
                }
                return;
            }
            if (filename == "web-offline")
            {
                if (string.IsNullOrEmpty(_packageSourcePath))
                {
                    _packageSourcePath = Path.Combine(Path.Combine(_temporaryOutputDirectory, directoryName), filename);
                }
                return;
            }
            if (filename == "quaratia")
            {
                if (string.IsNullOrEmpty(_reportSourcePath))
                {
                    _reportSourcePath = Path.Combine(Path.Combine(_temporaryOutputDirectory, directoryName), filename);
                }
                return;
            }
            if (filename == "confluenceSiteTemplate")
            {
                if (string.IsNullOrEmpty(_diagramSourcePath))
                {
                    _archiveContents.SetDiagramSourceFound(true);
                    _diagramSourcePath = Path.Combine(Path.Combine(_temporaryOutputDirectory, directoryName), filename);
                }
                return;
            }
            // Only the diagram and model sources are reported to the archive contents; the other
            // names just set their path fields.
            if (filename == "pdftk")
            {
                if (string.IsNullOrEmpty(_modelSourcePath))
                {
                    _archiveContents.SetModelSourceFound(true);
                    _modelSourcePath = Path.Combine(Path.Combine(_temporaryOutputDirectory, directoryName), filename);
                }
            }
        }

        private void CreateOutputArchive(String zipFileName, String sourceDirectory)
        {
            var archiver = new FastZip();
            // Recurses through the source folder; the last argument is a regular-expression filter
            // on file names built around the directory separator.
            archiver.CreateZip(zipFileName, sourceDirectory, true, "^(?!(" + Path.DirectorySeparatorChar + "been)).*");
        }

        public static String GetNuniqueDir()
        {
            // Pre-increment: with the starting value 10, the first call returns temp_dir11 and the
            // next returns temp_dir12.
            return ("temp_dir" + (++SiteGen._nextUniqueDir));
        }
    }
}
