/*
 * Holds an adaptive-view object's adaptive views, background layer data, HTML file name and
 * version string, and moves them to and from the base class's memento store through
 * CommitObjectData and LoadObjectData. Its background layer image is a file in a folder named
 * after the object's id; committing copies that file into a stream in the memento, and loading
 * writes the stream back to the same path. When a load finds no stored image, Migrate creates the
 * folder and copies a bundled Minimal.rplvs file into it. Setting ActiveLayoutName raises
 * ActiveLayoutChanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using goT;
using hzT;
using Jr9;
using pxsC;
using Qo7;
using qoX;
using umj;
using Uz4;
using VJc;

namespace So8
{
	[Serializable]
    public class Soa : gxsT
    {
        private boQ _adaptiveViews;
        private RoG _backgroundLayerData;

		/// <summary>
		/// This field is marked NonSerialized and CommitObjectData does not write it, so its value
		/// is lost across serialization and memento round trips.
		/// </summary>
		[NonSerialized]
        private string _activeLayoutName;
		private string _htmlFile = "";
		private Dop _theWidget;
		public string verProp = hVv.VV2.DT1g(wxDc.FxDB.bJku(272460));

		#region Events

		/// <summary>
		/// The field: target puts NonSerialized on the delegate that backs the event, so
		/// subscribers are not serialized along with the object.
		/// </summary>
		[field: NonSerialized]
		public event EventHandler ActiveLayoutChanged;
		[field: NonSerialized]
		public event EventHandler HtmlFileChanged;

		#endregion

		/// <summary>
		/// A new object gets empty collections and runs Migrate at once, so its image file exists
		/// straight away. The Guid constructor does neither, and LoadObjectData fills its fields
		/// later.
		/// </summary>
		public Soa(gzw.qzn project) : base(project)
        {
            _adaptiveViews = new boQ(project);
            _backgroundLayerData = new RoG(project);
            Migrate();
        }

        public Soa(gzw.qzn project, Guid id) : base(project, id) { }


        public void Migrate()
        {
			// The parent directory must exist before File.Copy runs, and passing true lets the
			// copy overwrite an image that is already there.
			FindAndConvertAdaptiveStyles(BackgroundLayerImageFilePath());
			File.Copy(Path.Combine(Path.Combine(AppRuntime.AppHost.Storage.bCY4(), "AdaptiveViews"), "Minimal.rplvs"), BackgroundLayerImageFilePath(), true);
		}

		/// <summary>
		/// Creates the parent directory of the given path when it is missing and does nothing else.
		/// </summary>
		private static void FindAndConvertAdaptiveStyles(object adaptiveViewsFileName)
		{
			var fileInfo = new FileInfo(adaptiveViewsFileName as string);
			DirectoryInfo directory = fileInfo.Directory;
			if (directory.Exists == false)
			{
				directory.Create();
			}
		}

		public string ActiveLayoutName
		{
			get { return _activeLayoutName; }
			// The event is raised on every assignment, even when the new value equals the old one.
			set { _activeLayoutName = value; OnActiveLayoutChanged(EventArgs.Empty); }
		}

		public string HtmlFile
		{
			get { return _htmlFile; }
			set { _htmlFile = value; }
		}

		public boQ AdaptiveViews
        {
            get { return _adaptiveViews; }
            set { _adaptiveViews = value; }
        }

		public RoG BackgroundLayerData
        {
            get { return _backgroundLayerData; }
            set { _backgroundLayerData = value; }
        }

		/// <summary>
		/// Builds the path as asset directory, then the object's id, then a fixed file name.
		/// Commit, load and Migrate all use this path, so each object id has its own folder.
		/// </summary>
		public string BackgroundLayerImageFilePath()
		{
			var assetDir = AppRuntime.AppHost.Services.eCt4().WCYU();
			var viewId = EmsJ();
			return Path.Combine(assetDir, viewId.ToString(), wxDc.FxDB.bJku(310956));
		}

		public Dop TheWidget
		{
			get { return _theWidget; }
			set { _theWidget = value; }
		}

		/// <summary>
		/// Combines the adaptive views' I0IP ids with the project's page folder ids through
		/// brh.Intersection.
		/// </summary>
		private IEnumerable<Guid> AddedWidgets()
        {
            var addedWidgetsSet = new brh<Guid>(_adaptiveViews.I0IP());
            var allWidgetsSet = new brh<Guid>(((ProjectDocument)uCEn()).AllPageFolderIds);
            return addedWidgetsSet.Intersection(allWidgetsSet);
        }

        private IEnumerable<Guid> RemovedWidgets()
        {
            var removedWidgetsSet = new brh<Guid>(_adaptiveViews.G0IN());
            var allWidgetsSet = new brh<Guid>(((ProjectDocument)uCEn()).AllMasterFolderIds);
            return removedWidgetsSet.Intersection(allWidgetsSet);
        }

        #region Event Raisers

        /// <summary>
        /// The handler is copied to a local first, so a subscriber that unsubscribes after the null
        /// check cannot cause a null call.
        /// </summary>
        protected virtual void OnActiveLayoutChanged(EventArgs e)
        {
            EventHandler handler = ActiveLayoutChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

		protected virtual void OnHtmlFileChanged(EventArgs e)
		{
			EventHandler handler = HtmlFileChanged;
			if (handler != null)
			{
				handler(this, e);
			}
		}

		#endregion Event Raisers

		public override string TypeName { get { return "FragmentAdaptiveView"; } }

		public override void CommitObjectData()
        {
            // Write out the values that will be persisted in memento.
			Lmsk().CszB("AdaptiveViews", new FzG(_adaptiveViews));
            // write out the Background Layer Data
            Lmsk().CszB("BackgroundLayerData", new FzG(_backgroundLayerData));
			// Write out the HtmlFile attribute
			Lmsk().CszB(nameof(HtmlFile), global::Scalars.ScalarValue.prv(_htmlFile));
            // write out the Background Layer Image file 
            if (File.Exists(BackgroundLayerImageFilePath()))
            {
                // The image is first copied to a file with a fresh Guid name, so the read works on
                // that copy, and the copy is deleted at the end.
                var tempFile = Path.Combine(AppRuntime.AppHost.Services.eCt4().WCYU(), Guid.NewGuid().ToString() + wxDc.FxDB.bJku(154834));
                File.Copy(BackgroundLayerImageFilePath(), tempFile);
                var inStream = File.OpenRead(tempFile);
                var imageStream = AppRuntime.AppHost.Services.WClT();
                StreamCopy(inStream, imageStream);
                Lmsk().CszB("BackgroundLayerImage", new PmC(imageStream));
                inStream.Flush();
                inStream.Close();
                File.Delete(tempFile);
            }
            Lmsk().CszB(wxDc.FxDB.bJku(311150), (QxsL.kxsj)verProp);
        }

        public override void LoadObjectData()
        {
            // Reads the same keys that CommitObjectData writes.
            AdaptiveViews = (boQ)((TzL)Lmsk().Vszu("AdaptiveViews")).vCE1();
            BackgroundLayerData = (RoG)((TzL)Lmsk().Vszu("BackgroundLayerData")).vCE1();
			HtmlFile = (string)Lmsk().Vszu(nameof(HtmlFile));

            if (Lmsk().Vszu("BackgroundLayerImage") != null)
			{
				// Thanks to short-circuiting, CanWriteFile is called only when the file exists. A
				// locked file is left as it is and the stored image is skipped.
				if (!File.Exists(BackgroundLayerImageFilePath()) || CanWriteFile(BackgroundLayerImageFilePath()))
				{
					var memImageData = ((PmC)Lmsk().Vszu("BackgroundLayerImage")).Data;
					// write the stream out the disk
					memImageData.Seek(0, SeekOrigin.Begin);
					FindAndConvertAdaptiveStyles(BackgroundLayerImageFilePath());
					var outStream = File.Create(BackgroundLayerImageFilePath());
					// The buffer is sized from Length cast to int, and the whole stream is taken
					// in a single Read call.
					var data = new byte[(int)memImageData.Length];
					memImageData.Read(data, 0, (int)memImageData.Length);
					outStream.Write(data, 0, data.Length);
					outStream.Flush();
					outStream.Close();
				}
			}
			else
			{
				// When no image is stored, Migrate puts the bundled default in place.
				Migrate();
			}

            // When this key is missing, verProp keeps the value from its field initializer.
            if (Lmsk().Vszu(wxDc.FxDB.bJku(311150)) != null)
                verProp = (string)Lmsk().Vszu(wxDc.FxDB.bJku(311150));
        }

        /// <summary>
        /// Copies the stream in 4096-byte chunks until Read returns 0. For example, 10000 bytes are
        /// copied as 4096, 4096 and 1808 bytes.
        /// </summary>
        private void StreamCopy(Stream inStream, Stream outStream)
        {
            // copy the stream to the memento stream
            const int bufferSize = 4096;
            var buffer = new byte[bufferSize];
            int bytesRead;
            while (true)
            {
                bytesRead = inStream.Read(buffer, 0, buffer.Length);
                if (bytesRead <= 0)
                {
                    break;
                }
                outStream.Write(buffer, 0, bytesRead);
            }
        }

        private bool CanWriteFile(string filename)
        {
            try
            {
                // Opens the file for writing and closes it at once. Any exception here means the
                // file is reported as not writable.
                File.OpenWrite(filename).Close();
                return true;
            }
            catch
            {
                return false;
            }
        }
	}
}
