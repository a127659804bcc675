/*
 * Unpacks a zipped project into a shared temporary folder, runs a fixed chain of generators over
 * the files found there, and zips the folder into OutputPath. Generate drives the whole flow.
 * ExtractProject and RegisterFile record where each recognized entry landed, and GetParsers builds
 * one processor per recorded file. The stage step's results then feed the master, annotation and
 * page steps. These steps share instance state that earlier steps fill in and later steps read, so
 * they only work in this order.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace HYX
{
	public class Project
	{
		public Project()
		{
			this.rplDocPath = new DYJ.bYo();
			this.appInfo = new dYG.bYq();
			// The folder name is fixed, so every instance shares the same temporary folder;
			// CreateDirectory leaves an existing one in place.
			this.tempFolderName = Path.Combine(NiG.kiq.E2Lw(), "Rplg");
			Directory.CreateDirectory(this.tempFolderName);
		}

		public string FileExtensionProperty
		{
			set
			{
				this.fileExtension = value;
			}
		}

		public string FileName
		{
			get
			{
				return this.fileName;
			}
			set
			{
				this.fileName = value;
			}
		}

		public dYG.bYq AppInfo
		{
			get
			{
				return this.appInfo;
			}
			private set
			{
				this.appInfo = value;
			}
		}

		public string OutputPath
		{
			get
			{
				return this.outputPath;
			}
			set
			{
				this.outputPath = value;
			}
		}

		public Ji1.sic Options
		{
			get
			{
				return this.options;
			}
			set
			{
				this.options = value;
			}
		}

		public YDg.ODS DocumentSettings
		{
			get
			{
				return this.documentSettings;
			}
			set
			{
				this.documentSettings = value;
			}
		}

		public bool Modified
		{
			get
			{
				return this.modified;
			}
			private set
			{
				this.modified = value;
			}
		}

		public bool Outdated
		{
			get
			{
				return this.outdated;
			}
			private set
			{
				this.outdated = value;
			}
		}

		public IEnumerable<string> AllDocs
		{
			get
			{
				return this.wireframeDocs;
			}
			private set
			{
				this.wireframeDocs = value;
			}
		}

		/// <summary>
		/// Returns true whenever it completes, and failures surface as exceptions. Documents are
		/// generated before the stage because the stage takes two of the document manager's
		/// results, and the master manager runs after the stage because it receives the stage's
		/// output.
		/// </summary>
		public bool Generate()
		{
			this.ExtractProject(this.FileName);
			uYu.PY6 stage;
			BYL.LYt pageManager;
			uYH.yYU annotationManager;
			gY9.EYR masterManager;
			tY5.LYF documentManager;
			this.GetParsers(out stage, out pageManager, out annotationManager, out masterManager, out documentManager);
			this.LoadDocuments(documentManager);
			stage.z2Wk(this.tempFolderName);
			stage.u2WJ(masterManager.j2HT());
			stage.z2Wu(this.Options);
			stage.s2WS(this.rplDocPath);
			stage.i2Ws(this.stageDirectory);
			stage.f2Wm(documentManager.M2Vh());
			stage.c2WL(documentManager.x2Vf());
			stage.Generate();
			uYu.PY6.DocumentPartStatus status = stage.T2Wf();
			// Outdated is only ever set to true here and is never reset by this class.
			if (status.Equals(uYu.PY6.DocumentPartStatus.DidNotFindInsertionId))
			{
				this.Outdated = true;
			}
			this.AppInfo = stage.L2Wq();
			masterManager.f2HM(stage.z2Wo());
			masterManager.Generate();
			annotationManager.j2PZ(stage.y2WF());
			pageManager.i2Vg(stage.f2WR());
			pageManager.Add(masterManager.o2HP());
			pageManager.Generate();
			annotationManager.Generate();
			this.CreateArchive(this.OutputPath, this.tempFolderName);
			return true;
		}

		/// <summary>
		/// Modified and AllDocs change only when the check on the document list passes; otherwise
		/// they keep their previous values.
		/// </summary>
		private void LoadDocuments(tY5.LYF documentManager)
		{
			documentManager.K2Vo(this.DocumentSettings);
			documentManager.Generate();
			if (FHt.jHD.F2en<string>(documentManager.l2Va()))
			{
				this.Modified = true;
				this.AllDocs = documentManager.l2Va();
			}
		}

		/// <summary>
		/// Each output path sits in the directory of its input file. The input paths come from
		/// RegisterFile, so an archive lacking a page, stage, annotation or document entry leaves
		/// that path null and Path.Combine throws ArgumentNullException.
		/// </summary>
		private void GetParsers(out uYu.PY6 stage, out BYL.LYt pageManager, out uYH.yYU annotationManager, out gY9.EYR masterManager, out tY5.LYF documentManager)
		{
			this.pageOutputPath = Path.Combine(Path.GetDirectoryName(this.pageFilePath), fraD.xraI.qESJ(272182));
			pageManager = new BYL.LYt(this.pageFilePath, this.pageOutputPath);
			this.stageOutputPath = Path.Combine(Path.GetDirectoryName(this.stageFilePath), fraD.xraI.qESJ(272238));
			stage = new uYu.PY6(this.stageFilePath, this.stageOutputPath, this.fileExtension);
			this.annotationOutputPath = Path.Combine(Path.GetDirectoryName(this.annotationFilePath), fraD.xraI.qESJ(272274));
			annotationManager = new uYH.yYU(this.annotationFilePath, this.annotationOutputPath);
			this.documentOutputPath = Path.Combine(Path.GetDirectoryName(this.documentFilePath), fraD.xraI.qESJ(272318));
			documentManager = new tY5.LYF(this.documentFilePath, this.documentOutputPath);
			if (this.rplDocPath.S2PR())
			{
				this.masterOutputPath = Path.Combine(Path.GetDirectoryName(this.masterFilePath), fraD.xraI.qESJ(272360));
				masterManager = new gY9.EYR(this.masterFilePath, this.masterOutputPath);
			}
			else
			{
				// Here the master path is built beside the stage file under the same name
				// RegisterFile matches for master entries, and the manager gets no output path.
				this.masterFilePath = Path.Combine(Path.GetDirectoryName(this.stageFilePath), fraD.xraI.qESJ(272408));
				masterManager = new gY9.EYR(this.masterFilePath);
			}
		}

		/// <summary>
		/// The reader works on a copy with a random GUID name, and the copy is deleted afterwards.
		/// The check on rplDocPath runs after all entries are written, so a failing archive still
		/// leaves its files in the temporary folder.
		/// </summary>
		private void ExtractProject(string projectPath)
		{
			string copyPath = Path.Combine(this.tempFolderName, Guid.NewGuid().ToString() + fraD.xraI.qESJ(154484));
			File.Copy(projectPath, copyPath);
			using (ZipInputStream zipStream = new ZipInputStream(File.OpenRead(copyPath)))
			{
				ZipEntry entry;
				while ((entry = zipStream.GetNextEntry()) != null)
				{
					// Entries whose resolved path falls outside the temporary folder are skipped
					// before anything is registered or written.
					if (!this.IsInsideTempFolder(entry.Name))
					{
						continue;
					}
					string directoryName = Path.GetDirectoryName(entry.Name);
					string entryFileName = Path.GetFileName(entry.Name);
					this.RegisterFile(directoryName, entryFileName);
					if (directoryName.Length > 0)
					{
						Directory.CreateDirectory(Path.Combine(this.tempFolderName, directoryName));
					}
					// An entry ending in a separator, such as "img/", gives an empty file name, so
					// only its folder is created.
					if (entryFileName != string.Empty)
					{
						using (FileStream output = File.Create(Path.Combine(this.tempFolderName, entry.Name)))
						{
							this.CopyStream(zipStream, output);
						}
					}
				}
			}
			File.Delete(copyPath);
			if (!this.rplDocPath.C2Pd())
			{
				throw new Exception(fraD.xraI.qESJ(272438));
			}
		}

		private bool IsInsideTempFolder(string entryName)
		{
			string basePath = Path.GetFullPath(this.tempFolderName);
			// The trailing separator keeps a sibling such as "Rplg2" from passing the prefix test
			// for "Rplg"; the comparison ignores case.
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
			{
				basePath += Path.DirectorySeparatorChar;
			}
			string targetPath = Path.GetFullPath(Path.Combine(this.tempFolderName, entryName));
			return targetPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
		}

		/// <summary>
		/// Copies in 2048-byte chunks until Read returns 0, which on a ZipInputStream happens at
		/// the end of the current entry.
		/// </summary>
		private void CopyStream(Stream source, Stream destination)
		{
			byte[] buffer = new byte[2048];
			int read = source.Read(buffer, 0, buffer.Length);
			while (read > 0)
			{
				destination.Write(buffer, 0, read);
				read = source.Read(buffer, 0, buffer.Length);
			}
		}

		/// <summary>
		/// Only the first entry with each recognized name is recorded; later duplicates are still
		/// extracted but ignored here. Recording a master or document entry also sets the matching
		/// flag on rplDocPath.
		/// </summary>
		private void RegisterFile(string directoryName, string entryFileName)
		{
			string fullPath = Path.Combine(Path.Combine(this.tempFolderName, directoryName), entryFileName);
			if (entryFileName == fraD.xraI.qESJ(272512))
			{
				if (string.IsNullOrEmpty(this.stageFilePath))
				{
					// stageDirectory stays relative to the temporary folder, unlike the full paths
					// stored elsewhere.
					this.stageDirectory = directoryName;
					this.stageFilePath = fullPath;
				}
			}
			else if (entryFileName == fraD.xraI.qESJ(272540))
			{
				if (string.IsNullOrEmpty(this.pageFilePath))
				{
					this.pageFilePath = fullPath;
				}
			}
			else if (entryFileName == fraD.xraI.qESJ(272578))
			{
				if (string.IsNullOrEmpty(this.annotationFilePath))
				{
					this.annotationFilePath = fullPath;
				}
			}
			else if (entryFileName == fraD.xraI.qESJ(272408))
			{
				if (string.IsNullOrEmpty(this.masterFilePath))
				{
					this.rplDocPath.K2Pi(true);
					this.masterFilePath = fullPath;
				}
			}
			else if (entryFileName == fraD.xraI.qESJ(272620))
			{
				if (string.IsNullOrEmpty(this.documentFilePath))
				{
					this.rplDocPath.v2Pk(true);
					this.documentFilePath = fullPath;
				}
			}
		}

		private void CreateArchive(string zipFileName, string sourceDirectory)
		{
			new FastZip().CreateZip(zipFileName, sourceDirectory, true, fraD.xraI.qESJ(272644));
		}

		/// <summary>
		/// One static counter is shared by all projects; starting from 10, the first call returns
		/// "proj_guid_11".
		/// </summary>
		public static string NextProjectId()
		{
			Project.currentGuidValue = Project.currentGuidValue + 1;
			return "proj_guid_" + Project.currentGuidValue.ToString();
		}

		private readonly DYJ.bYo rplDocPath;

		private readonly string tempFolderName;

		private string annotationFilePath;

		private string stageFilePath;

		private string fileExtension = "rp";

		private string masterFilePath;

		private string pageFilePath;

		private string stageDirectory;

		private string documentFilePath;

		private string annotationOutputPath;

		private string stageOutputPath;

		private string masterOutputPath;

		private string pageOutputPath;

		private string documentOutputPath;

		private string fileName;

		private dYG.bYq appInfo;

		private string outputPath;

		private Ji1.sic options;

		private YDg.ODS documentSettings;

		private bool modified;

		private bool outdated;

		private IEnumerable<string> wireframeDocs;

		private static int currentGuidValue = 10;
	}
}
