/*
 * Holds the text fields of an icon entry and keeps up to three image files on disk in a per-object
 * folder, moving both between the object and the store returned by Fngw. CommitObjectData writes
 * each string field under its own key, plus the bytes of each of the three files that exists,
 * wrapped in an elA. LoadObjectData reads these back, writes stored files to disk and deletes
 * local files that have no stored copy. All three paths come from one folder and the Guid returned
 * by vngU, so both methods rely on that id staying the same. When the detail file is missing from
 * the store, a copied default replaces it instead of the file being deleted.
 */
namespace GLh
{
	using System;
	using System.IO;
	using B7o;
	using DfF;
	using Dry3;
	using fraD;
	using Gfg;
	using HLA;
	using Lraj;
	using ulk;

	public class IconInstanceDefinition : PLg
	{
		/// <summary>
		/// This constructor also writes the default detail file to disk through ResetIconDetail.
		/// The Guid constructor does not, so there the detail file exists only after LoadObjectData
		/// or an explicit reset.
		/// </summary>
		public IconInstanceDefinition(mryS.bryn context) : base(context)
		{
			eraw.uYtZJ6();
			this.name = nf1.i2JE(xraI.qESJ(355016));
			this.fileName = nf1.i2JE(xraI.qESJ(311014));
			this.displayName = nf1.i2JE(xraI.qESJ(311044));
			this.displayDescription = nf1.i2JE(xraI.qESJ(311074));
			this.iconCategory = nf1.i2JE(xraI.qESJ(311104));
			this.spritePath = nf1.i2JE(xraI.qESJ(355050));
			this.documentName = nf1.i2JE(xraI.qESJ(355098));
			this.wikiDocName = nf1.i2JE(xraI.qESJ(157220));
			this.binaryData = nf1.i2JE(xraI.qESJ(137506));
			this.ResetIconDetail();
		}

		public IconInstanceDefinition(Guid objectId, Guid parentId) : base(objectId, parentId)
		{
			eraw.uYtZJ6();
			this.name = nf1.i2JE(xraI.qESJ(355016));
			this.fileName = nf1.i2JE(xraI.qESJ(311014));
			this.displayName = nf1.i2JE(xraI.qESJ(311044));
			this.displayDescription = nf1.i2JE(xraI.qESJ(311074));
			this.iconCategory = nf1.i2JE(xraI.qESJ(311104));
			this.spritePath = nf1.i2JE(xraI.qESJ(355050));
			this.documentName = nf1.i2JE(xraI.qESJ(355098));
			this.wikiDocName = nf1.i2JE(xraI.qESJ(157220));
			this.binaryData = nf1.i2JE(xraI.qESJ(137506));
		}

