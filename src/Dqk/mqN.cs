/*
 * Hosts a titled header above a style inspector and writes edits made in the inspector onto the
 * current page's panel state. It also reloads the inspector when the page's CSS mappings change
 * and resets its base styles when the client's document changes. The updating flag is set through
 * the Guard blocks and checked by the edit and CSS handlers, so loading styles into the inspector
 * and writing them to the page do not trigger each other. A page must be set before any edit
 * arrives, because edits go through PageState.
 */
using System;
using System.Collections.Generic;

namespace Dqk
{
	public class mqN : VnM.jni
	{
		public readonly S4S.ImageStyleInspector StyleEditor;
		private readonly V0H.TextLabel titleLabel;
		/// <summary>
		/// Created lazily by ApplyChange from the current panel state. It is kept across value
		/// changes until a property change hands it to Client.Editor.mMUh and clears it.
		/// </summary>
		private Rhz.Ghm shortcuts;
		/// <summary>
		/// Shared re-entrancy flag, written only through the three SetUpdatingFor setters; while it
		/// is true, ApplyChange and OnCssMappingsChanged do nothing.
		/// </summary>
		private bool updating;
		private yYd.cYx page;
		private hdw.Xdn client;
		public mqN(hdw.Xdn owner)
			: base(true, 0d, true, (IEnumerable<GnV.JnP>)null)
		{
			// Assigning through the Client property rather than the field attaches
			// OnDocumentChanged and OnPageProcessed to the owner.
			Client = owner;
			titleLabel = new V0H.TextLabel(Strings.NotesLabel, norratra.HtN.Current.OvNJ(), Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
			titleLabel.Margin = new global::Quaratia.RectD(15, 0, 0, 0);
			var header = new Tto.JnPProvider(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Center, new global::Quaratia.RectD());
			// The header height taken from the current theme also becomes the panel's minimum
			// height, so the panel never shrinks below its header.
			double height = norratra.HtN.Current.EvNp();
			MinimumHeight = height;
			header.Height = height;
			header.Content = titleLabel;
			header.KeyPress += OnPaintHeader;
			StyleEditor = new S4S.ImageStyleInspector(true, null) { Style = new mxxg.PxxU((gzw.qzn)null, Strings.StyleEditor_NotesCategory, true) };
			// Property changes and individual value changes go to separate handlers, and both end
			// in ApplyChange.
			Style.smBx(OnStylePropertyChanged);
			Style.BmBg(OnStyleValueChanged);
			AddControls(new GnV.JnP[] { header, StyleEditor });
		}

		private void CreateShortcuts()
        {
			shortcuts = new Rhz.Ghm(PageState);
        }
		private void ReleaseShortcuts()
        {
			Client.Editor.mMUh(shortcuts, false);
			shortcuts = null;
		}
		/// <summary>
		/// Returns at once while updating and creates the shortcut set if needed. It then runs the
		/// action inside a Guard over the updating flag and calls D0ht with an empty array on the
		/// dynamic panel. With releaseShortcuts false the set survives for the next edit, so a run
		/// of value changes shares one set.
		/// </summary>
		private void ApplyChange(Lg5.Ogg action, bool releaseShortcuts = true)
        {
			if (updating)
				return;
			if (shortcuts == null)
				CreateShortcuts();
			using (Disposables.DisposableAction.Guard(SetUpdatingForEdit, updating))
				action();
			PageState.DynamicPanel.D0ht(Array.Empty<gxqi.Qxqy>());
			if (releaseShortcuts)
				ReleaseShortcuts();
		}

		private void OnStyleValueChanged(object sender, S2p.ValueEventArgs<dxd7.PropertyValue> e)
		{
			// Passes false so that consecutive value edits keep the same shortcut set.
			ApplyChange(() => PageState.f0aU().SetProp(e.Value.Name, e.Value.LCyV()), false);
		}

		private void OnStylePropertyChanged(object sender, uv8.Tvu<Quaratia.Constants.PName> e)
		{
			if (!updating)
				ApplyChange(() =>
				 {
					 // Only the first reported property name is applied; any others in the event
					 // are ignored.
					 Quaratia.Constants.PName name = Wgh.zgc.First(e.TvPH());
					 // An outer-shadow change also calls u0hF(true, true) on the dynamic panel
					 // before the value is written.
					 if (name == Quaratia.Constants.PName.OUTER_SHADOW)
						 PageState.DynamicPanel.u0hF(true, true);
					 PageState.f0aU().SetProp(name, Style[name].LCyV());
				 }, true);
		}

		private void OnPaintHeader(object sender, rvy.pvb e)
		{
			var r = ((GnV.JnP)sender).Bounds;
			var s = norratra.HtN.avcn().PrimaryBorderColor;
			e.uvkq().oCyy(s.lm7n(1d), r.wChI(), r.dCh9());
		}
		private mxxg.PxxU Style { get { return (mxxg.PxxU)StyleEditor.Style; } }

		/// <summary>
		/// Reads through the page field, so it throws a NullReferenceException while no page is
		/// set.
		/// </summary>
		private global::Quaratia.Diagram.Interface.PanelState PageState
		{
			get { return page.State; }
		}

		public yYd.cYx Page
		{
			set
			{
				// Held for the whole swap so that the style loading below is not echoed back to
				// the page through ApplyChange.
				using (Disposables.DisposableAction.Guard(SetUpdatingForPage, updating))
				{
					if (page != null)
						page.State.J0ig(OnCssMappingsChanged);
					page = value;
					SetActive(page != null && Client.NCQo());
					titleLabel.Text = page == null ? "" : page.Name;
					if (page != null)
					{
						page.State.Q0ii(OnCssMappingsChanged);
						Style.TmWA<Rxx1.cxx5>(page.y0wn(), true);
					}
				}
			}
		}

		private hdw.Xdn Client
		{
			get
			{
				return client;
			}
			set
			{
				// Detaching from the previous client before attaching to the new one keeps a
				// single subscription per client.
				if (client != null)
				{
					client.PCAU().V092(OnDocumentChanged);
					client.vCA9(OnPageProcessed);
				}
				client = value;
				if (client != null)
				{
					client.PCAU().X09V(OnDocumentChanged);
					client.dCAI(OnPageProcessed);
				}
			}
		}

		private void OnPageProcessed(object sender, L2v.n22 e)
		{
			Blur();
		}

		private void OnDocumentChanged(object sender, S2p.ValueEventArgs<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
		{
			// Any document change resets the inspector's base styles to the page style sheet from
			// client.rCA5().
			StyleEditor.SetBaseStyles<Rxx1.cxx5>(client.rCA5().PageStyleSheet);
		}

		private void OnCssMappingsChanged(object sender, EventArgs e)
		{
			if (!updating)
				using (Disposables.DisposableAction.Guard(SetUpdatingForCss, updating))
					Style.TmWA<Rxx1.cxx5>(PageState.f0aU(), true);
		}

        private void SetUpdatingForEdit(bool value)
        {
			updating = value;
        }

        private void SetUpdatingForPage(bool value)
        {
			updating = value;
        }

        private void SetUpdatingForCss(bool value)
        {
			updating = value;
		}
	}
}
