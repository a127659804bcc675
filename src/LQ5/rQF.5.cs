/*
 * Applies boolean or string values from editor commands to chosen diagram objects, and gathers
 * layer names for a naming dialog. Each setter resolves its targets first: the objects it was
 * given, or else HOYS of the ids, and when F2en returns false for that set, G2Em over uOY5() with
 * a cached filter. It then hands the targets, the value and a cached pair of accessor objects to
 * fOYy. Command handlers unbox the sender's Value and call these setters with null ids and
 * objects. The nested vg class holds one shared instance, fjq, whose methods back those accessors,
 * and static fields that keep each accessor once it is built.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using FRF;

namespace LQ5
{
	public abstract partial class rQF
	{
		/// <summary>
		/// Resolves targets in three steps: selectedObjects when non-null, otherwise
		/// HOYS(selectedIds), and if F2en returns false for that set, G2Em over uOY5() with vg.fmx
		/// replaces it. When both arguments are null, resolution therefore starts from HOYS(null).
		/// </summary>
		public static void bOcb(ICollection<string> selectedIds, bool value, IEnumerable<sR1> selectedObjects = null)
		{
			var selObjects = selectedObjects ?? HOYS(selectedIds);
			if (!FHt.jHD.F2en<sR1>(selObjects))
			{
				// The ??= builds this VHP only on the first call that reaches this branch; later
				// calls reuse the static instance, which is bound to the shared vg.fjq.
				vg.fmx ??= new kHp.VHP<sR1, bool>(vg.fjq.fre);
				selObjects = FHt.jHD.G2Em<sR1>(uOY5(), vg.fmx);
			}
			// fmy and fmz are built from fjq.frf and fjq.frg on first use, and fOYy receives them
			// together with the resolved targets and the value.
			vg.fmy ??= new kHp.VHP<sR1, bool>(vg.fjq.frf);
			vg.fmz ??= new PHd.dHq<sR1, bool>(vg.fjq.frg);
			fOYy<bool, sR1>(selObjects, value, vg.fmy, vg.fmz);
		}
		private static void SetImagePreserveCorners(object sender, object e)
		{
			// The sender is cast to Quaratia.Commands.Command and its Value unboxed to bool, so this handler is
			// only valid for a sender of that type carrying a boolean value; anything else throws
			// an invalid cast.
			bOcb(null, (bool)((Quaratia.Commands.Command)sender).Value, null);
		}
		/// <summary>
		/// Resolves targets the same way as bOcb, with vg.fna as the fallback filter. The applying
		/// step is split out into OOcC, so callers that already hold the objects can skip
		/// resolution.
		/// </summary>
		public static void wOc0(ICollection<string> selectedIds, bool value, IEnumerable<sR1> selectedObjects = null)
		{
			var selObjects = selectedObjects ?? HOYS(selectedIds);
			if (!FHt.jHD.F2en<sR1>(selObjects))
			{
				vg.fna ??= new kHp.VHP<sR1, bool>(vg.fjq.frh);
				selObjects = FHt.jHD.G2Em<sR1>(uOY5(), vg.fna);
			}
			OOcC(value, selObjects);
		}
		/// <summary>
		/// Applies the value without resolution or fallback: selectedObjects goes to fOYy as given,
		/// together with fnb and fnc, which are cached on the first call.
		/// </summary>
		public static void OOcC(bool value, IEnumerable<sR1> selectedObjects)
		{
			vg.fnb ??= new kHp.VHP<sR1, bool>(vg.fjq.fri);
			vg.fnc ??= new PHd.dHq<sR1, bool>(vg.fjq.frj);
			fOYy<bool, sR1>(selectedObjects, value, vg.fnb, vg.fnc);
		}
		/// <summary>
		/// Unboxes the command's Value as bool, with the same sender requirements as the handler
		/// above. Null ids and objects make wOc0 start from HOYS(null).
		/// </summary>
		private static void PanelOnWidthAndHeightDrag(object sender, object e)
		{
			wOc0(null, (bool)((Quaratia.Commands.Command)sender).Value, null);
		}
		/// <summary>
		/// Mirrors wOc0: fnd filters the uOY5() fallback, and FOcz does the applying.
		/// </summary>
		public static void oOct(ICollection<string> selectedIds, bool value, IEnumerable<sR1> selectedObjects = null)
		{
			var selObjects = selectedObjects ?? HOYS(selectedIds);
			if (!FHt.jHD.F2en<sR1>(selObjects))
			{
				vg.fnd ??= new kHp.VHP<sR1, bool>(vg.fjq.frk);
				selObjects = FHt.jHD.G2Em<sR1>(uOY5(), vg.fnd);
			}
			FOcz(value, selObjects);
		}
		public static void FOcz(bool value, IEnumerable<sR1> selectedObjects)
		{
			vg.fne ??= new kHp.VHP<sR1, bool>(vg.fjq.frl);
			vg.fng ??= new PHd.dHq<sR1, bool>(vg.fjq.frm);
			fOYy<bool, sR1>(selectedObjects, value, vg.fne, vg.fng);
		}
		/// <summary>
		/// Same cast and null arguments as the other handlers, routed to oOct.
		/// </summary>
		private static void PanelFitToContentAndSize(object sender, object e)
		{
			oOct(null, (bool)((Quaratia.Commands.Command)sender).Value, null);
		}
		/// <summary>
		/// Unlike the other handlers, this one takes its targets straight from
		/// S2Eh&lt;PlainTextObject&gt;(Selection), with no HOYS step and no uOY5() fallback. Its
		/// two cached accessors are typed to PlainTextObject rather than sR1.
		/// </summary>
		private static void TextSetPreserveFormat(object sender, object e)
		{
			bool value = (bool)((Quaratia.Commands.Command)sender).Value;
			vg.fnh ??= new kHp.VHP<PlainTextObject, bool>(vg.fjq.frn);
			vg.fni ??= new PHd.dHq<PlainTextObject, bool>(vg.fjq.fro);
			fOYy<bool, PlainTextObject>(FHt.jHD.S2Eh<PlainTextObject>(Selection), value, vg.fnh, vg.fni);
		}
		private static void SetPanelFlag(object sender, object e)
		{
			qOIG(null, (bool)((Quaratia.Commands.Command)sender).Value, null);
		}
		/// <summary>
		/// Same three-step resolution as bOcb, using fnj as the fallback filter and fnk and fnl as
		/// the accessors handed to fOYy.
		/// </summary>
		public static void qOIG(ICollection<string> selectedIds, bool value, IEnumerable<sR1> selectedObjects = null)
		{
			var selObjects = selectedObjects ?? HOYS(selectedIds);
			if (!FHt.jHD.F2en<sR1>(selObjects))
			{
				vg.fnj ??= new kHp.VHP<sR1, bool>(vg.fjq.frp);
				selObjects = FHt.jHD.G2Em<sR1>(uOY5(), vg.fnj);
			}
			vg.fnk ??= new kHp.VHP<sR1, bool>(vg.fjq.frq);
			vg.fnl ??= new PHd.dHq<sR1, bool>(vg.fjq.frr);
			fOYy<bool, sR1>(selObjects, value, vg.fnk, vg.fnl);
		}
		/// <summary>
		/// Collects layer names from the diagram returned by POIc(), first narrowed by
		/// t9w.e9W.Yg3M. invertIsolated picks between the fnm/fnn/fno set and the fnp/fnq/fnr set;
		/// each set has its own Yg3M filter, name getter and recursion guard. The result has the
		/// empty-string entry removed and is sorted, so callers such as SetLayerName get an ordered
		/// list.
		/// </summary>
		public static IEnumerable<string> KOIO(bool invertIsolated = false)
		{
			BGc.IGt<string> allLayers = new BGc.IGt<string>();

			if (invertIsolated)
			{
				vg.fnm ??= new kHp.VHP<IIsolates, bool>(vg.fjq.frs);
				vg.fnn ??= new kHp.VHP<sR1, string>(vg.fjq.frt);
				vg.fno ??= new kHp.VHP<IIsolates, bool>(vg.fjq.fru);
				// Only the DiagramObjects of what Yg3M returns are walked; addLayers handles any
				// nesting below them.
				addLayers(allLayers, t9w.e9W.Yg3M(POIc().Diagram, vg.fnm).DiagramObjects, vg.fnn, vg.fno);
			}
			else
			{
				vg.fnp ??= new kHp.VHP<IIsolates, bool>(vg.fjq.frv);
				vg.fnq ??= new kHp.VHP<sR1, string>(vg.fjq.frw);
				vg.fnr ??= new kHp.VHP<IIsolates, bool>(vg.fjq.frx);
				addLayers(allLayers, t9w.e9W.Yg3M(POIc().Diagram, vg.fnp).DiagramObjects, vg.fnq, vg.fnr);
			}

			// Removal comes before sorting, so an empty name produced by the getter does not
			// appear in the returned list.
			allLayers.Remove(string.Empty);
			allLayers.Sort();
			return allLayers;
		}
		/// <summary>
		/// Walks the objects through Flattened with the given flags and adds getLayerName's result
		/// for each one. It then recurses into every ReferenceDiagramObject whose BadMaster is
		/// false and for which isolated returns false. The same delegates are passed down, so
		/// nested references are treated alike at every depth. A reference with BadMaster set still
		/// contributes its own name, but none of its children's.
		/// </summary>
		private static void addLayers(BGc.IGt<string> allLayers, IEnumerable<sR1> objects, kHp.VHP<sR1, string> getLayerName, kHp.VHP<IIsolates, bool> isolated)
		{
			foreach (sR1 dObj in CRj.LogicExtensions.Flattened(objects, false, true, false, true, false, false, null))
			{
				allLayers.Add(getLayerName.Invoke(dObj));

				var refDiagramObj = dObj as ReferenceDiagramObject;
				if (refDiagramObj != null && !refDiagramObj.BadMaster && !isolated.Invoke(refDiagramObj))
				{
					addLayers(allLayers, refDiagramObj.DiagramObjects, getLayerName, isolated);
				}
			}
		}
		/// <summary>
		/// Reads the current name from Selection with mqOy and fns, and shows it in a dialog
		/// together with all names from KOIO(false). It writes back only when the dialog returns OK
		/// and the entered name differs, so cancelling or keeping the same name changes nothing.
		/// </summary>
		private static void SetLayerName(object sender, object e)
		{
			vg.fns ??= new kHp.VHP<sR1, string>(vg.fjq.fry);
			string oldLayerName = s1Z.d1B.mqOy<string, sR1>(Selection, vg.fns);
			Gvf.yvd dialog = new Gvf.yvd(KOIO(false), oldLayerName);
			if (dialog.J7Nn() != Quaratia.Platform.AxDialogResult.OK)
			{
				return;
			}
			if (dialog.i7x4() != oldLayerName)
			{
				// Null ids and objects make bOIq resolve the targets itself. i7x4() is read again
				// here rather than being stored from the comparison.
				bOIq(null, dialog.i7x4(), null);
			}
		}
		/// <summary>
		/// o is cast to string, so a non-string argument throws, while null passes through as a
		/// null name. Unlike the bool setters, the fallback here takes uOY5() unfiltered. The
		/// closure object carries groupName so that its fsj method can serve as the VHP handed to
		/// b2eI. Only when b2eI returns true is groupName applied to the whole target set through
		/// fOYy.
		/// </summary>
		public static void bOIq(ICollection<string> selectedIds, object o, IEnumerable<sR1> selectedObjects = null)
		{
			rQF.vn closure = new rQF.vn();
			closure.groupName = (string)o;
			var selObjects = selectedObjects ?? HOYS(selectedIds);
			if (!FHt.jHD.F2en<sR1>(selObjects))
			{
				selObjects = uOY5();
			}
			if (FHt.jHD.b2eI<sR1>(selObjects, new kHp.VHP<sR1, bool>(closure.fsj)))
			{
				vg.fnt ??= new kHp.VHP<sR1, string>(vg.fjq.frz);
				vg.fnu ??= new PHd.dHq<sR1, string>(vg.fjq.fsa);
				fOYy<string, sR1>(selObjects, closure.groupName, vg.fnt, vg.fnu);
			}
		}
		private static void DeleteSelectedConnectorPoints(object sender, object e)
		{
			fOIu().rOqZ(true);
		}
		/// <summary>
		/// Focus is given before GGpc runs, and each of the two calls fetches POIc() again.
		/// </summary>
		private static void EditConnectorPoints(object sender, object e)
		{
			POIc().Focus();
			POIc().GGpc();
		}
		/// <summary>
		/// Dispatches on runtime type. A TableCell goes to fOnB when IsMenuItem is true and to hOnf
		/// otherwise, and a TreeNodeObject goes to GOcG. Any other item, null included, yields
		/// null. TableCell is tested first.
		/// </summary>
		internal static Vrk8.mrka hOIY(object item)
		{
			var cell = item as TableCell;
			if (cell != null)
			{
				if (cell.IsMenuItem)
				{
					return fOnB(item);
				}
				return hOnf(item);
			}
			var treeNode = item as TreeNodeObject;
			if (treeNode != null)
			{
				return GOcG(treeNode);
			}
			return null;
		}
		/// <summary>
		/// Reports whether the static OEw is null. kEq returns the same field unchanged, so callers
		/// can test it before using it.
		/// </summary>
		internal static bool tE1()
		{
			return OEw == null;
		}
		internal static rQF kEq()
		{
			return OEw;
		}

		/// <summary>
		/// Holds an edit so that fjo can pass it to fOYJ later. edit is a public field set after
		/// construction, and fjo passes whatever it holds at call time, null included.
		/// </summary>
		private sealed class ve
		{
			public CL3.EditBase edit;
			private static rQF.ve ttMb;
			public ve()
			{
				Lraj.eraw.uYtZJ6();
			}
			internal void fjo()
			{
				fOYJ(edit);
			}
			/// <summary>
			/// Reports whether ttMb is null; ptMp returns the same field.
			/// </summary>
			internal static bool ctMs()
			{
				return ttMb == null;
			}
			internal static rQF.ve ptMp()
			{
				return ttMb;
			}
		}

		/// <summary>
		/// Carries a bool for fjp, which pairs it with each ImageBox passed in and returns the
		/// PreserveCornersEdit that QOYh builds for that box.
		/// </summary>
		private sealed class vf
		{
			public bool value;
			internal static rQF.vf atMB;
			public vf()
			{
				Lraj.eraw.uYtZJ6();
			}
			internal Quaratia.DocumentModel.Objects.PreserveCornersEdit fjp(Quaratia.DocumentModel.Objects.ImageBox imageBox)
			{
				return rQF.QOYh(imageBox, value);
			}
			internal static bool ltMc()
			{
				return atMB == null;
			}
			internal static rQF.vf AtMG()
			{
				return atMB;
			}
		}

		[Serializable]
		private sealed partial class vg
		{
			/// <summary>
			/// The single shared instance, created in the static constructor. The cached accessors
			/// in the fields below are built from its methods.
			/// </summary>
			public static readonly rQF.vg fjq;
			/// <summary>
			/// Each static field below starts null and is filled by ??= on the first call that
			/// needs it, then reused by every later call.
			/// </summary>
			public static kHp.VHP<Quaratia.DocumentModel.Objects.ImageBox, bool> fjr;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> fjs;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.DynamicPanel, bool> fju;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, Quaratia.Platform.PanelScrollbars> fjv;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.DynamicPanel, Quaratia.Platform.PanelScrollbars> fjw;
			public static kHp.VHP<sR1, bool> fjx;
			public static kHp.VHP<sR1, bool> fjy;
			public static PHd.dHq<sR1, bool> fjz;
			public static kHp.VHP<sR1, bool> fka;
			public static kHp.VHP<sR1, bool> fkb;
			public static PHd.dHq<sR1, bool> fkd;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.TextBox, int> fke;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.TextBox, int> fkf;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.PlainTextObject, string> fkg;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.PlainTextObject, string> fkh;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.TextBox, Quaratia.DocumentModel.Objects.InputType> fkj;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.TextBox, Quaratia.DocumentModel.Objects.InputType> fkk;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, Quaratia.DocumentModel.Interaction.IxTarget> fkl;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, XIe.CIr> fkm;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, bool> fkn;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.InlineFrame, bool> fko;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, Quaratia.DocumentModel.Objects.FrameScrollBars> fkp;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.InlineFrame, Quaratia.DocumentModel.Objects.FrameScrollBars> fkq;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, Quaratia.DocumentModel.Objects.FramePreview> fkr;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.InlineFrame, Quaratia.DocumentModel.Objects.FramePreview> fks;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.FramePreview, Yl3.ImageAsset>> fkt;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.InlineFrame, ValueTypes.ValuePair<Quaratia.DocumentModel.Objects.FramePreview, Yl3.ImageAsset>> fku;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.SelectionButton, bool> fkv;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.SelectionButton, bool> fkw;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.RadioButton, string> fkx;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.RadioButton, string> fky;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.RadioButton, string> fkz;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.Connector, bool> fla;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.Connector, bool> flb;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.Connector, bool> flc;
			public static kHp.VHP<urkG.hrkq, DrkD.irkI> fld;
			public static kHp.VHP<urkG.hrkq, DrkD.irkI> fle;
			public static kHp.VHP<urkG.hrkq, DrkD.irkI> flf;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.MenuObject, double> flg;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.MenuObject, IEnumerable<Quaratia.DocumentModel.Objects.MenuObject>> flh;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.MenuObject, double> fli;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.MenuObject, double> flj;
			public static kHp.VHP<urkG.hrkq, DrkD.irkI> flk;
			public static kHp.VHP<erkJ.MenuItem, IEnumerable<urkG.hrkq>> fll;
			public static kHp.VHP<urkG.hrkq, DrkD.irkI> flm;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.TreeNodeObject, int> fln;
			public static kHp.VHP<sR1, bool> flo;
			public static kHp.VHP<sR1, bool> flp;
			public static kHp.VHP<sR1, bool> flq;
			public static kHp.VHP<sR1, bool> flr;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.PlainTextObject, bool> fls;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> flt;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> flu;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> flv;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> flw;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> flx;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> fly;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> flz;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.DynamicPanel, bool> fma;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.ReferenceDiagramObject, bool> fmb;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.Layer, bool> fmc;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, bool> fme;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, bool> fmf;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.InlineFrame, bool> fmg;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.Screenshot, bool> fmh;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.Screenshot, bool> fmi;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.ImageBox, bool> fmj;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.ImageBox, bool> fmk;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.ImageBox, bool> fml;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.SelectionButton, bool> fmm;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.SelectionButton, bool> fmn;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.VectorShape, bool> fmo;
			public static System.Predicate<Quaratia.DocumentModel.Objects.VectorShape> fmp;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.VectorShape, bool> fmq;
			public static kHp.VHP<sR1, string> fmr;
			public static kHp.VHP<sR1, string> fms;
			public static PHd.dHq<sR1, string> fmt;
			public static kHp.VHP<sR1, J9E.k9T> fmu;
			public static kHp.VHP<sR1, J9E.k9T> fmv;
			public static PHd.dHq<sR1, J9E.k9T> fmw;
			public static kHp.VHP<sR1, bool> fmx;
			public static kHp.VHP<sR1, bool> fmy;
			public static PHd.dHq<sR1, bool> fmz;
			public static kHp.VHP<sR1, bool> fna;
			public static kHp.VHP<sR1, bool> fnb;
			public static PHd.dHq<sR1, bool> fnc;
			public static kHp.VHP<sR1, bool> fnd;
			public static kHp.VHP<sR1, bool> fne;
			public static PHd.dHq<sR1, bool> fng;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.PlainTextObject, bool> fnh;
			public static PHd.dHq<Quaratia.DocumentModel.Objects.PlainTextObject, bool> fni;
			public static kHp.VHP<sR1, bool> fnj;
			public static kHp.VHP<sR1, bool> fnk;
			public static PHd.dHq<sR1, bool> fnl;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.IIsolates, bool> fnm;
			public static kHp.VHP<sR1, string> fnn;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.IIsolates, bool> fno;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.IIsolates, bool> fnp;
			public static kHp.VHP<sR1, string> fnq;
			public static kHp.VHP<Quaratia.DocumentModel.Objects.IIsolates, bool> fnr;
			public static kHp.VHP<sR1, string> fns;
			public static kHp.VHP<sR1, string> fnt;
			public static PHd.dHq<sR1, string> fnu;
			internal static rQF.vg PtM4;
			/// <summary>
			/// Runs once before vg is first used, so fjq exists before any method reads vg.fjq.
			/// </summary>
			static vg()
			{
				Lraj.eraw.uYtZJ6();
				fjq = new rQF.vg();
			}
			public vg()
			{
				Lraj.eraw.uYtZJ6();
			}
			/// <summary>
			/// True for image boxes whose base image is not vector.
			/// </summary>
			internal bool fnv(Quaratia.DocumentModel.Objects.ImageBox imageBox)
			{
				return !imageBox.IsBaseImageVector;
			}
			/// <summary>
			/// fny and fnz read and write IsPercentWidth on the panel; foa and fob below do the
			/// same for Scrollbars.
			/// </summary>
			internal bool fny(Quaratia.DocumentModel.Objects.DynamicPanel obj)
			{
				return obj.IsPercentWidth;
			}
			internal void fnz(Quaratia.DocumentModel.Objects.DynamicPanel obj, bool val)
			{
				obj.IsPercentWidth = val;
			}
			internal Quaratia.Platform.PanelScrollbars foa(Quaratia.DocumentModel.Objects.DynamicPanel obj)
			{
				return obj.Scrollbars;
			}
			internal void fob(Quaratia.DocumentModel.Objects.DynamicPanel obj, Quaratia.Platform.PanelScrollbars value)
			{
				obj.Scrollbars = value;
			}
			/// <summary>
			/// A pure type test on the runtime object; it reads no property.
			/// </summary>
			internal bool foc(sR1 obj)
			{
				return (object)obj is Quaratia.DocumentModel.Objects.IIsolates;
			}
			/// <summary>
			/// Casts without checking, so an sR1 that does not implement IIsolates throws
			/// InvalidCastException; foc performs that type test.
			/// </summary>
			internal bool fod(sR1 obj)
			{
				return ((Quaratia.DocumentModel.Objects.IIsolates)(object)obj).IsolateRadioGroups;
			}
		}
	}
}
