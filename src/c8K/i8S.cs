/*
 * Runs a scripted load test over document files and reports progress and memory. The constructor
 * settles whether the path is one document or a folder whose qualifying files are all processed,
 * and fC6F drives the run. For each file, ProcessFile opens the document and gives that file an
 * equal share of progress. It then opens every page, optionally opens random pages, imports every
 * package, writes outputs under a subfolder of m_folder, reopens the pages and logs memory use.
 * Static state (s_instance, s_progressStep) lets the static StepProgress and the event handlers
 * reach the operation that is running.
 */
namespace c8K
{
	public partial class i8S : o8I.SynchronousOperation
	{
		/// <summary>
		/// Set at the start of fC6F so that static handlers can report through the running
		/// operation; they do nothing while it is null.
		/// </summary>
		private static i8S s_instance;
		private readonly hdw.Xdn m_editor;
		private readonly bool m_isFolder;
		private readonly string m_folder;
		private string m_currentPath;
		/// <summary>
		/// Progress added per StepProgress call, recomputed by ProcessFile for each file.
		/// </summary>
		private static double s_progressStep;
		private static HNo.hNY s_trackedItem = null;
		private static wkX.wkp s_trackedObject = null;
		/// <summary>
		/// Adds one step to the current progress value, then calls the host services, as each page
		/// and package visit does.
		/// </summary>
		private static void StepProgress ()
		{
			s_instance.WtSo (s_instance.HtSc () + s_progressStep);
			AppRuntime.AppHost.Services.VC6Y ();
		}
		public i8S (Ppf.opO editor, string path)
		{
			VxDz.txDm.oWct5B ();
			m_editor = (hdw.Xdn)editor;
			// A path that fails the qTxI check is treated as a folder; a path that passes is a
			// single file whose folder becomes m_folder.
			m_isFolder = !IVT.HVG.qTxI (path);
			string result;
			if (!m_isFolder) {
				result = IVT.HVG.Folder (path);
			} else {
				result = path;
			}
			m_folder = result;
			m_currentPath = path;
		}
		protected override void fC6F ()
		{
			s_instance = this;
			using (System.IDisposable batch = hdw.Xdn.dRu ()) {
				try {
					// One particular path value runs the shape stress test instead of processing
					// files.
					if (m_currentPath == wxDc.FxDB.bJku (14340)) {
						Quaratia.Diagnostics.Logger.InScope (wxDc.FxDB.bJku (75262), new System.Action (RunShapeStressTest));
						return;
					}
					System.Collections.Generic.List<string> files;
					if (!m_isFolder) {
						files = Wgh.zgc.WTqS<string> (m_currentPath);
					} else {
						string[] candidates = System.IO.Directory.GetFiles (m_folder);
						// In folder mode only the files that pass the same qTxI check are kept.
						files = Wgh.zgc.ITqD<string> (Wgh.zgc.bTuF<string> (candidates, candidate => IVT.HVG.qTxI (candidate)));
					}
					// Each file gets an equal slice of 100, e.g. 4 files give 25 each; with no
					// files the loop never runs.
					double deltaPerFile = 100d / files.Count;
					foreach (string path in files) {
						System.IO.FileInfo fileInfo = new System.IO.FileInfo (path);
						Quaratia.Diagnostics.Logger.InScope (fileInfo.Name, new System.Action (() => ProcessFile (fileInfo.FullName, deltaPerFile)));
					}
				} finally {
					// Runs even when processing threw, so the storage and Fatal calls happen on
					// both success and failure.
					if (a3j.f3C.fTGa ()) {
						AppRuntime.AppHost.Storage.FCYd ();
						Quaratia.Diagnostics.Logger.Fatal (null, null);
					}
				}
			}
			s_instance = null;
		}
		private void ProcessFile (string file, double progressShare)
		{
			// Tracks the file being worked on, so m_currentPath moves away from the constructor's
			// path.
			m_currentPath = file;
			int memoryMb;
			try {
				UVR.EV6.fTiP (wxDc.FxDB.bJku (75292), new object[] {
					IVT.HVG.FileName (file, false)
				});
				Quaratia.Diagnostics.Logger.Timed (wxDc.FxDB.bJku (75336), new System.Action (() => m_editor.OpenDocument (file, false)));
				// Progress budget: one step for opening, four per page, plus VTIv for random opens
				// when positive. For example, 3 pages and VTIv 0 give 1+12 = 13 steps, so a 50
				// share makes each step about 3.85.
				int num_fixed_commands = 1;
				int num_more_common_multiple = 4;
				System.Collections.Generic.IEnumerable<vzf.wzO> packages = m_editor.PCAU ().Q09P ().Dm0R ();
				YgM.igb<vzf.wzO, bool> isPage = info => info.gmh8 () == wxDc.FxDB.bJku (2338) || info.gmh8 () == wxDc.FxDB.bJku (13500);
				int num_total_commands = num_fixed_commands + num_more_common_multiple * Wgh.zgc.Count<vzf.wzO> (packages, isPage);
				if (a3j.f3C.VTIv > 0) {
					num_total_commands += a3j.f3C.VTIv;
				}
				s_progressStep = progressShare / num_total_commands;
				StepProgress ();
			} catch (System.Exception ex) {
				// Each stage rethrows with the file name attached, so a failure names both the
				// stage and the file.
				throw new System.Exception (wxDc.FxDB.bJku (75356) + file + wxDc.FxDB.bJku (1512), ex);
			}
			try {
				Quaratia.Diagnostics.Logger.Timed (wxDc.FxDB.bJku (75388), new System.Action (() => OpenAllPages (m_editor, m_editor.PCAU ())));
			} catch (System.Exception ex) {
				throw new System.Exception (wxDc.FxDB.bJku (75416) + file, ex);
			}
			try {
				if (a3j.f3C.VTIv > 0) {
					OpenRandomPages (m_editor, m_editor.PCAU (), a3j.f3C.VTIv);
				}
			} catch (System.Exception ex) {
				throw new System.Exception (wxDc.FxDB.bJku (75488) + file, ex);
			}
			try {
				Quaratia.Diagnostics.Logger.Timed (wxDc.FxDB.bJku (75566), new System.Action (() => ProcessPackages (m_editor.PCAU ())));
			} catch (System.Exception ex) {
				throw new System.Exception (wxDc.FxDB.bJku (75600) + file + wxDc.FxDB.bJku (1512), ex);
			}
			try {
				// Output goes to m_folder combined with a fixed subfolder and the file name
				// without extension.
				Quaratia.Diagnostics.Logger.Timed (wxDc.FxDB.bJku (75638), new System.Action (() => ltN0 (m_editor.PCAU (), System.IO.Path.Combine (m_folder, wxDc.FxDB.bJku (203796), IVT.HVG.FileName (file, false)), false, false)));
			} catch (System.Exception ex) {
				throw new System.Exception (wxDc.FxDB.bJku (75658) + file + wxDc.FxDB.bJku (1512), ex);
			}
			try {
				// Skipped whenever hTG1 returns true.
				if (!a3j.f3C.hTG1 ()) {
					Quaratia.Diagnostics.Logger.Timed (wxDc.FxDB.bJku (75696), new System.Action (() => etNv (m_editor.PCAU (), System.IO.Path.Combine (m_folder, wxDc.FxDB.bJku (203796), IVT.HVG.FileName (file, false), wxDc.FxDB.bJku (203830)))));
				}
			} catch (System.Exception ex) {
				throw new System.Exception (wxDc.FxDB.bJku (75714) + file + wxDc.FxDB.bJku (1512), ex);
			}
			try {
				// Flushes pending work, calls DCAH with an empty Guid, calls o0d9, then opens
				// every page a second time.
				m_editor.PCAU ().FlushPending ();
				m_editor.DCAH (System.Guid.Empty, default(System.Guid), false);
				m_editor.PCAU ().o0d9 ();
				Quaratia.Diagnostics.Logger.Timed (wxDc.FxDB.bJku (75800), new System.Action (() => OpenAllPages (m_editor, m_editor.PCAU ())));
			} catch (System.Exception ex) {
				throw new System.Exception (wxDc.FxDB.bJku (75832) + file, ex);
			}
			// Working set is converted to whole megabytes by truncation, e.g. 157,286,400 bytes
			// gives 150.
			memoryMb = (int)(System.Diagnostics.Process.GetCurrentProcess ().WorkingSet64 / 1024.0 / 1024.0);
			Quaratia.Diagnostics.Logger.WriteKeyValue (wxDc.FxDB.bJku (75910) + IVT.HVG.FileName (file, false), memoryMb.ToString ());
		}
		private void OpenAllPages (Ppf.opO editor, qoX.Dop document)
		{
			System.Collections.Generic.IEnumerable<vzf.wzO> packages = document.Q09P ().Dm0R ();
			// Pages are the packages whose kind matches one of two values, the same test used in
			// ProcessFile's progress count and in OpenPage.
			System.Collections.Generic.List<vzf.wzO>.Enumerator enumerator = Wgh.zgc.ITqD<vzf.wzO> (Wgh.zgc.bTuF<vzf.wzO> (packages, info => info.gmh8 () == wxDc.FxDB.bJku (2338) || info.gmh8 () == wxDc.FxDB.bJku (13500))).GetEnumerator ();
			try {
				while (enumerator.MoveNext ()) {
					vzf.wzO page = enumerator.Current;
					try {
						OpenPage (editor, page);
					} catch (System.Exception ex) {
						throw new System.Exception (wxDc.FxDB.bJku (75948) + page.rmhH (), ex);
					}
				}
			} finally {
				enumerator.Dispose ();
			}
		}
		/// <summary>
		/// Picks count pages at random, so a page may be opened more than once; the seed is
		/// time-based, so choices differ between runs.
		/// </summary>
		private void OpenRandomPages (Ppf.opO editor, qoX.Dop document, int count)
		{
			System.Collections.Generic.IEnumerable<vzf.wzO> packages = document.Q09P ().Dm0R ();
			System.Collections.Generic.List<vzf.wzO> pages = Wgh.zgc.ITqD<vzf.wzO> (Wgh.zgc.bTuF<vzf.wzO> (packages, info => info.gmh8 () == wxDc.FxDB.bJku (2338) || info.gmh8 () == wxDc.FxDB.bJku (13500)));
			System.Random random = new System.Random ();
			int i = 0;
			for (; i < count; i++) {
				int index = random.Next (pages.Count);
				vzf.wzO page = pages [index];
				try {
					OpenPage (editor, page);
				} catch (System.Exception ex) {
					throw new System.Exception (string.Format (wxDc.FxDB.bJku (76020), i, page.rmhH ()), ex);
				}
			}
		}
		private void OpenPage (Ppf.opO editor, vzf.wzO page)
		{
			// Packages of any other kind are skipped without counting progress.
			if (!(page.gmh8 () == wxDc.FxDB.bJku (2338)) && !(page.gmh8 () == wxDc.FxDB.bJku (13500))) {
				return;
			}
			ftS8 (hVv.VV2.IT1i (wxDc.FxDB.bJku (75180), page.rmhH ()));
			AppRuntime.AppHost.Services.VC6Y ();
			string message = wxDc.FxDB.bJku (76124) + page.rmhH () + wxDc.FxDB.bJku (76156) + UVR.EV6.wTik (false);
			UVR.EV6.fTiP (message, System.Array.Empty<object> ());
			Quaratia.Diagnostics.Logger.Message (message, System.Array.Empty<object> ());
			// DCAH runs inside a pClX scope at Normal level, which is disposed as soon as the page
			// has been opened.
			using (Disposables.DisposableAction collection = AppRuntime.AppHost.Services.pClX (Quaratia.GarbageCollection.GCLevel.Normal)) {
				editor.DCAH (page.PackageId, default(System.Guid), false);
			}
			StepProgress ();
		}
		/// <summary>
		/// Visits every package, not only pages, and takes one progress step for each.
		/// </summary>
		private void ProcessPackages (qoX.Dop document)
		{
			System.Collections.Generic.List<vzf.wzO>.Enumerator enumerator = Wgh.zgc.ITqD<vzf.wzO> (document.Q09P ().Dm0R ()).GetEnumerator ();
			try {
				while (enumerator.MoveNext ()) {
					vzf.wzO package = enumerator.Current;
					ftS8 (hVv.VV2.IT1i (wxDc.FxDB.bJku (75140), package.rmhH ()));
					AppRuntime.AppHost.Services.VC6Y ();
					using (Disposables.DisposableAction collection = AppRuntime.AppHost.Services.pClX (Quaratia.GarbageCollection.GCLevel.Normal)) {
						// The content is looked up by package id and kind. When it also implements
						// SFf, its stream is passed to ImportPackage; otherwise null is passed.
						// The content is disposed after import.
						gzw.qzn content = document.a0d8 (package.PackageId, package.gmh8 ());
						if (content != null) {
							System.IO.Stream stream = null;
							yFn.SFf streamSource = content as yFn.SFf;
							if (streamSource != null) {
								stream = streamSource.e0x5 ();
							}
							document.ImportPackage(content, stream);
							content.Dispose ();
						}
					}
					StepProgress ();
				}
			} finally {
				enumerator.Dispose ();
			}
		}
		/// <summary>
		/// Status, log text and one progress step all come from s_trackedItem; the handler returns
		/// early when no operation is running.
		/// </summary>
		private static void OnTrackedItemEvent (object sender, object args)
		{
			if (s_instance == null) {
				return;
			}
			s_instance.ftS8 (hVv.VV2.IT1i (wxDc.FxDB.bJku (76170), s_trackedItem.HTd1 ()));
			string message = wxDc.FxDB.bJku (76210) + s_trackedItem.HTd1 () + wxDc.FxDB.bJku (76156) + UVR.EV6.wTik (false);
			UVR.EV6.fTiP (message, System.Array.Empty<object> ());
			Quaratia.Diagnostics.Logger.Message (message, System.Array.Empty<object> ());
			StepProgress ();
		}
		/// <summary>
		/// Status text comes from the sender, but the logged text comes from s_trackedObject; this
		/// handler takes no progress step.
		/// </summary>
		private static void OnTrackedObjectEvent (object sender, object args)
		{
			wkX.wkp source = (wkX.wkp)sender;
			if (s_instance == null) {
				return;
			}
			s_instance.ftS8 (source.nCFv ());
			string message = wxDc.FxDB.bJku (76438) + s_trackedObject.ATVe () + wxDc.FxDB.bJku (76156) + UVR.EV6.wTik (false);
			UVR.EV6.fTiP (message, System.Array.Empty<object> ());
			Quaratia.Diagnostics.Logger.Message (message, System.Array.Empty<object> ());
		}
		/// <summary>
		/// Adds 100 shapes in two timed phases on a grid ten cells wide and then restyles every
		/// diagram object, driving progress directly as count*100/total.
		/// </summary>
		private void RunShapeStressTest ()
		{
			PM6.RMZ diagramEditor = (PM6.RMZ)m_editor.DiagramEditor;
			int total = 100;
			Quaratia.Diagnostics.Logger.Timed (string.Format (wxDc.FxDB.bJku (76470), total), new System.Action (() => {
				int column = 0;
				int row = 0;
				int columns = 10;
				int cellWidth = 100;
				int cellHeight = 100;
				int count = 0;
				while (count < total) {
					// Shape kinds from TviU are used in turn; the outer while loop starts the list
					// again until total shapes exist.
					foreach (Quaratia.Platform.Shape shapeKind in G2e.a2K.TviU) {
						Quaratia.DocumentModel.Objects.VectorShape shape = new Quaratia.DocumentModel.Objects.VectorShape (diagramEditor.Diagram.Vmsi (), Quaratia.Platform.Shape.Rectangle, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
						// Cells are 100 apart and shapes are 90x90, leaving a 10-unit gap. For
						// example, the 24th shape (count 23) sits at column 3, row 2, which is
						// (300, 200).
						global::Geometry.Vector2D location = new global::Geometry.Vector2D (column * cellWidth, row * cellHeight);
						global::Quaratia.SizeD size = new global::Quaratia.SizeD (90d, 90d);
						shape.j0hZ (new gxqi.Qxqy (location, size), true);
						shape.Shape = shapeKind;
						// Hue steps through 30 values, count%30/30, so colours repeat every 30
						// shapes.
						nxAg.NxAU color = nxAg.NxAU.XmoO (count % 30 / 30d, 1d, 1d, 1d);
						shape.Fill = new hxuX.Dxup (color);
						System.Collections.Generic.List<YJv.oJ2> objects = new System.Collections.Generic.List<YJv.oJ2> ();
						objects.Add (shape);
						Qc5.tcg command = Qc5.tcg.U0zG (objects, diagramEditor.Diagram, diagramEditor.GetActiveLayer (), default(global::Geometry.Vector2D), null);
						diagramEditor.mMUh (command, true);
						column = (column + 1) % columns;
						if (column == 0) {
							row++;
						}
						// On shapes 0 and 50, cMjs is called with the current row's Y.
						if (count % 50 == 0) {
							diagramEditor.cMjs (new global::Geometry.Vector2D (0d, location.Y));
						}
						count++;
						ftS8 (string.Format (wxDc.FxDB.bJku (203852), count));
						WtSo (count * 100d / total);
						AppRuntime.AppHost.Services.VC6Y ();
						if (count >= total) {
							break;
						}
					}
				}
			}));
			Quaratia.Diagnostics.Logger.Timed (string.Format (wxDc.FxDB.bJku (76498), total), new System.Action (() => {
				int count = 0;
				// The foreach casts each diagram object to VectorShape; it gives each a gradient
				// built from seven primes with hues offset by count, then makes it the only
				// selected object.
				foreach (Quaratia.DocumentModel.Objects.VectorShape shape in diagramEditor.DiagramObjects) {
					int[] primes = new int[] { 2, 3, 5, 7, 11, 13, 17 };
					shape.Fill = new Gx7D.LinearGradient (Wgh.zgc.vTqL<QxQ9.WxQE> (Wgh.zgc.Select<int, QxQ9.WxQE> (primes, n => new QxQ9.WxQE ((n - 2) / 15, nxAg.NxAU.XmoO ((n + count) % 30 / 30d, 1d, 1d, 1d)))));
					if (count % 50 == 0) {
						diagramEditor.cMjs (new global::Geometry.Vector2D (0d, shape.Location.Y));
					}
					diagramEditor.SelectOnlyObject (shape, false, true);
					count++;
					ftS8 (string.Format (wxDc.FxDB.bJku (203880), count));
					WtSo (count * 100d / total);
					AppRuntime.AppHost.Services.VC6Y ();
				}
			}));
		}
	}
}
