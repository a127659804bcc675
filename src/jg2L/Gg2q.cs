/*
 * Base class for a grid that edits the style of diagram objects, one interaction state at a time.
 * The constructor records the target objects, which set the style mode, and the context objects;
 * the current objects set through Og2m are the ones styled and previewed. Ag28 caches one style
 * per state. cg2Z picks or builds the style for the chosen state and assigns it to Style, which
 * moves event handlers onto the new style. Kg2R shows previews of the current objects that are
 * also context objects, but only while the grid is active and eg2P is set.
 */
namespace jg2L
{
	public abstract partial class Gg2q : WUWq.GridDefinition
	{
		protected readonly Lc1K.Mc1u ag2l;

		/// <summary>
		/// Style reads and writes through this editor, so Dg23 must run before Style is used.
		/// </summary>
		public mNcm.nNcd qg2Y() => styleEditor;
		protected void Dg23(mNcm.nNcd editor)
		{
			styleEditor = editor;
		}

		private mNcm.nNcd styleEditor;

		public UO8i.zO8b Style
		{
			get => (UO8i.zO8b)qg2Y().Style;
			// Handlers are taken off the old style before the editor's style is replaced and then
			// attached to the new one, so only the style in the editor raises oLl9 and
			// OnStylePreview. The getter casts, so the editor's style must be a zO8b or null.
			protected set
			{
				if (Style != null)
				{
					Style.eO4J(oLl9);
					Style.sO4z(OnStylePreview);
				}
				qg2Y().Style = value;
				if (Style != null)
				{
					Style.JO48(oLl9);
					Style.bO4p(OnStylePreview);
				}
				hLls();
			}
		}
		protected readonly vAUD.LAU7 hg2k;

		private System.Collections.Generic.IEnumerable<eI6b.FI6j> targetObjects;

		private System.Collections.Generic.IEnumerable<eI6b.FI6j> currentObjects;

		private readonly System.Collections.Generic.IEnumerable<eI6b.FI6j> contextObjects;

		protected readonly frju.TrjS Kg2R;

		public bool pg2f()
			=> active;
		/// <summary>
		/// Setting the same value again does nothing. Turning the grid on runs gg2s and, if eg2P is
		/// set, previews the intersection. Turning it off clears the preview and returns objects to
		/// the Normal state through og29.
		/// </summary>
		public void kg2v(bool value)
		{
			if (active == value)
				return;
			active = value;
			if (active)
			{
				gg2s();
				if (eg2P)
				{
					zg2F(eVaz.mVap.lVD1<eI6b.FI6j>(eIpl.DiagramObjectExtensions.IntersectObjects(Xg2d(), ng2o())));
				}
			}
			else
			{
				Kg2R.Xrjl();
				og29();
			}
		}
		private bool active = true;

		/// <summary>
		/// Only lists of fewer than 25 objects are previewed. For example, 24 objects are passed to
		/// erjK, but with 25 the call does nothing and the previous preview stays.
		/// </summary>
		protected void zg2F(System.Collections.Generic.List<eI6b.FI6j> objects)
		{
			if (objects.Count < 25)
				Kg2R.erjK(objects);
		}

		/// <summary>
		/// Holds the last value given to Tg2T, so kg2v can restore the preview when the grid is
		/// turned back on.
		/// </summary>
		protected bool eg2P;

		public abstract void hLls();

		protected abstract void oLl9(object sender, QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> e);

		protected abstract void HLlF(object sender, System.EventArgs e);

		/// <summary>
		/// Puts every current object back into the Normal state and clears qy6Q on plain-text
		/// objects. It then clears the evaluation cache of the first object's repeater, unless that
		/// repeater is the context's zcj0 repeater.
		/// </summary>
		protected void og29()
		{
			foreach (var item in Xg2d())
				item.hIP2(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null, null);

			foreach (var item in eVaz.mVap.qVk1<Quaratia.DocumentModel.Objects.PlainTextObject>(Xg2d()))
				item.qy6Q = false;

			if (!eVaz.mVap.yV7Q<eI6b.FI6j>(Xg2d()))
				return;

			var repeaterItem = eVaz.mVap.First<eI6b.FI6j>(Xg2d()).OI4z() as uyMC.ayMD;
			if (repeaterItem != null && repeaterItem.Repeater != ag2l.zcj0())
				repeaterItem.Repeater.ClearEvalCacheAllKeys();
		}

