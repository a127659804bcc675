/*
 * Handles dragging data onto the RMZ document area. iMY3 runs when a drag enters: it sorts the
 * dragged data and records the kind in the lyhw, JytL or kytz flag. iMYP runs on drop and acts on
 * whichever flag is set, or otherwise passes the drop to the modes and then to page or T83
 * handling. BMYG runs when the drag leaves and clears the same flags. tMYK rebuilds the snap
 * guides used while dragging. RyhJ, Yyhu and the ruler guide in Dyhs also carry state from enter
 * to drop.
 */
using Quaratia.Platform;
using c8N;
using cSr;
using UxuM = global::Quaratia.SizeD;
using global::MelsaVan.Models.Grid;
using gxqi;
using I2Z;
using IVT;
using Ix7j;
using Jr9;
using Lg5;
using LJz;
using AppRuntime;
using ox7b;
using SnapEvaluation = global::Quaratia.Events.SnapEvaluation;
using pJE;
using uUy = global::MelsaVan.StringExtensions;
using pvQ;
using RFO;
using System;
using System.Collections.Generic;
using TYi;
using vxqL = global::Geometry.Vector2D;
using Wgh;
using WwO;
using wxDc;
using yFn;
using YgM;
using YJv;
using yYd;

namespace PM6
{
	public partial class RMZ : GridTrackSizeList
	{
		/// <summary>
		/// Does nothing when Lyhv already equals active. Otherwise it stores the new value and runs
		/// feo or feq on the selected items that pass fen or fep. Turning it on also creates RyhJ
		/// if it is still null. With a null target it stops there; otherwise it may call bMNz with
		/// the selection's sizing bounds, then calls kMST.
		/// </summary>
		private void dMYg(bool active, jx7C target)
		{
			if (Lyhv == active)
			{
				return;
			}
			Lyhv = active;
			if (Lyhv)
			{
				if (RyhJ == null)
				{
					RyhJ = AppHost.Services.DClp(jytm.J0wB(false, Oyhf, null));
				}
				zgc.IT4E<oJ2>(zgc.aTu2<oJ2>(Selection, new igb<oJ2, bool>(si.faa.fen)), new Action<oJ2>(si.faa.feo));
			}
			else
			{
				zgc.IT4E<oJ2>(zgc.aTu2<oJ2>(Selection, new igb<oJ2, bool>(si.faa.fep)), new Action<oJ2>(si.faa.feq));
			}
			if (target == null)
			{
				return;
			}
			cYx diagram = (object)DiagramObjectExtensions.Diagram(Selection) as cYx;
			if (diagram != null && !diagram.A0wA())
			{
				bMNz(DiagramObjectExtensions.SizingBounds(Selection));
			}
			kMST(Oyhf, target);
		}

		private void iMYP(object sender, DragDropEventArgs e)
		{
			if (!IsEditable())
			{
				return;
			}
			// The snap evaluation is cleared before any drop path runs, so no guides stay on
			// screen after the drop.
			uMjq(null);
			HMLN(false);
			// Only one of these flag branches runs on a given drop, because iMY3 sets at most one
			// of the flags; each branch clears its own flag.
			if (lyhw)
			{
				lyhw = false;
				string info = e.Data.BvRB(FxDB.bJku(68528)) as string;
				if (info != null)
				{
					Client.DCA6().OpenDocument.Info.Value = info;
				}
				return;
			}
			if (JytL)
			{
				JytL = false;
				object data = e.Data.cvRW(typeof(IImage));
				IImage element = data as IImage;
				string file = data as string;
				List<string> files = data as List<string>;
				if (element != null)
				{
					// The drop location is divided by BMAA() before the image or files are placed.
					SywF.Vyng(element, e.Location / BMAA(), 1d);
					e.DropEffect = AxDragDropEffects.Copy;
				}
				// A single file path becomes a one-item list, so one aynk call handles both cases.
				if (file != null)
				{
					files = new List<string>
					{
						file
					};
				}
				if (files != null)
				{
					SywF.aynk(files, e.Location / BMAA(), false);
					e.DropEffect = AxDragDropEffects.Copy;
				}
				Uyha = false;
				return;
			}
			if (kytz)
			{
				kytz = false;
				// A non-empty Yyhu path takes priority over the RyhJ image; both are cleared
				// afterwards, so the next drag starts clean.
				if (uUy.IsNotEmpty(Yyhu))
				{
					SywF.aynk(new List<string>
					{
						Yyhu
					}, e.Location / BMAA(), false);
				}
				else if (RyhJ != null)
				{
					SywF.Vyng(RyhJ, e.Location / BMAA(), 1d);
				}
				e.DropEffect = AxDragDropEffects.Copy;
				Yyhu = null;
				RyhJ = null;
				EMYu(null, null);
				Uyha = false;
				FM6V();
				return;
			}
			foreach (cSr.DiagramMode handler in zgc.ITqD<cSr.DiagramMode>(oyw2))
			{
				handler.DragDrop(e);
			}
			tJh page = e.Data.cvRW(typeof(tJh)) as tJh;
			// Pages go to wMY8 whenever GetOptionB holds. Otherwise only a T83 selection is accepted.
			if (GetOptionB() || page != null)
			{
				wMY8(page, e);
			}
			else
			{
				T83 selection = (T83)e.Data.cvRW(typeof(T83));
				if (selection != null)
				{
					oMYH(selection);
				}
			}
			Uyha = false;
			FM6V();
		}

