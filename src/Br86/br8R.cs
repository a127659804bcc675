/*
 * Runs a stress pass over one project file, or over every matching file in a folder, and reports
 * progress and memory along the way. WLuP is the entry point: it lists the files and gives each
 * one an equal share of the progress bar. RunFile then opens the project and works through fixed
 * stages: it opens every page, optionally opens random pages, resaves all packages, writes two
 * outputs, reloads and opens every page again. The static current and progressStep fields let
 * AdvanceProgress and the memory and GC handlers reach the running instance. A special path value
 * runs a diagram shape stress test instead.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using AIVB;
using oyUQ;
using uOlo;
using cIjK;
using eI3b;
using qsM;
using Logging;
using B12G;
using dAPE = global::Quaratia.Geometry.Vector2D;
using cOam;
using KABK;
using QMc4 = global::QuaratiaRP.QMc4;
using eI6b;
using Jymw;
using WVZH;

namespace Br86
{
	public partial class br8R : Rr2y.or2I
	{
		/// <summary>
		/// Set only while WLuP runs, so the static handlers stay inert outside a run.
		/// </summary>
		private static br8R current;

		private readonly qsM.MsA application;

		private readonly bool isFolder;

		private readonly string folder;

		private string currentPath;

		/// <summary>
		/// Progress added per tick for the current file, recomputed by RunFile for each file.
		/// </summary>
		private static double progressStep;

		private static mIju memoryMonitor;

		private static LI3j gcMonitor;

		public br8R(rVnT.aVnH application, string path)
		{
			this.application = (qsM.MsA)application;
			// A path that fails MatchesRegex1 is treated as a folder; otherwise its containing
			// folder is used as the output root.
			isFolder = !FileHelpers.FileUtils.MatchesRegex1(path);
			currentPath = path;
			folder = ((!isFolder) ? FileHelpers.FileUtils.Folder(path) : path);
		}

		private static void AdvanceProgress()
		{
			// Adds one tick to the current progress, then calls C123.O127().TLu8() so the change
			// is applied right away.
			current.mr2k(current.hr22() + progressStep);
			C123.O127().TLu8();
		}

		protected override void WLuP()
		{
			current = this;
			using (qsM.MsA.usC())
			{
				try
				{
					// A reserved path value switches the whole run to the shape stress test
					// instead of processing files.
					if (currentPath == lLQ0.ELQe.ULf1(13394))
					{
						gVZ9.CatchPoint(lLQ0.ELQe.ULf1(74346), (Action)RunShapeStressTest);
						return;
					}
					// In folder mode only directory entries passing MatchesRegex1 are processed;
					// otherwise the single path is the whole list.
					List<string> list = (isFolder ? eVaz.mVap.lVD1<string>(eVaz.mVap.CVkx<string>(Directory.GetFiles(folder), (string file) => FileHelpers.FileUtils.MatchesRegex1(file))) : eVaz.mVap.yVDZ<string>(currentPath));
					// Each file gets an equal share of 100, e.g. 4 files gives 25 each. With an
					// empty list the share is infinite, but no file runs.
					double deltaPerFile = 100.0 / (double)list.Count;
					foreach (string item in list)
					{
						FileInfo fInfo = new FileInfo(item);
						// Each file runs under its own CatchPoint labelled with the file name.
						gVZ9.CatchPoint(((FileSystemInfo)fInfo).Name, (Action)delegate
						{
							RunFile(((FileSystemInfo)fInfo).FullName, deltaPerFile);
						});
					}
				}
				finally
				{
					if (DebugTools.DebugSettings.Switch9)
					{
						C123.n12P().fL5C();
						gVZ9.CrashIfPatchMessage(null, null);
					}
				}
			}
			// Reached only if no exception escapes the using block.
			current = null;
		}

		private void RunFile(string projectFile, double share)
		{
			currentPath = projectFile;
			try
			{
				global::Logging.Logger.wVz3(lLQ0.ELQe.ULf1(74376), new object[1] { FileHelpers.FileUtils.FileName(projectFile, false) });
				gVZ9.ProfilerStart(lLQ0.ELQe.ULf1(74420), (Action)delegate
				{
					application.OpenDocument(projectFile, false);
				});
				// Sets the tick budget for this file: one for opening plus four per page-type
				// package. With 3 pages and IntSetting 0 this gives 13, so a share of 25 yields
				// ticks of about 1.92.
				int num = 1 + 4 * eVaz.mVap.Count<mOlh>(application.QLna().gyor().zODK(), (Predicate<mOlh>)((mOlh file) => file.fOl5() == lLQ0.ELQe.ULf1(2338) || file.fOl5() == lLQ0.ELQe.ULf1(12554)));
				if (DebugTools.DebugSettings.IntSetting > 0)
				{
					num += DebugTools.DebugSettings.IntSetting;
				}
				progressStep = share / (double)num;
				AdvanceProgress();
			}
			catch (Exception inner)
			{
				// Every stage rethrows with its own message and the project path, so the wrapped
				// exception shows which stage failed.
				throw new Exception(lLQ0.ELQe.ULf1(74440) + projectFile + lLQ0.ELQe.ULf1(1512), inner);
			}
			try
			{
				gVZ9.ProfilerStart(lLQ0.ELQe.ULf1(74472), (Action)delegate
				{
					OpenAllPages(application, application.QLna());
				});
			}
			catch (Exception inner2)
			{
				throw new Exception(lLQ0.ELQe.ULf1(74500) + projectFile, inner2);
			}
			try
			{
				if (DebugTools.DebugSettings.IntSetting > 0)
				{
					OpenRandomPages(application, application.QLna(), DebugTools.DebugSettings.IntSetting);
				}
			}
			catch (Exception inner3)
			{
				throw new Exception(lLQ0.ELQe.ULf1(74572) + projectFile, inner3);
			}
			try
			{
				gVZ9.ProfilerStart(lLQ0.ELQe.ULf1(74650), (Action)delegate
				{
					ResavePackages(application.QLna());
				});
			}
			catch (Exception inner4)
			{
				throw new Exception(lLQ0.ELQe.ULf1(74684) + projectFile + lLQ0.ELQe.ULf1(1512), inner4);
			}
			try
			{
				gVZ9.ProfilerStart(lLQ0.ELQe.ULf1(74722), (Action)delegate
				{
					// Output goes to a fixed subfolder of the run folder, named after the project
					// file without its extension.
					tr8z(application.QLna(), Path.Combine(folder, lLQ0.ELQe.ULf1(208642), FileHelpers.FileUtils.FileName(projectFile, false)), false, false);
				});
			}
			catch (Exception inner5)
			{
				throw new Exception(lLQ0.ELQe.ULf1(74742) + projectFile + lLQ0.ELQe.ULf1(1512), inner5);
			}
			try
			{
				// Switch10 skips the OrJx output stage.
				if (!DebugTools.DebugSettings.Switch10)
				{
					gVZ9.ProfilerStart(lLQ0.ELQe.ULf1(74780), (Action)delegate
					{
						OrJx(application.QLna(), Path.Combine(folder, lLQ0.ELQe.ULf1(208642), FileHelpers.FileUtils.FileName(projectFile, false), lLQ0.ELQe.ULf1(208676)));
					});
				}
			}
			catch (Exception inner6)
			{
				throw new Exception(lLQ0.ELQe.ULf1(74798) + projectFile + lLQ0.ELQe.ULf1(1512), inner6);
			}
			try
			{
				// Before the second full page pass, the project is put through Yym8, nLec with an
				// empty id, and QyhT.
				application.QLna().Yym8();
				application.nLec(Guid.Empty, default(Guid), false);
				application.QLna().QyhT();
				gVZ9.ProfilerStart(lLQ0.ELQe.ULf1(74884), (Action)delegate
				{
					OpenAllPages(application, application.QLna());
				});
			}
			catch (Exception inner7)
			{
				throw new Exception(lLQ0.ELQe.ULf1(74916) + projectFile, inner7);
			}
			// The process working set, converted from bytes to whole megabytes, is recorded under
			// the project name.
			int num2 = (int)(Process.GetCurrentProcess().WorkingSet64 / 1024.0 / 1024.0);
			gVZ9.bVZ0(lLQ0.ELQe.ULf1(74994) + FileHelpers.FileUtils.FileName(projectFile, false), num2.ToString());
		}

		private void OpenAllPages(rVnT.aVnH provider, IymE project)
		{
			// Only packages of the two page kinds are opened. The first failure stops the pass and
			// names the page.
			foreach (mOlh item in eVaz.mVap.lVD1<mOlh>(eVaz.mVap.CVkx<mOlh>(project.gyor().GetPackageInfos(), (mOlh file) => file.fOl5() == lLQ0.ELQe.ULf1(2338) || file.fOl5() == lLQ0.ELQe.ULf1(12554))))
			{
				try
				{
					OpenPage(provider, item);
				}
				catch (Exception inner)
				{
					throw new Exception(lLQ0.ELQe.ULf1(75032) + item.SOlJ(), inner);
				}
			}
		}

		private void OpenRandomPages(rVnT.aVnH provider, IymE project, int count)
		{
			// Pages are drawn with repeats allowed. An empty page list makes list[0] throw, which
			// is wrapped with attempt number 0.
			List<mOlh> list = eVaz.mVap.lVD1<mOlh>(eVaz.mVap.CVkx<mOlh>(project.gyor().GetPackageInfos(), (mOlh file) => file.fOl5() == lLQ0.ELQe.ULf1(2338) || file.fOl5() == lLQ0.ELQe.ULf1(12554)));
			Random random = new Random();
			int num = 0;
			while (num < count)
			{
				int index = random.Next(list.Count);
				mOlh page = list[index];
				try
				{
					OpenPage(provider, page);
				}
				catch (Exception inner)
				{
					throw new Exception(string.Format(lLQ0.ELQe.ULf1(75104), num, page.SOlJ()), inner);
				}
				num++;
			}
		}

		private void OpenPage(rVnT.aVnH provider, mOlh page)
		{
			// Packages of other kinds are skipped and add no progress tick.
			if (page.fOl5() == lLQ0.ELQe.ULf1(2338) || page.fOl5() == lLQ0.ELQe.ULf1(12554))
			{
				vr27(sIVi.CIVm(lLQ0.ELQe.ULf1(74264), page.SOlJ()));
				C123.O127().TLu8();
				string text = lLQ0.ELQe.ULf1(75208) + page.SOlJ() + lLQ0.ELQe.ULf1(75240) + global::Logging.Logger.IVzG(false);
				global::Logging.Logger.wVz3(text);
				gVZ9.Message(text);
				// The page is opened inside a kLp9 scope at GCLevel.Normal.
				using (C123.O127().kLp9(Quaratia.GarbageCollection.GCLevel.Normal))
				{
					provider.nLec(page.PackageId, default(Guid), false);
				}
				AdvanceProgress();
			}
		}

		private void ResavePackages(IymE project)
		{
			// Unlike the page passes, this resaves every package and ticks once for each, even
			// when jyh9 returns null.
			foreach (mOlh item in eVaz.mVap.lVD1<mOlh>(project.gyor().GetPackageInfos()))
			{
				vr27(sIVi.CIVm(lLQ0.ELQe.ULf1(74224), item.SOlJ()));
				C123.O127().TLu8();
				using (C123.O127().kLp9(Quaratia.GarbageCollection.GCLevel.Normal))
				{
					cOam.GOad gOad = project.jyh9(item.PackageId, item.fOl5());
					if (gOad != (GOad)null)
					{
						Stream stream = null;
						// Only gyUo packages supply a stream to gymp; all others are saved with a
						// null stream.
						if (gOad is gyUo gyUo)
						{
							stream = gyUo.kyUe();
						}
						project.gymp(gOad, stream);
						gOad.Dispose();
					}
				}
				AdvanceProgress();
			}
		}

		private static void OnMemoryEvent(object sender, object e)
		{
			if (current != null)
			{
				// Memory events also tick the progress bar, but GC events do not.
				current.vr27(sIVi.CIVm(lLQ0.ELQe.ULf1(75254), memoryMonitor.sIba()));
				string text = lLQ0.ELQe.ULf1(75294) + memoryMonitor.sIba() + lLQ0.ELQe.ULf1(75240) + global::Logging.Logger.IVzG(false);
				global::Logging.Logger.wVz3(text);
				gVZ9.Message(text);
				AdvanceProgress();
			}
		}

		private static void OnGcEvent(object sender, object e)
		{
			LI3j monitor = (LI3j)sender;
			if (current != null)
			{
				// Status text comes from the sender, while the log text reads the static
				// gcMonitor.
				current.vr27(monitor.gLDp());
				string text = lLQ0.ELQe.ULf1(75522) + gcMonitor.aIG6() + lLQ0.ELQe.ULf1(75240) + global::Logging.Logger.IVzG(false);
				global::Logging.Logger.wVz3(text);
				gVZ9.Message(text);
			}
		}

		private void RunShapeStressTest()
		{
			Lc1K.Mc1u diagramEditor = (Lc1K.Mc1u)application.DiagramEditor;
			int total = 100;
			gVZ9.ProfilerStart(string.Format(lLQ0.ELQe.ULf1(75554), total), (Action)delegate
			{
				int column = 0;
				int row = 0;
				int columns = 10;
				int spacingX = 100;
				int spacingY = 100;
				int created = 0;
				while (created < total)
				{
					// Cycles through the g15E shapes and restarts the sequence until 100 shapes
					// exist. The inner break stops mid-sequence once the total is reached.
					foreach (Quaratia.Platform.Shape shape in global::Quaratia.Platform.PlatformEnumExtensions.g15E)
					{
						Quaratia.DocumentModel.Objects.VectorShape vectorShape = new Quaratia.DocumentModel.Objects.VectorShape(diagramEditor.Diagram.FORD(), Quaratia.Platform.Shape.Rectangle, "", Quaratia.DocumentModel.Objects.VectorLegacyType.None, true);
						// Shapes fill a 10-column grid at 100-unit spacing. The 23rd shape created
						// sits at column 3, row 2, that is (300, 200). Its 90-unit size leaves
						// 10-unit gaps.
						dAPE location = new dAPE(column * spacingX, row * spacingY);
						global::Geometry.Size2D size = new global::Geometry.Size2D(90.0, 90.0);
						vectorShape.xI6J(new global::Geometry.Rect(location, size), true);
						vectorShape.Shape = shape;
						// The first fAYG argument cycles every 30 shapes, e.g. 23/30 for the 24th.
						fABu color = fABu.fAYG(created % 30 / 30.0, 1.0, 1.0, 1.0);
						vectorShape.Fill = new QMc4(color);
						List<FI6j> objects = new List<FI6j>();
						objects.Add((FI6j)vectorShape);
						s1G4.ObjectsEditAction command = s1G4.ObjectsEditAction.CreateAddAction(objects, diagramEditor.Diagram, diagramEditor.Jcj6(), default(dAPE), null);
						diagramEditor.ycM1(command, true);
						column = (column + 1) % columns;
						if (column == 0)
						{
							row++;
						}
						// Scrolls to the new row once every 50 shapes.
						if (created % 50 == 0)
						{
							diagramEditor.ScrollLocation = new dAPE(0.0, location.Y);
						}
						created++;
						vr27(string.Format(lLQ0.ELQe.ULf1(208698), created));
						mr2k(created * 100.0 / total);
						C123.O127().TLu8();
						if (created >= total)
						{
							break;
						}
					}
				}
			});
			gVZ9.ProfilerStart(string.Format(lLQ0.ELQe.ULf1(75582), total), (Action)delegate
			{
				int index = 0;
				foreach (Quaratia.DocumentModel.Objects.VectorShape vectorShape in diagramEditor.DiagramObjects)
				{
					int[] stops = new int[] { 2, 3, 5, 7, 11, 13, 17 };
					// Integer division (n - 2) / 15 gives 0 for every stop up to 13 and 1 for 17.
					// The colour argument shifts with the object index.
					vectorShape.Fill = new qAkw.xAkE(eVaz.mVap.eVCO<AAl4.DAl5>(eVaz.mVap.Select<int, AAl4.DAl5>(stops, (int n) => new AAl4.DAl5((n - 2) / 15, fABu.fAYG((n + index) % 30 / 30.0, 1.0, 1.0, 1.0)))));
					if (index % 50 == 0)
					{
						diagramEditor.ScrollLocation = new dAPE(0.0, vectorShape.Location.Y);
					}
					diagramEditor.HcM2(vectorShape, false, true);
					index++;
					vr27(string.Format(lLQ0.ELQe.ULf1(208726), index));
					// Progress is measured against the 100 created shapes, not the actual object
					// count.
					mr2k(index * 100.0 / total);
					C123.O127().TLu8();
				}
			});
		}
	}
}