		public string Name
		{
			get
			{
				return this.name;
			}
			set
			{
				this.name = value;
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

		public string DisplayName
		{
			get
			{
				return this.displayName;
			}
			set
			{
				this.displayName = value;
			}
		}

		public string DisplayDescription
		{
			get
			{
				return this.displayDescription;
			}
			set
			{
				this.displayDescription = value;
			}
		}

		public string IconCategory
		{
			get
			{
				return this.iconCategory;
			}
			set
			{
				this.iconCategory = value;
			}
		}

		public string SpritePath
		{
			get
			{
				return this.spritePath;
			}
			set
			{
				this.spritePath = value;
			}
		}

		public string DocumentName
		{
			get
			{
				return this.documentName;
			}
			set
			{
				this.documentName = value;
			}
		}

		public string WikiDocName
		{
			get
			{
				return this.wikiDocName;
			}
			set
			{
				this.wikiDocName = value;
			}
		}

		public string BinaryData
		{
			get
			{
				return this.binaryData;
			}
			set
			{
				this.binaryData = value;
			}
		}

		/// <summary>
		/// Joins the folder, the id as a Guid string and the file name with the platform separator,
		/// so each object gets its own subfolder. For example, folder F, id G and name N give
		/// F/G/N.
		/// </summary>
		private string GetIconFilePath(string iconFileName)
		{
			string folder = O78.jq5V().CFRU().GFs7();
			Guid id = vngU();
			return Path.Combine(folder, id.ToString(), iconFileName);
		}

		/// <summary>
		/// The three path properties differ only by file name and are recomputed on every access.
		/// </summary>
		public string IconImagePath
		{
			get
			{
				return this.GetIconFilePath(xraI.qESJ(355138));
			}
		}

		public string IconPath
		{
			get
			{
				return this.GetIconFilePath(xraI.qESJ(355170));
			}
		}

		public string IconDetailPath
		{
			get
			{
				return this.GetIconFilePath(xraI.qESJ(355208));
			}
		}

		public override string TypeName
		{
			get
			{
				return xraI.qESJ(29440);
			}
		}

		/// <summary>
		/// The base data is committed first, then the nine string fields, each passed through
		/// BryG.pqr.
		/// </summary>
		public override void CommitObjectData()
		{
			base.CommitObjectData();
			Fngw().SetValue(xraI.qESJ(355246), BryG.pqr(this.Name));
			Fngw().SetValue(xraI.qESJ(355268), BryG.pqr(this.FileName));
			Fngw().SetValue(xraI.qESJ(355300), BryG.pqr(this.DisplayName));
			Fngw().SetValue(xraI.qESJ(355332), BryG.pqr(this.DisplayDescription));
			Fngw().SetValue(xraI.qESJ(355364), BryG.pqr(this.IconCategory));
			Fngw().SetValue(xraI.qESJ(355396), BryG.pqr(this.SpritePath));
			Fngw().SetValue(xraI.qESJ(355450), BryG.pqr(this.DocumentName));
			Fngw().SetValue(xraI.qESJ(355496), BryG.pqr(this.WikiDocName));
			Fngw().SetValue(xraI.qESJ(355538), BryG.pqr(this.BinaryData));
			// A file is stored only if it exists. When it is absent, this method does not touch
			// that key.
			if (File.Exists(this.IconImagePath))
			{
				Fngw().SetValue(xraI.qESJ(355566), new elA(ReadFileToStream(this.IconImagePath)));
			}
			if (File.Exists(this.IconPath))
			{
				Fngw().SetValue(xraI.qESJ(355584), new elA(ReadFileToStream(this.IconPath)));
			}
			if (File.Exists(this.IconDetailPath))
			{
				Fngw().SetValue(xraI.qESJ(310966), new elA(ReadFileToStream(this.IconDetailPath)));
			}
		}

		/// <summary>
		/// The whole file is read into memory, and the returned stream is left positioned after its
		/// last byte.
		/// </summary>
		private static MemoryStream ReadFileToStream(string path)
		{
			byte[] bytes = File.ReadAllBytes(path);
			MemoryStream memoryStream = new MemoryStream();
			memoryStream.Write(bytes, 0, bytes.Length);
			return memoryStream;
		}

		public override void LoadObjectData()
		{
			base.LoadObjectData();
			// The string fields are loaded only when the first key has a value. Otherwise they
			// keep the constructor defaults or earlier values.
			if (Fngw().GetValue(xraI.qESJ(355246)) != null)
			{
				this.Name = (string)Fngw().GetValue(xraI.qESJ(355246));
				this.FileName = (string)Fngw().GetValue(xraI.qESJ(355268));
				this.DisplayName = (string)Fngw().GetValue(xraI.qESJ(355300));
				this.DisplayDescription = (string)Fngw().GetValue(xraI.qESJ(355332));
				this.IconCategory = (string)Fngw().GetValue(xraI.qESJ(355364));
				this.SpritePath = (string)Fngw().GetValue(xraI.qESJ(355396));
				this.DocumentName = (string)Fngw().GetValue(xraI.qESJ(355450));
				this.WikiDocName = (string)Fngw().GetValue(xraI.qESJ(355496));
				this.BinaryData = (string)Fngw().GetValue(xraI.qESJ(355538));
			}
			// A stored image overwrites the local file. With no stored copy, any leftover local
			// file is deleted so the disk matches the store.
			if (!this.RestoreFile(xraI.qESJ(355566), this.IconImagePath) && File.Exists(this.IconImagePath))
			{
				File.Delete(this.IconImagePath);
			}
			if (!this.RestoreFile(xraI.qESJ(355584), this.IconPath) && File.Exists(this.IconPath))
			{
				File.Delete(this.IconPath);
			}
			// The detail file is never deleted here. A missing stored copy restores the default
			// instead.
			if (!this.RestoreFile(xraI.qESJ(310966), this.IconDetailPath))
			{
				this.ResetIconDetail();
			}
		}

		/// <summary>
		/// Returns false without touching the disk when the key has no value. Otherwise it creates
		/// the folder, reads the stream from its start and overwrites the file at the path.
		/// </summary>
		private bool RestoreFile(string key, string path)
		{
			if (Fngw().GetValue(key) == null)
			{
				return false;
			}
			Stream data = ((elA)Fngw().GetValue(key)).Data;
			// Rewinds the stream first, since it may be positioned at its end.
			data.Seek(0L, SeekOrigin.Begin);
			this.EnsureDirectoryExists(path);
			byte[] bytes = new byte[(int)data.Length];
			data.Read(bytes, 0, (int)data.Length);
			File.WriteAllBytes(path, bytes);
			return true;
		}

		/// <summary>
		/// Overwrites any existing detail file with a default file whose path is O78.Dq5B().IFsA()
		/// plus a fixed name. The folder is created first because File.Copy does not create
		/// directories.
		/// </summary>
		public void ResetIconDetail()
		{
			this.EnsureDirectoryExists(this.IconDetailPath);
			File.Copy(O78.Dq5B().IFsA() + xraI.qESJ(355608), this.IconDetailPath, true);
		}

		/// <summary>
		/// Creates the folder given by FileHelper.Folder only when it is absent. CreateDirectory
		/// also creates any missing parent folders.
		/// </summary>
		private void EnsureDirectoryExists(string path)
		{
			string folder = FileHelper.Folder(path);
			if (!Directory.Exists(folder))
			{
				Directory.CreateDirectory(folder);
			}
		}

		private string name;

		private string fileName;

		private string displayName;

		private string displayDescription;

		private string iconCategory;

		private string spritePath;

		private string documentName;

		private string wikiDocName;

		private string binaryData;
	}
}