		/// <summary>
		/// Returns true when there is no page, or when the page's uCEn matches
		/// Client.PCAU().Q09P(). The second argument is not read.
		/// </summary>
		private bool fMYk(tJh a, T83 b)
		{
			return a == null || a.uCEn() == Client.PCAU().Q09P();
		}

		public RulerGuide zMjD()
		{
			return Dyhs;
		}

		public void kMj7(RulerGuide a)
		{
			Dyhs = a;
		}

		public bool lMj8()
		{
			return FMzQ();
		}

		private void iMY3(object sender, DragDropEventArgs e)
		{
			// The flags are reset before the IsEditable check, so a flag left over from an earlier
			// drag cannot reach iMYP.
			iyhm = true;
			Uyha = true;
			JytL = false;
			kytz = false;
			lyhw = false;
			kMj7(null);
			if (!IsEditable())
			{
				return;
			}
			tJh page = (tJh)e.Data.cvRW(typeof(tJh));
			T83 selection = (T83)e.Data.cvRW(typeof(T83));
			RulerGuide item = (RulerGuide)e.Data.cvRW(typeof(RulerGuide));
			// Format checks run only when the data holds no page, T83 selection or ruler guide and
			// GetOptionB is false; the first key that matches wins.
			if (!GetOptionB() && page == null && selection == null && item == null)
			{
				if (e.Data.vvRu(FxDB.bJku(68528)))
				{
					lyhw = true;
					e.ShowIndicator = true;
				}
				else if (e.Data.vvRu(FxDB.bJku(80130)))
				{
					RyhJ = (IImage)e.Data.BvRB(FxDB.bJku(80130));
					Yyhu = (string)e.Data.BvRB(FxDB.bJku(80194));
					// Syhq and Lyh4 both start as a rectangle at the origin with the image's size.
					Syhq = new Qxqy(vxqL.Zero, RyhJ.Size);
					Lyh4 = Syhq;
					SetSelected(!GetOptionB());
					XMNA();
					tMYK(true);
					kytz = true;
					e.ShowIndicator = true;
				}
				else if (e.Data.vvRu(FxDB.bJku(66654)) || (e.Data.vvRu(FxDB.bJku(189814)) && HVG.yTxF(((string[])e.Data.BvRB(FxDB.bJku(189814)))[0])))
				{
					JytL = true;
				}
			}
			if (selection != null && !selection.etSd() && !selection.EtSF())
			{
				selection.JC6U();
			}
			// When fMYk fails, the method returns before MMY1 and before the modes receive
			// DragEnter.
			if (!fMYk(page, selection))
			{
				return;
			}
			if (GetOptionB() || page != null || selection != null)
			{
				MMY1(e);
			}
			fyhW = false;
			kMj7(item);
			foreach (cSr.DiagramMode handler in oyw2)
			{
				handler.DragEnter(e);
			}
			e.ShowIndicator = true;
		}

