/*
 * Event handlers and helpers for a grid editor, working through the shared Client and Editor
 * objects. The generate and export handlers call Client.CommitOuterObject(true) before reading
 * document state, then either generate output for the offline library or render diagrams to image
 * files through SaveImage. Exporting all pages shares one list of used names across the loop so
 * GetUniqueFileName never returns the same file name twice in a run. The remaining methods count
 * the selection, turn off a fixed set of commands, and fill a layer list whose entries are
 * indented by nesting depth.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.IO;

namespace BNr
{
	public partial class nNy : GridDefinitions.GridDefinition, BJx.qJb, yoj.Kow, RJr.VJy, urkE.KrkT, pJN.kJe
	{
		private void OnGenerate(object sender, EventArgs args)
		{
			Client.CommitOuterObject(true);
			System.Guid targetId = Client.bF35().OfflineLibraryId;
			JLV.oLK options;
			// Generate runs only when lxJ returns true and has filled options; otherwise the
			// handler ends without output.
			if (yN4.LNE.lxJ(Client, targetId, out options, false, null))
			{
				yN4.LNE.Generate(Client.MF3x(), options, Client);
			}
		}

		/// <summary>
		/// The first path check that matches picks the format, tested as Jpg, then Gif, then Png;
		/// any path that none of the checks accepts is saved as Bmp.
		/// </summary>
		private static void SaveImage(object path, object image)
		{
			if (Gfg.FileHelper.r2Rx(path))
			{
				U75.t7F.gq9A(image, path, AxImageFormat.Jpg);
			}
			else if (Gfg.FileHelper.C2Rs(path))
			{
				U75.t7F.gq9A(image, path, AxImageFormat.Gif);
			}
			else if (Gfg.FileHelper.W2R6(path))
			{
				U75.t7F.gq9A(image, path, AxImageFormat.Png);
			}
			else
			{
				U75.t7F.gq9A(image, path, AxImageFormat.Bmp);
			}
		}

		private void OnExportDiagramImage(object sender, EventArgs args)
		{
			mRL.NRt diagram = Editor.Diagram;
			// With no diagram open a message is shown and nothing is committed or exported.
			if (diagram == null)
			{
				B7o.O78.bq5P(DfF.nf1.i2JE(fraD.xraI.qESJ(18516)));
				return;
			}
			Client.CommitOuterObject(true);
			string fileName = fraD.xraI.qESJ(18596);
			E92.f9C page = Client.sFYo() as E92.f9C;
			// A page that is not a sub-package supplies its own name; otherwise a master supplies
			// one through rFsu; if neither applies, the default name from the string table is
			// kept.
			if (page != null && !page.IsSubPackage)
			{
				fileName = page.Name;
			}
			else
			{
				E9l.U9j master = Client.sFYo() as E9l.U9j;
				if (master != null)
				{
					fileName = master.rFsu();
				}
			}
			fileName = ftc.utL.dgH5(fileName);
			string path = "";
			prhM.Yrhs dialog = new prhM.Yrhs();
			dialog.PcN7(n7l.f7j.fqZs());
			dialog.FileName = fileName;
			dialog.gcbb(new string[]
			{
				DfF.nf1.i2JE(fraD.xraI.qESJ(18616)),
				fraD.xraI.qESJ(18626),
				DfF.nf1.i2JE(fraD.xraI.qESJ(18640)),
				fraD.xraI.qESJ(18650),
				DfF.nf1.i2JE(fraD.xraI.qESJ(18664)),
				fraD.xraI.qESJ(18674),
				DfF.nf1.i2JE(fraD.xraI.qESJ(18688)),
				fraD.xraI.qESJ(18704)
			});
			if (dialog.ucbC() == AxDialogResult.OK)
			{
				path = dialog.FileName;
			}
			// The dialog's filter index is stored whether or not the user confirmed.
			n7l.f7j.pqZx(dialog.mcNj());
			// Path stays empty when the dialog was not confirmed, so cancelling skips rendering.
			if (path.Length > 0)
			{
				// The object returned by W2tv(1.0) is held in a using block that closes only after
				// the image has been rendered and saved.
				using (mRL.NRt.p12 scale = diagram.W2tv(1.0))
				{
					using (BrbP.Jrb4 image = diagram.Y2zj(Editor.ShowBackgroundStyles, Editor.pG0I(), Editor.oG0O(), false))
					{
						SaveImage(path, image);
					}
				}
			}
		}

		private void OnExportAllImages(object sender, EventArgs args)
		{
			Client.CommitOuterObject(true);
			csu.rs6 dialog = new csu.rs6(true);
			if (dialog.J7Nn() != AxDialogResult.OK)
			{
				return;
			}
			// A missing folder is created only after the user agrees; if creation throws, an error
			// is shown and no page is exported.
			if (!Directory.Exists(dialog.XGFa()))
			{
				if (!B7o.O78.Pq5o(DfF.nf1.i2JE(fraD.xraI.qESJ(18718)), B7o.O78.GqyW))
				{
					return;
				}
				try
				{
					Directory.CreateDirectory(dialog.XGFa());
				}
				catch
				{
					B7o.O78.fq5Z(DfF.nf1.i2JE(fraD.xraI.qESJ(18856)), null);
					return;
				}
			}
			n7l.f7j.KqZe(dialog.XGFa());
			List<string> usedNames = new List<string>();
			// Each node gets its own garbage-collection scope, disposed at the end of that
			// iteration, and nodes whose fgfQ() is null are skipped.
			foreach (dtm.ftp node in new Jt0.PtQ(Client.MF3x(), X42.LinkablePageIds))
			{
				using (Disposal.DisposableAction gcScope = B7o.O78.jq5V().uF7Y(Quaratia.GarbageCollection.GCLevel.Normal))
				{
					if (node.fgfQ() != null)
					{
						K95.f9F page = (K95.f9F)node.fgfQ();
						Quaratia.DocumentModel.Objects.RepeaterFunctions.AllowEveryCache(page.Diagram, true);
						page.lgRa(true, false, false, true);
						// The page name passes through hUM.aUs.First with a limit of 50 and then
						// ftc.utL.dgH5 before being made unique against names already written in
						// this run.
						string path = Path.Combine(dialog.XGFa(), GetUniqueFileName(ftc.utL.dgH5(hUM.aUs.First(page.Name, 50)), dialog.Extension, usedNames, 0));
						using (BrbP.Jrb4 image = page.Diagram.Y2zj(Editor.ShowBackgroundStyles, Editor.pG0I(), Editor.oG0O(), false))
						{
							SaveImage(path, image);
						}
					}
				}
			}
			// Exceptions from this final call are swallowed, so the images already written stand
			// and the handler still returns normally.
			try
			{
				B7o.O78.jq5V().HF7B(dialog.XGFa());
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Index 0 yields the base name joined to the extension; a clash retries with index 1, 2
		/// and so on through the format string until an unused name is found, which is then
		/// recorded. For example, three pages with the same base name get index 0, 1 and 2.
		/// </summary>
		private static string GetUniqueFileName(object baseName, object extension, List<string> usedNames, int index)
		{
			string name = (index > 0) ? string.Format(fraD.xraI.qESJ(19008), baseName, index, extension) : ((string)baseName + fraD.xraI.qESJ(1512) + (string)extension);
			if (!usedNames.Contains(name))
			{
				usedNames.Add(name);
				return name;
			}
			return GetUniqueFileName(baseName, extension, usedNames, index + 1);
		}

		/// <summary>
		/// Returns the total selection count and reports through matchingCount how many selected
		/// items satisfy the predicate.
		/// </summary>
		private int CountSelection(out int matchingCount)
		{
			p9K.U9N selection = Editor.Selection;
			matchingCount = FHt.jHD.Count<FRF.sR1>(selection, new Predicate<FRF.sR1>(co.cob.cop));
			return selection.Count;
		}

		/// <summary>
		/// Every command reached here gets fchP(false), and of the four calls before Editor.eGVw
		/// only DJb receives true.
		/// </summary>
		private void DisableEditCommands()
		{
			CJv(false);
			LJX(false);
			zJB(false);
			DJb(true);
			Editor.eGVw();
			Client.KF3R().Hcah().fchP(false);
			Client.KF3R().VectorEditMode.fchP(false);
			Client.KF3R().GcaP().fchP(false);
			Client.KF3R().icaM().fchP(false);
			Client.KF3R().BringToFront.fchP(false);
			Client.KF3R().SendToBack.fchP(false);
			Client.KF3R().BringForward.fchP(false);
			Client.KF3R().SendBackward.fchP(false);
			Client.KF3R().Group.fchP(false);
			Client.KF3R().Ungroup.fchP(false);
			Client.KF3R().AlignWidgetsOption.fchP(false);
			Client.KF3R().hcfB().fchP(false);
			Client.KF3R().Hcf0().fchP(false);
			Client.KF3R().Jcft().fchP(false);
			Client.KF3R().QcTj().fchP(false);
			Client.KF3R().AlignWidgetsVertMiddle.fchP(false);
			Client.KF3R().KcTg().fchP(false);
			Client.KF3R().DistributeWidgetsOption.fchP(false);
			Client.KF3R().IcTI().fchP(false);
			Client.KF3R().wcT1().fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15586)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15556)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(16004)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(16026)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(16062)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(16090)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15620)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15648)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15248)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15294)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15424)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15464)).fchP(false);
			Client.KF3R().LimboObjects.fchP(false);
			Client.KF3R().Hidden.fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15350)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15720)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15756)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15784)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15812)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15850)).fchP(false);
			EFY6().bcUK(fraD.xraI.qESJ(15894)).fchP(false);
			Client.KF3R().LockObjects.fchP(false);
			Client.KF3R().UnlockObjects.fchP(false);
			Client.KF3R().InsertLink.fchP(false);
		}

		private void PopulateLayerList()
		{
			Wrhg.urhS layerList = (Wrhg.urhS)EFY6().bcUK(fraD.xraI.qESJ(16138)).Info;
			IEnumerable<FRF.sR1> items = FHt.jHD.G2Em<FRF.sR1>(CRj.LogicExtensions.InHitOrder(Editor.SGNI(), null), new kHp.VHP<FRF.sR1, bool>(iJn));
			List<KeyValuePair<object, string>> entries = new List<KeyValuePair<object, string>>();
			List<Quaratia.DocumentModel.Objects.Layer> layerStack = new List<Quaratia.DocumentModel.Objects.Layer>();
			// Indentation is four spaces for each layer in layerStack when the entry is added; a
			// layer is appended after its own entry, so it sits at its parent's depth and the
			// items after it one step deeper, for example a layer at 0 spaces and its item at 4.
			foreach (FRF.sR1 item in items)
			{
				// When an item's layer differs from the last layer on the stack, y2eM is applied
				// to the stack before that item's indentation is computed.
				if (FHt.jHD.F2en<Quaratia.DocumentModel.Objects.Layer>(layerStack) && item.GetLayer() != FHt.jHD.Last<Quaratia.DocumentModel.Objects.Layer>(layerStack))
				{
					FHt.jHD.y2eM<Quaratia.DocumentModel.Objects.Layer>(layerStack);
				}
				entries.Add(new KeyValuePair<object, string>(item.vngU(), new string(' ', layerStack.Count * 4) + item.DisplayName));
				Quaratia.DocumentModel.Objects.Layer layer = item as Quaratia.DocumentModel.Objects.Layer;
				if (layer != null)
				{
					FHt.jHD.N2ew<Quaratia.DocumentModel.Objects.Layer>(layerStack, layer);
				}
			}
			layerList.GcbY(entries);
			// After the entries are loaded, the current editor selection is mapped through cot and
			// passed to Vcbg.
			layerList.Vcbg(FHt.jHD.T2ep<object>(FHt.jHD.Select<FRF.sR1, object>(Editor.Selection, new kHp.VHP<FRF.sR1, object>(co.cob.cot))));
		}

		public bool TJH()
		{
			// True only when v4Y is set and X42.Cn2r() returns a non-null value.
			return v4Y != null && X42.Cn2r() != null;
		}
	}
}