		private void OnStylePreview(object sender, V15o.N15m<tA1v.lA1f> e)
		{
			Kg2R.Preview(e.Value.Name, e.Value.QFgN(), hg2k, true);
		}

		/// <summary>
		/// A preview is shown only when the grid is active and the value is true; otherwise it is
		/// cleared. The flag is stored after this choice.
		/// </summary>
		public void Tg2T(object sender, V15o.N15m<bool> e)
		{
			if (pg2f() && e.Value)
			{
				zg2F(eVaz.mVap.lVD1<eI6b.FI6j>(eIpl.DiagramObjectExtensions.IntersectObjects(Xg2d(), ng2o())));
			}
			else
			{
				Kg2R.Xrjl();
			}
			eg2P = e.Value;
		}

		protected System.Collections.Generic.IEnumerable<eI6b.FI6j> ng2o()
		{
			return contextObjects;
		}

		/// <summary>
		/// Mg2j sets this from the first target. Shape is the default value, so it stays in place
		/// when no branch matches.
		/// </summary>
		protected enum StyleMode
		{
			Shape,
			Link,
			Table,
			Menu,
			Image,
			Tree,
			Text
		}
		private Gg2q.StyleMode styleMode;

		protected Gg2q.StyleMode mg2e()
		{
			return styleMode;
		}
		private void SetStyleMode(Gg2q.StyleMode mode)
		{
			styleMode = mode;
		}

		/// <summary>
		/// Maps each of the seven non-Normal states to its name in both directions. Normal has no
		/// entry.
		/// </summary>
		public static readonly global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, string> Mg24;

		/// <summary>
		/// cg2Z and xg2i index this cache directly. The dictionary indexer throws when the key is
		/// missing, so the edited state needs an entry before cg2Z reads it.
		/// </summary>
		protected readonly System.Collections.Generic.Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, UO8i.zO8b> Ag28 = new System.Collections.Generic.Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, UO8i.zO8b>();