		private void MMY1(DragDropEventArgs a)
		{
			// The drop effect is Copy when LMLz() holds and Move otherwise.
			a.DropEffect = LMLz() ? AxDragDropEffects.Copy : AxDragDropEffects.Move;
			b24 data = a.Data;
			FMYQ(data);
			HMYE(data);
			SetSelected(!GetOptionB());
			XMNA();
			tMYK(true);
		}

		internal void tMYK(bool a = true)
		{
			uMjq(new SnapEvaluation());
			// Guides are added inside the TargetBake scope; the early return below still disposes
			// that scope.
			using (iMju().TargetBake())
			{
				tz state = new tz();
				iMju().AddVerticalSnaps(EMNW());
				// With snapping off, only the AddVerticalSnaps bounds remain as guides.
				if (!SnapToObjects)
				{
					return;
				}
				brh<oJ2> selected = zgc.jTqX<oJ2>(GetSelectedObjects(true));
				state.activePanel = GetOpenDynamicPanel();
				state.currentLayer = GetActiveLayer();
				// state.fhm filters the objects, using the open panel and active layer captured
				// just above.
				foreach (oJ2 current in zgc.bTuF<oJ2>(DiagramObjects, new igb<oJ2, bool>(state.fhm)))
				{
					SnapEvaluation guides = iMju();
					Qxqy bounds = current.BoundingRect + current.OffsetToEditorDiagram(null);
					// Selected objects are marked only when a is true and IsSelected is false.
					guides.Add(bounds, a && !IsSelected() && selected.Contains(current));
				}
				if (state.activePanel != null && state.activePanel.FitToContent)
				{
					// A fit-to-content panel adds a zero-size rectangle at its W0Tq() point.
					iMju().Add(new Qxqy(state.activePanel.W0Tq(), UxuM.Zero), false);
				}
				if (FMzQ() && !zMzx().FitToContent)
				{
					iMju().Add(mMz1().qgFG(), false);
				}
			}
		}

		private void FMYQ(b24 a)
		{
			if (GetOptionB())
			{
				return;
			}
			if (a.cvRW(typeof(tJh)) != null)
			{
				return;
			}
			ua state = new ua();
			state.page = (SFf)a.cvRW(typeof(SFf));
			// Nothing happens when the page belongs to the diagram already open. Otherwise the
			// page's adaptive views are set up and switched to match the current one, or to null
			// when the current view is the default.
			if (state.page.uCEn() == Diagram.uCEn())
			{
				return;
			}
			state.page.uCEn().PmTX(SF0.AdaptiveViewSet(state.page));
			Jm8.Pma view = Gw0.IsDefault(Diagram.uCEn().CurrentAdaptiveView) ? null : state.page.uCEn().Am0y(Diagram.uCEn().CurrentAdaptiveView);
			if (view != state.page.uCEn().CurrentAdaptiveView)
			{
				state.page.uCEn().vm0T(view, new Ogg(state.fhn), false);
			}
		}

		private void BMYG(object sender, EventArgs e)
		{
			uMjq(null);
			SetSelected(false);
			Uyha = false;
			JytL = false;
			kytz = false;
			lyhw = false;
			kMj7(null);
			foreach (cSr.DiagramMode handler in oyw2)
			{
				handler.DragLeave();
				handler.MouseLeave();
			}
			// Modes get DragLeave and then MouseLeave before sM6S and TM6F run; G0ws is called
			// only under GetOptionB.
			sM6S();
			TM6F();
			if (GetOptionB())
			{
				Diagram.G0ws(ayhO, IsOwnerEnabled(), Oyhf);
			}
			fyhW = true;
		}

		/// <summary>
		/// Syhq moved by myhM; AMjF and OMj2 below move Lyh4 by myhM and by qyhh.
		/// </summary>
		public Qxqy nMj9()
		{
			return Syhq + myhM;
		}

		public Qxqy AMjF()
		{
			return Lyh4 + myhM;
		}

		public Qxqy OMj2()
		{
			return Lyh4 + qyhh;
		}
	}
}