		static Gg2q()
		{
			dLvA.DLvO.MTTr();
			global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, string> states = new global::TwoWayCollections.TwoWayDictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, string>();
			states.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver, global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver));
			states.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown, global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown));
			states.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected, global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected));
			states.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled, global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled));
			states.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Hint, global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Hint));
			states.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Focused, global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Focused));
			states.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Error, global::Quaratia.AxDM.StyleInternal.IxStyleStateExt.GetName(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Error));
			Mg24 = states;
		}

		private Quaratia.Platform.ObjectPersistanceContext.IxStyleState editedState;

		protected Quaratia.Platform.ObjectPersistanceContext.IxStyleState yg2X()
		{
			return editedState;
		}
		/// <summary>
		/// If bO5r is true for the cached style and the state overrides Normal on the current
		/// objects, a blank style with Overrides set to false is shown. If bO5r is true otherwise,
		/// xg2i rebuilds the style. In any other case the cached style is reused. In every branch
		/// the preview is then cleared and gg2s runs.
		/// </summary>
		protected void cg2Z(Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
		{
			editedState = state;
			if (VOPp.oOP2.bO5r(Ag28[editedState]))
			{
				if (eIpl.DiagramObjectExtensions.StyleStateOverridesNormal(Xg2d(), editedState))
				{
					UO8i.zO8b blankStyle = new UO8i.zO8b((cOam.GOad)null, lLQ0.ELQe.ULf1(117722), true);
					blankStyle.Overrides = false;
					Style = blankStyle;
					qg2Y().QNcx(true);
				}
				else
				{
					xg2i();
				}
			}
			else
			{
				qg2Y().QNcx(false);
				Style = Ag28[editedState];
			}
			Kg2R.Xrjl();
			gg2s();
		}

		/// <summary>
		/// Starts from the normal or instance style for the state, then calls SAOU with a style
		/// made from the same objects.
		/// </summary>
		public static UO8i.zO8b yg2B(System.Collections.Generic.IEnumerable<eI6b.FI6j> objects, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state)
		{
			UO8i.zO8b style = eIpl.DiagramObjectExtensions.GetNormalOrInstanceStyle(objects, lLQ0.ELQe.ULf1(132168), state);
			vAUD.LAU7.SAOU(style, eIpl.DiagramObjectExtensions.MakeStyle(objects, lLQ0.ELQe.ULf1(132212), null));
			return style;
		}

		/// <summary>
		/// When objects is null, the context's selection is used. The targets are copied into a
		/// list through lVD1. The current objects are not set here, so Og2m must run before Xg2d is
		/// used.
		/// </summary>
		protected Gg2q(Lc1K.Mc1u context, System.Collections.Generic.IEnumerable<eI6b.FI6j> objects)
		{
			dLvA.DLvO.MTTr();
			ag2l = context;
			System.Collections.Generic.IEnumerable<eI6b.FI6j> targets = objects;
			if (objects == null)
			{
				targets = context.Selection;
			}
			Tg2w(eVaz.mVap.lVD1<eI6b.FI6j>(targets));
			contextObjects = ag2l.ocHU();
			Kg2R = new frju.TrjS(true, ag2l.Client);
			hg2k = ag2l.Diagram.rFrX().StyleSheet;
		}

		protected System.Collections.Generic.IEnumerable<eI6b.FI6j> zg2E()
		{
			return targetObjects;
		}

		protected void Tg2w(System.Collections.Generic.IEnumerable<eI6b.FI6j> objects)
		{
			targetObjects = objects;
		}

		public System.Collections.Generic.IEnumerable<eI6b.FI6j> Xg2d()
		{
			return currentObjects;
		}

		protected void Og2m(System.Collections.Generic.IEnumerable<eI6b.FI6j> objects)
		{
			currentObjects = objects;
		}

		/// <summary>
		/// Only the first target decides the mode. A table cell whose iI83 is a menu counts as
		/// Menu. A menu object replaces the targets with its item cells.
		/// </summary>
		protected void Mg2j()
		{
			eI6b.FI6j target = eVaz.mVap.First<eI6b.FI6j>(zg2E());

			if (target is Quaratia.DocumentModel.Objects.VectorShape || target is Quaratia.DocumentModel.Objects.SelectionButton)
			{
				SetStyleMode(Gg2q.StyleMode.Shape);
			}
			else if (target is Quaratia.DocumentModel.Objects.InlineLink)
			{
				SetStyleMode(Gg2q.StyleMode.Link);
			}
			else if (target is Quaratia.DocumentModel.Objects.TableCell)
			{
				SetStyleMode(target.iI83() is Quaratia.DocumentModel.Objects.MenuObject ? Gg2q.StyleMode.Menu : Gg2q.StyleMode.Table);
			}
			else if (target is Quaratia.DocumentModel.Objects.MenuObject)
			{
				SetStyleMode(Gg2q.StyleMode.Menu);
				Tg2w(eVaz.mVap.mVkR<eI6b.FI6j, Quaratia.DocumentModel.Objects.TableCell>(zg2E(), menu => ((Quaratia.DocumentModel.Objects.MenuObject)menu).Items, false));
			}
			else if (target is Quaratia.DocumentModel.Objects.ImageBox)
			{
				SetStyleMode(Gg2q.StyleMode.Image);
			}
			else if (target is Quaratia.DocumentModel.Objects.TreeNodeObject)
			{
				SetStyleMode(Gg2q.StyleMode.Tree);
			}
			else if (target is Quaratia.DocumentModel.Objects.TextBox || target is Quaratia.DocumentModel.Objects.TextArea
				|| target is Quaratia.DocumentModel.Objects.ComboBox || target is Quaratia.DocumentModel.Objects.ListBox)
			{
				SetStyleMode(Gg2q.StyleMode.Text);
			}
		}

		/// <summary>
		/// Binds the editor to the style sheet, calls QNcx(true) and subscribes HLlF.
		/// </summary>
		protected void qg2b(mNcm.nNcd editor)
		{
			editor.cNg6<UO8i.zO8b>(hg2k);
			editor.QNcx(true);
			editor.bNcq(HLlF);
		}

		/// <summary>
		/// Builds a fresh style for the edited state from the current objects, caches it and
		/// assigns it, which also re-subscribes the handlers.
		/// </summary>
		protected void xg2i()
		{
			qg2Y().QNcx(false);
			UO8i.zO8b style = yg2B(Xg2d(), editedState);
			Ag28[editedState] = style;
			Style = Ag28[editedState];
			gg2s();
		}

		/// <summary>
		/// rFhb reports whether this is unset and OFhi returns it; nothing in this class assigns
		/// it.
		/// </summary>
		internal static Gg2q DFhj;

		internal static bool rFhb()
		{
			return DFhj == null;
		}

		internal static Gg2q OFhi()
		{
			return DFhj;
		}
	}
}
