/*
 * Shows the annotation fields of one note (the object from ntB8) as a panel of field controls,
 * loads their values from the note and writes user edits back as commands through the client.
 * ResetView rebuilds the field list from the current view or from the field set chosen by Mode. It
 * then adds static fields whose text comes from the note's owner object, and loads values. Field
 * focus events connect an active rich-text editor to the controller, and focus loss commits the
 * value through ttWA. Hooks on the note and on the owner are removed and added in pairs whenever
 * either changes, and on Dispose. Other components observe edits through the add/remove method
 * pairs at the end.
 */
using System;
using System.Collections.Generic;

namespace yq7
{
	public class sqQ : Tto.JnPProvider
	{
		#region Private Fields

		public static readonly string OtJd;
		private static readonly string[] _ignoredNames;

		private readonly hdw.Xdn _client;
		private readonly kxTi.KxTy _controller;
		private readonly VnM.jni _editorPanel;
		private readonly wfu.Ofq _editorHost;
		private readonly wfu.Ofq _toolbarHost;
		private readonly Fyd.hyx _ownerPicker;
		private readonly qoX.Dop _options;
		private readonly rVz.qVm _editStarted;
		/// <summary>
		/// Listeners receive the committed footnote text inside the UvM.vvi argument.
		/// </summary>
		private readonly global::Events.WeakEvent<UvM.vvi> _footnoteChanged;
		private readonly rVz.qVm _valueUnchanged;
		private readonly rVz.qVm _fieldsEdited;
		private readonly rVz.qVm _treeChanging;
		private readonly rVz.qVm _treeChanged;
		private readonly rVz.qVm _layoutChanged;

		private YuN.Wu3.jeE _richTextEditor;
		private nxH2.NameManager _view;
		private wqu.Eqq _marker;
		private VnM.jni _rootPanel;
		private global::MelsaVan.Models.Grid.GridTrackSizeList _headerGrid;
		private RfY.SfF _footnoteBox;
		private GnV.JnP _headerSpacer;
		private Eff.wfO _overflowButton;
		private VnM.jni _fieldsPanel;
		/// <summary>
		/// When true, the footnote box stays inactive while no field is being edited. An owner
		/// picked in the picker is applied directly through ftBP rather than as a command, and
		/// owner changes do not refresh the editor footnote.
		/// </summary>
		private bool _isStandalone;
		private YJW.mJD _note;
		private string _footnote;
		private pJE.tJh _diagram;
		private string _mode;
		private bool _isSuspended;
		private DxT6.rxTZ _activeEditor;
		private GnV.JnP _activeControl;
		private luT.duG _activeField;
		private luT.duG _lastField;
		/// <summary>
		/// Checked by OnNoteValuesChanged and otBd to skip reloading or rebuilding fields; ttWA
		/// ties it to its apply scope through SetApplying.
		/// </summary>
		private bool _isApplying;
		/// <summary>
		/// While true, ResetView returns at once, so every rebuild path is skipped.
		/// </summary>
		private bool _isResetSuspended;
		private IFe.lFK _staticText;
		private YJv.oJ2 _owner;
		private nfA.afH _staticFieldsPopup;
		private WQ1.tQ5 _staticFieldsEditor;

		#endregion

		static sqQ()
		{
			VxDz.txDm.oWct5B();
			OtJd = hVv.VV2.DT1g(wxDc.FxDB.bJku(53060));
			_ignoredNames = new string[] { wxDc.FxDB.bJku(17778), wxDc.FxDB.bJku(18186) };
		}

		#region Properties

		private hdw.Xdn Client => _client;

		private kxTi.KxTy Controller => _controller;

		public wqu.Eqq ntBC()
		{
			return _marker;
		}

		public void gtBb(wqu.Eqq marker)
		{
			_marker = marker;
		}

		public YJW.mJD ntB8()
		{
			return _note;
		}

		/// <summary>
		/// Does nothing when the same note is passed again.
		/// </summary>
		public void otBd(YJW.mJD note)
		{
			if (ntB8() != note)
			{
				// Hooks are removed and focus is dropped while _note still holds the previous
				// note, so both act on that note.
				DetachNote();
				Blur();
				_note = note;
				// RefreshOwner also calls Rebuild, so the fields are reset here as well as by the
				// ResetView below.
				if (IsDiagramObject)
				{
					RefreshOwner();
				}
				if (!_isApplying)
				{
					ResetView();
				}
				AttachNote();
				YJW.mJD current = ntB8();
				// A null note hides the overflow button.
				_overflowButton.Visible = current?.FTXE() ?? false;
			}
		}

		public string Footnote
		{
			set
			{
				_footnote = value;
				_footnoteBox.Text = value;
			}
		}

		/// <summary>
		/// Counts the dots in the footnote text: "2.1.3" splits into 3 parts, giving 2, and text
		/// without a dot gives 0.
		/// </summary>
		private int Indent => _footnoteBox.Text.Split(new[] { '.' }, StringSplitOptions.None).Length - 1;

		public pJE.tJh Diagram
		{
			private get => _diagram;
			set => _diagram = value;
		}

		private IEnumerable<luT.duG> Fields => Wgh.zgc.dTqw<luT.duG>(_fieldsPanel);

		private qoX.Dop Options => _options;

		private string Mode
		{
			get => _mode;
			set => _mode = value;
		}

		private bool IsDiagramObject => Mode == wxDc.FxDB.bJku(52948);

		/// <summary>
		/// Returns null for any Mode other than the two compared here.
		/// </summary>
		private AxHn.NamespaceManager FieldSet
		{
			get
			{
				string mode = Mode;
				if (mode == wxDc.FxDB.bJku(52948))
				{
					return Client.rCA5().DiagramObjectAnnotationFieldSet.jmIH();
				}
				if (mode == wxDc.FxDB.bJku(35520))
				{
					return Client.rCA5().PageFragmentAnnotationFieldSet.jmIH();
				}
				return null;
			}
		}

		public bool XtBp()
		{
			return _isResetSuspended;
		}

		public void stBX(bool suspended)
		{
			_isResetSuspended = suspended;
		}

		private IFe.lFK StaticText
		{
			get => _staticText;
			// Moves the change handler from the old object to the new one, so at most one hook
			// follows the current value; null removes the hook.
			set
			{
				if (StaticText != null)
				{
					StaticText.N0KE(new EventHandler(OnStaticTextChanged));
				}
				_staticText = value;
				if (StaticText != null)
				{
					StaticText.J0KG(new EventHandler(OnStaticTextChanged));
				}
			}
		}

		/// <summary>
		/// LoadValues and OnOwnerTextChanged use mtGt() to tell this owner-text field apart from
		/// the index field below.
		/// </summary>
		private rui.Suy TextField => Wgh.zgc.dTqq<rui.Suy>(Wgh.zgc.ATu5<rui.Suy>(Fields), @field => @field.mtGt());

		private rui.Suy IndexField => Wgh.zgc.dTqq<rui.Suy>(Wgh.zgc.ATu5<rui.Suy>(Fields), @field => !@field.mtGt());

		private CF6.oFZ OwnerReference
		{
			get
			{
				// Returns null when there is no note or its OwnerId is Guid.Empty; RefreshOwner
				// then sets Owner to null.
				if (ntB8() == null || ntB8().OwnerId == Guid.Empty)
				{
					return null;
				}
				return new CF6.oFZ(ntB8().Vmsi(), (List<Guid>)null, (List<Guid>)null, ntB8().OwnerId);
			}
		}

		private YJv.oJ2 Owner
		{
			get => _owner;
			// Assigning the same owner does nothing. DetachOwner and AttachOwner both read the
			// note's StaticFields, so a note must be present whenever an owner is.
			set
			{
				if (Owner != value)
				{
					DetachOwner();
					_owner = value;
					AttachOwner();
					_overflowButton.Visible = ntB8().FTXE();
				}
			}
		}

		#endregion

		#region Layout

		/// <summary>
		/// Builds a header grid of three columns (fit, proportional, fit) holding the footnote box,
		/// a spacer and the overflow button, with the fields panel stacked below it.
		/// </summary>
		private void InitializeComponent()
		{
			_rootPanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
			_rootPanel.zsCZ(0d);

			_headerGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
			_headerGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
			_headerGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fixed(24d, double.MinValue) });
			_headerGrid.eshP(10d);
			_headerGrid.Margin = new global::Quaratia.RectD(14d, 13d, 14d, 0d);

			_footnoteBox = new RfY.SfF();
			_footnoteBox.nvLH(Quaratia.Platform.ControlSize.Micro);
			_footnoteBox.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(52816));
			_footnoteBox.SetStyleName(wxDc.FxDB.bJku(52838));
			_footnoteBox.LvLA(true);
			_footnoteBox.Margin = new global::Quaratia.RectD(0d, 3d, 0d, 1d);
			_footnoteBox.zvz4(new EventHandler<h2J.VariableEventArgs>(OnFootnoteCommitted));
			_footnoteBox.LostFocus += new EventHandler(OnFootnoteLostFocus);

			_headerSpacer = new GnV.JnP();

			_overflowButton = new Eff.wfO();
			_overflowButton.WsGT(Quaratia.Platform.ControlSize.Regular);
			_overflowButton.Qs8T(false);
			_overflowButton.Image = uvO.Hv0.overflow_icon;
			_overflowButton.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(52876));
			_overflowButton.esGr(false);
			_overflowButton.osDP(new EventHandler<C20.a2t>(OnOverflowClick));

			_fieldsPanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);

			_headerGrid.csDE(_headerSpacer);
			_headerGrid.AddControls(new GnV.JnP[] { _footnoteBox, _headerSpacer, _overflowButton });
			_rootPanel.AddControls(new GnV.JnP[] { _headerGrid, _fieldsPanel });
			Content = _rootPanel;
		}

		#endregion

		#region Overridden Methods

		/// <summary>
		/// Draws the rounded background inset 9 on each side. For diagram objects it also draws a
		/// separator line inset 14, unless a marker exists with neither GetParent() nor a nonzero pNI().
		/// </summary>
		public override void OnPaint(rvy.pvb e)
		{
			global::Quaratia.RectD? margin = default(global::Quaratia.RectD?);
			rxAc.PathData box = new rxAc.PathData(margin, Quaratia.Platform.BoxModel.BorderBox);
			gxqi.Qxqy bounds = ClientRectangle;
			int inset = 9;
			// With a client width of 300, the background is 282 wide starting at x 9, moved down 4
			// and made 5 taller.
			bounds.Width -= 2 * inset;
			bounds.Height += 5d;
			bounds.X += inset;
			bounds.Y += 4d;
			box.AddRoundedRectangle((nxqb.IPointQuad)bounds, 5d, Quaratia.Platform.Position.All);

			if (IsDiagramObject && (ntBC() == null || ntBC().GetParent() != null || ntBC().GetIndex() != 0))
			{
				// With a client width of 300, the separator spans 272 starting at x 14, 3 above
				// the client top.
				bounds = ClientRectangle;
				inset = 14;
				bounds.Width -= 2 * inset;
				bounds.X += inset;
				bounds.Y -= 3d;
				Ix7j.jx7C graphics = e.uvkq();
				nxAg.NxAU color = norratra.HtN.avcn().PrimaryBorderColor;
				graphics.oCyy(color.lm7n(1d), bounds.wChI(), bounds.dCh9());
			}

			base.OnPaint(e);
		}

		protected internal override void OnKeyStroke(Cvq.gv7 e)
		{
			// Shortcuts apply only while a rich-text editor is active. Each exact key combination
			// runs one controller command and marks the stroke handled; the base handler runs in
			// every case.
			if (_activeEditor != null)
			{
				Quaratia.Constants.AxKeys keys = e.ivPu();
				if (keys == (Quaratia.Constants.AxKeys.Cancel | Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.Capital | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
				{
					Controller.cWDl();
					e.RvPa(true);
				}
				else if (keys == (Quaratia.Constants.AxKeys.LineFeed | Quaratia.Constants.AxKeys.ImeAccept | Quaratia.Constants.AxKeys.Delete | Quaratia.Constants.AxKeys.Control))
				{
					Controller.VWDC();
					e.RvPa(true);
				}
				else if (keys == (Quaratia.Constants.AxKeys.U | Quaratia.Constants.AxKeys.Control))
				{
					Controller.DWDD();
					e.RvPa(true);
				}
			}
			base.OnKeyStroke(e);
		}

		protected override void OnResize(Uvp.DvW e)
		{
			base.OnResize(e);

			// The rich-text editor exists only after OnShowEditor first creates it; from then on
			// its width follows the fields panel.
			if (_editorPanel != null && _fieldsPanel != null && _richTextEditor != null)
			{
				_richTextEditor.Dy9K(_fieldsPanel.Width);
			}
		}

		public override bool ReadOnly
		{
			get => base.ReadOnly;
			set
			{
				// Setting an unchanged value returns early. A change rebuilds the fields, because
				// AddField copies ReadOnly into each new field.
				if (base.ReadOnly == value)
				{
					return;
				}
				base.ReadOnly = value;
				ResetView();
			}
		}

		public override void Dispose()
		{
			// The owner is detached first because DetachOwner reads the note's StaticFields.
			DetachOwner();
			DetachNote();
			base.Dispose();
		}

		#endregion

		#region Footnote

		private void OnFootnoteLostFocus(object sender, EventArgs e)
		{
			CommitFootnote();
		}

		private void OnFootnoteCommitted(object sender, h2J.VariableEventArgs e)
		{
			CommitFootnote();
		}

		private void CommitFootnote()
		{
			// Empty text is replaced with the last value set through Footnote, and no event is
			// raised. Any other text is raised, even if it has not changed.
			if (string.IsNullOrEmpty(_footnoteBox.Text))
			{
				_footnoteBox.Text = _footnote;
				return;
			}
			OnFootnoteChanged(new UvM.vvi(_footnoteBox.Text));
		}

		/// <summary>
		/// Refreshes the footnote box as if no field is being edited.
		/// </summary>
		public void BtWe(bool standalone = true)
		{
			_isStandalone = standalone;
			UpdateFootnoteState(false);
		}

		private void UpdateFootnoteState(bool editing = false)
		{
			if (_isStandalone && !editing)
			{
				_footnoteBox.tsQM(true);
				_footnoteBox.SetActive(false);
			}
			else
			{
				_footnoteBox.tsQM(false);
				_footnoteBox.SetActive(true);
			}
		}

		internal void ntWY()
		{
			_footnoteBox.Focus();
			_footnoteBox.SelectAll();
		}

		#endregion

		#region User Editing

		public void StWN()
		{
			if (_ownerPicker == null)
			{
				return;
			}
			Gnl.Unr button = _ownerPicker.KMG5();
			// The picker button is active when no single widget is selected or when pdN.Yd3.YJA is
			// false.
			button.SetActive(Client.Editor.GetSingleSelectedWidget() == null || !pdN.Yd3.YJA);
			_ownerPicker.DMZc();
		}

		private void OnFieldsPanelSizeChanged(object sender, EventArgs e)
		{
			// The panel's height and minimum height follow the bottom edge of the fields panel.
			double bottom = _fieldsPanel.Bottom;
			MinimumHeight = bottom;
			Height = bottom;
		}

		private void AttachNote()
		{
			if (ntB8() != null)
			{
				ntB8().CTXD(new EventHandler(OnNoteValuesChanged));
				ntB8().fTX8(new EventHandler(OnNoteOwnerChanged));
			}
		}

		private void DetachNote()
		{
			if (ntB8() != null)
			{
				ntB8().LTX7(new EventHandler(OnNoteValuesChanged));
				ntB8().yTXd(new EventHandler(OnNoteOwnerChanged));
			}
		}

		private void OnFieldKeyDown(object sender, Cvq.gv7 e)
		{
			// A Tab key stroke without rvPx(), on an active field whose ECDE() is true, calls
			// MCDy(false) on that field.
			if (_activeField != null && _activeField.ECDE() && !e.rvPx() && e.evPk() == Quaratia.Constants.AxKeys.Tab)
			{
				_activeField.MCDy(false);
			}
		}

		public bool EtB6()
		{
			return _activeControl != null;
		}

		private void OnFieldGotFocus(object sender, EventArgs e)
		{
			// Focus is ignored while _isSuspended is set.
			if (_isSuspended)
			{
				return;
			}

			_activeControl = (GnV.JnP)sender;
			luT.duG field = luT.duG.XtQ7(_activeControl);
			P0y.H0b editor = field.JtQ9() as P0y.H0b;
			// Only an editor field whose yvjL() is true, that is not an R0q.G07 and has a gvzW()
			// editor becomes the active editor. It is registered with the controller and gets the
			// toolbar host at a fixed height of 26.
			if (editor != null && editor.yvjL() && !(editor is R0q.G07) && editor.gvzW() != null)
			{
				editor.GvLh(true);
				_activeField = field;
				_activeEditor = editor.gvzW();
				Controller.BWDa(_activeEditor);
				Client.JCQq(true);
				field.ytQ2().AddControl(_toolbarHost, true);
				_toolbarHost.MinimumHeight = 26d;
				_toolbarHost.Height = 26d;
			}
			// These steps run for every focused field, whether or not it has a rich-text editor.
			field.ICDh(true);
			UpdateFootnoteState(true);
			OnEditStarted(EventArgs.Empty);
		}

		private void OnFieldLostFocus(object sender, EventArgs e)
		{
			// Returns unless a control has focus, and also while the field still reports ECDE();
			// the value is committed only after both checks pass.
			if (!rtWj())
			{
				return;
			}

			luT.duG field = luT.duG.XtQ7((GnV.JnP)sender);
			if (field.ECDE())
			{
				return;
			}

			ttWA(field.Name, field.Value);
			_activeControl = null;
			UpdateFootnoteState(false);
			field.ICDh(false);

			P0y.H0b editor = field.JtQ9() as P0y.H0b;
			if (editor == null || !editor.yvjL())
			{
				return;
			}

			// Remembered so the delayed OnHideEditorTimer knows which field holds the editor host.
			if ((object)field == _activeField)
			{
				_lastField = field;
			}
			Controller.pWDg(_activeEditor);
			_activeField = null;
			_activeEditor = null;
			Client.JCQq(false);
			field.ytQ2().cC2p(_toolbarHost);
			// The editor host is removed after a timeout of 200 rather than at once, by
			// OnHideEditorTimer.
			AppRuntime.AppHost.TimeoutInvoke(200d, false, new EventHandler(OnHideEditorTimer), wxDc.FxDB.bJku(52978), true);
		}

		public void ttWA(string name, Y2a.I2u value)
		{
			// Runs inside a guard built from SetApplying and the current _isApplying value, the
			// flag that OnNoteValuesChanged and otBd check.
			using (Disposables.DisposableAction.Guard(new ugr.Callback<bool>(SetApplying), _isApplying))
			{
				Guid fieldId = FieldSet.Cml3(name);
				Y2a.I2u current;
				if (ntB8() != null)
				{
					current = ntB8().OTXu(fieldId);
				}
				else
				{
					// With no note, the new value is compared against the default that
					// YJW.mJD.RTX4().Ov43() returns.
					current = YJW.mJD.RTX4().Ov43();
				}

				value.qv4k();
				if (current != value)
				{
					// For a note whose wTXQ() holds and which the diagram's FCcI() does not report
					// through uTXL, the value is applied as a tree change. A snapshot is taken
					// first, and the change is rooted at the level from Indent. Tree-changing is
					// raised before and after applying, then the snapshot is pushed as the command
					// and tree-changed is raised.
					if (ntB8().wTXQ() && !Diagram.FCcI().uTXL(ntB8()))
					{
						lcK.ScS snapshot = lcK.ScS.ForPasteBeforeEvent(Diagram);
						OnTreeChanging(EventArgs.Empty);
						ntB8().VTXW(ntB8().aTXC().smlQ(fieldId).Name, value);
						NJe.DJK change = new NJe.DJK(new YJW.mJD[] { ntB8() });
						change.Root = BJb.VJR.tTpb(Diagram.FCcI(), Indent, null);
						Diagram.FCcI().NTXr(change, (Guid?)null);
						OnTreeChanging(EventArgs.Empty);
						Client.nCA0().OCQ5(snapshot, false);
						OnTreeChanged(EventArgs.Empty);
					}
					else
					{
						// Otherwise, a single field edit built by BJb.VJR.GetEdit is pushed, and
						// fields-edited is raised.
						global::MelsaVanLib.Edits.CommandEditBase edit = BJb.VJR.GetEdit(ntB8(), Diagram, fieldId, value, Indent);
						Client.nCA0().OCQ5(edit, false);
						OnFieldsEdited(EventArgs.Empty);
					}
				}
				else
				{
					// Equal values push no command; only value-unchanged is raised.
					OnValueUnchanged(EventArgs.Empty);
				}
			}
		}

		public bool rtWj()
		{
			return _activeControl != null;
		}

		private void OnHideEditorTimer(object sender, EventArgs e)
		{
			// _lastField may be null if no editor field has lost focus yet; the timer passed as
			// sender is disposed in every case.
			luT.duG field = _lastField;
			if (field != null)
			{
				field.ztQ5().cC2p(_editorHost);
			}
			((LO1.jO5)sender).Dispose();
		}

		/// <summary>
		/// Ends the current edit from outside: ignored while suspended. It calls MCDy(false) on the
		/// active field, then runs the active control's lost-focus handling so the value is
		/// committed.
		/// </summary>
		public void RtWz()
		{
			if (_isSuspended)
			{
				return;
			}
			if (_activeField != null && _activeField.ECDE())
			{
				_activeField.MCDy(false);
			}
			if (rtWj())
			{
				_activeControl.OnLostFocus(EventArgs.Empty);
			}
		}

		private void OnFormatting(object sender, QvZ.Sv4 e)
		{
			e.evkM(true);
		}

		private void OnShowEditor(object sender, C20.a2t e)
		{
			if (_activeEditor == null)
			{
				return;
			}

			// The rich-text editor is created once and kept in _editorPanel for every later field.
			if (_richTextEditor == null)
			{
				_richTextEditor = new YuN.Wu3.jeE(Client, Controller, Quaratia.Platform.Controls.Capabilities.All);
				_richTextEditor.Margin = new global::Quaratia.RectD(0d, 1d, 0d, 0d);
				_richTextEditor.ty9l(wxDc.FxDB.bJku(53008));
				_editorPanel.AddControl(_richTextEditor, true);
			}

			// Toggles the editor host in the active field. If it is already there it is removed;
			// otherwise it is sized to the editor panel height plus 3 (120 gives 123) and added.
			if (Wgh.zgc.zT4Q<GnV.JnP>(_activeField.ztQ5().rs7e(), _editorHost))
			{
				_activeField.ztQ5().cC2p(_editorHost);
			}
			else
			{
				_editorHost.MinimumHeight = _editorPanel.Height + 3d;
				_editorPanel.SetActive(true);
				_activeField.ztQ5().AddControl(_editorHost, true);
			}
			_activeEditor.Focus();
		}

		private void OnNoteValuesChanged(object sender, EventArgs e)
		{
			// Changes the panel makes itself while _isApplying is set do not reload the fields.
			if (!_isApplying)
			{
				ReloadValues();
			}
		}

		private void ReloadValues()
		{
			using (_fieldsPanel.BeginUpdateScope(true))
			{
				LoadValues();
			}
		}

		public luT.duG ctBy(global::DocumentNames.DocumentNameProperty property)
		{
			// Returns the first field whose Name matches the property name.
			return Wgh.zgc.dTqq<luT.duG>(Fields, field => field.Name == property.Name);
		}

		public void Blur()
		{
			_activeControl?.Blur();
		}

		public void LtBT()
		{
			// Focuses the first child of the fields panel when OCUj() holds and PTqx reports the
			// panel's children.
			if (OCUj() && Wgh.zgc.PTqx<GnV.JnP>(_fieldsPanel.rs7e()))
			{
				Wgh.zgc.First<GnV.JnP>(_fieldsPanel.rs7e()).Focus();
			}
		}

		private void SetApplying(bool applying)
		{
			_isApplying = applying;
		}

		#endregion

		#region Field Setup

		public void ResetView(nxH2.NameManager view)
		{
			_view = view;
			ResetView();
		}

		public void ResetView()
		{
			if (XtBp() || Ls7z())
			{
				return;
			}

			// The fields panel is taken out of the root panel and later reinserted at the same
			// index, so the rebuild happens while it is detached.
			int index = Wgh.zgc.GT4Z<GnV.JnP>(_rootPanel.rs7e(), _fieldsPanel);
			_rootPanel.cC2p(_fieldsPanel);
			using (_fieldsPanel.BeginUpdateScope(true))
			{
				foreach (luT.duG field in Wgh.zgc.ITqD<luT.duG>(Fields))
				{
					// Each old field's lost-focus and value-changed handlers are removed before
					// the field is dropped.
					field.JtQ9().LostFocus -= new EventHandler(OnFieldLostFocus);
					field.jtQn(new EventHandler(OnFieldValueChanged));
					_fieldsPanel.cC2p(field);
				}

				// The properties come from _view when one is set, otherwise from the field set for
				// the current Mode.
				IEnumerable<global::DocumentNames.DocumentNameProperty> properties = _view == null ? FieldSet.cmld() : _view.pmlh();
				foreach (global::DocumentNames.DocumentNameProperty property in properties)
				{
					string name = property.Name;
					AddField(name, FieldSet.KmlG(name));
				}

				// Static fields come after the regular ones, and only when the note reports
				// FTXE(); the note's StaticFields flags choose which ones.
				if (ntB8() != null && ntB8().FTXE())
				{
					if (G2e.a2K.Text(ntB8().StaticFields))
					{
						AddField(rui.Suy.wtGT, Quaratia.Platform.DocumentDataType.Static);
					}
					if (G2e.a2K.Ix(ntB8().StaticFields))
					{
						AddField(rui.Suy.utG0, Quaratia.Platform.DocumentDataType.Static);
					}
				}

				// Value-changed handlers are attached only after LoadValues, so the initial values
				// do not raise layout-changed.
				LoadValues();
				foreach (luT.duG field in Fields)
				{
					field.ptQS(new EventHandler(OnFieldValueChanged));
				}
			}
			_rootPanel.InsertControl(index, _fieldsPanel, true);
		}

		private void AddField(string name, Quaratia.Platform.DocumentDataType type)
		{
			luT.duG field;
			switch (type)
			{
				case Quaratia.Platform.DocumentDataType.Text:
					field = new Quj.juC(name);
					break;
				case Quaratia.Platform.DocumentDataType.Number:
					field = new ou4.XuL(name);
					break;
				case Quaratia.Platform.DocumentDataType.SelectList:
					Bu6.juZ list = new Bu6.juZ(name);
					// A select list gets its choices from the field set by name.
					list.BtQz(FieldSet.kmlE(name));
					field = list;
					break;
				case Quaratia.Platform.DocumentDataType.Static:
					// The second argument is true only for the field named rui.Suy.wtGT.
					field = new rui.Suy(name, name == rui.Suy.wtGT);
					break;
				default:
					// Any data type not listed here throws.
					throw new ArgumentOutOfRangeException();
			}

			field.ReadOnly = ReadOnly;
			field.FocusTarget().GotFocus += new EventHandler(OnFieldGotFocus);
			field.FocusTarget().LostFocus += new EventHandler(OnFieldLostFocus);
			field.FocusTarget().KeyStroke += new EventHandler<Cvq.gv7>(OnFieldKeyDown);

			global::Quaratia.RectD margin;
			// Fields after the first are spaced 6 apart. The first gets a 3 top margin in
			// diagram-object mode and 0 otherwise.
			if (_fieldsPanel.GetControlCount() != 0)
			{
				margin = new global::Quaratia.RectD(0d, 6d, 0d, 0d);
			}
			else if (IsDiagramObject)
			{
				margin = new global::Quaratia.RectD(0d, 3d, 0d, 0d);
			}
			else
			{
				margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
			}
			field.Margin = margin;
			_fieldsPanel.AddControl(field, true);
		}

		private void Rebuild()
		{
			ResetView();
		}

		private void LoadValues()
		{
			YJW.mJD note = ntB8();
			foreach (luT.duG field in Fields)
			{
				rui.Suy staticField = field as rui.Suy;
				if (staticField != null)
				{
					YJv.oJ2 owner = Owner;
					string text;
					// Static fields show owner data: the index field shows jCaS().I04T(), and the
					// text field shows the owner's attributed text or "". Owner must be set
					// whenever static fields exist.
					if (!staticField.mtGt())
					{
						text = owner.jCaS().I04T();
					}
					else
					{
						text = owner.AttributedString?.Text ?? "";
					}
					staticField.ctGM(text);
				}
				else
				{
					// Regular fields are read from the note by name; with no note they get null.
					field.Value = note?.mTXB(field.Name);
				}
			}
		}

		private void OnFieldValueChanged(object sender, EventArgs e)
		{
			OnLayoutChanged(EventArgs.Empty);
		}

		#endregion

		#region Owner

		private void AttachOwner()
		{
			if (Owner == null)
			{
				return;
			}
			// Which owner events are hooked depends on the note's StaticFields flags at this
			// moment. DetachOwner must see the same flags, so OnStaticFieldsApplied detaches
			// before changing them and reattaches afterwards.
			if (G2e.a2K.Text(ntB8().StaticFields))
			{
				Owner.DataChanged += new EventHandler<S2p.ValueEventArgs<object>>(OnOwnerTextChanged);
			}
			if (G2e.a2K.Ix(ntB8().StaticFields))
			{
				Owner.IxMapChanged += new EventHandler(OnOwnerStaticTextChanged);
				StaticText = Owner.jCaS();
			}
			Owner.Q0vU(new EventHandler(OnOwnerChanged));
		}

		private void OnOwnerChanged(object sender, EventArgs e)
		{
			_ownerPicker.DMZc();
		}

		private void DetachOwner()
		{
			if (Owner == null)
			{
				return;
			}
			if (G2e.a2K.Text(ntB8().StaticFields))
			{
				Owner.DataChanged -= new EventHandler<S2p.ValueEventArgs<object>>(OnOwnerTextChanged);
			}
			if (G2e.a2K.Ix(ntB8().StaticFields))
			{
				Owner.IxMapChanged -= new EventHandler(OnOwnerStaticTextChanged);
				StaticText = null;
			}
			Owner.y0vY(new EventHandler(OnOwnerChanged));
		}

		private void OnOwnerTextChanged(object sender, EventArgs e)
		{
			YJv.oJ2 owner = (YJv.oJ2)sender;
			if (G2e.a2K.Text(ntB8().StaticFields))
			{
				TextField.ctGM(owner.AttributedString?.Text ?? "");
			}
		}

		private void OnOwnerStaticTextChanged(object sender, EventArgs e)
		{
			// Reassigning StaticText moves the change hook onto the owner's new object before the
			// index field is refreshed.
			StaticText = Owner.jCaS();
			UpdateIndexField();
		}

		private void OnStaticTextChanged(object sender, EventArgs e)
		{
			UpdateIndexField();
		}

		private void UpdateIndexField()
		{
			if (G2e.a2K.Ix(ntB8().StaticFields))
			{
				IndexField.ctGM(StaticText.I04T());
			}
		}

		private void OnNoteOwnerChanged(object sender, EventArgs e)
		{
			RefreshOwner();
			// Only a panel that is not standalone asks the editor to refresh its footnote.
			if (!_isStandalone)
			{
				Client.Editor.RefreshFootnote();
			}
		}

		public void ftBP(YJv.oJ2 owner)
		{
			// A null owner stores Guid.Empty, which makes OwnerReference and then Owner null.
			ntB8().OwnerId = owner?.EmsJ() ?? Guid.Empty;
			RefreshOwner();
		}

		private void RefreshOwner()
		{
			// Owner is set before Rebuild so that LoadValues reads the new owner's text.
			Owner = OwnerReference?.j0JW(Diagram);
			Rebuild();
			_ownerPicker.wMZe(OwnerReference);
		}

		private void OnOwnerSelected(object sender, EventArgs e)
		{
			if (_isStandalone)
			{
				ftBP(_ownerPicker.tMCW() != null ? _ownerPicker.tMCW().j0JW(Diagram) : null);
				return;
			}

			// When not standalone, the owner change is pushed as a command and fields-edited is
			// raised.
			Client.nCA0().OCQ5(new HJi.qJy(ntB8(), Diagram, _ownerPicker.tMCW()?.j0JW(Diagram)), false);
			OnFieldsEdited(EventArgs.Empty);
		}

		private void OnOwnerPopupVisibleChanged(object sender, EventArgs e)
		{
			// Runs only when the popup becomes visible; it reloads the picker for the diagram and
			// marks the current owner.
			if (!((nfA.afH)sender).Visible)
			{
				return;
			}
			_ownerPicker.iMZY(null, Diagram);
			_ownerPicker.wMZe(OwnerReference);
		}

		#endregion

		#region Static Fields

		private void OnOverflowClick(object sender, C20.a2t e)
		{
			// The popup and its editor are built on the first click, from the note's StaticFields
			// at that time, and reused afterwards.
			if (_staticFieldsPopup == null)
			{
				_staticFieldsEditor = new WQ1.tQ5(ntB8().StaticFields);
				_staticFieldsEditor.hSB(new EventHandler(OnStaticFieldsApplied));
				_staticFieldsPopup = new nfA.afH(true);
				_staticFieldsPopup.qsxc(_overflowButton);
				_staticFieldsPopup.fsxn(_staticFieldsEditor);
			}

			_staticFieldsEditor.SSO();
			// The popup opens just below the button, offset by the button's height.
			_staticFieldsPopup.ssxQ(new global::Geometry.Vector2D(0d, _overflowButton.Height));
			_overflowButton.Host.vsF2(_staticFieldsPopup);
		}

		private void OnStaticFieldsApplied(object sender, EventArgs e)
		{
			_staticFieldsPopup.Hide();
			DetachOwner();

			// This follows the same tree-change path as ttWA. Layout-changed is raised before the
			// snapshot, and the new StaticFields are stored and the fields rebuilt before the
			// change is applied.
			if (ntB8().wTXQ() && !Diagram.FCcI().uTXL(ntB8()))
			{
				OnLayoutChanged(EventArgs.Empty);
				lcK.ScS snapshot = lcK.ScS.ForPasteBeforeEvent(Diagram);
				ntB8().StaticFields = _staticFieldsEditor.iSR();
				Rebuild();
				OnTreeChanging(EventArgs.Empty);
				NJe.DJK change = new NJe.DJK(new YJW.mJD[] { ntB8() });
				change.Root = BJb.VJR.tTpb(Diagram.FCcI(), Indent, null);
				Diagram.FCcI().NTXr(change, (Guid?)null);
				Client.nCA0().OCQ5(snapshot, false);
				OnTreeChanged(EventArgs.Empty);
			}
			else
			{
				// Otherwise, a single command carrying the note, the new static fields and the
				// owner is pushed, then the fields are rebuilt.
				yJS.PJM edit = new yJS.PJM(ntB8(), _staticFieldsEditor.iSR(), Owner);
				Client.nCA0().OCQ5(edit, false);
				Rebuild();
				OnFieldsEdited(EventArgs.Empty);
			}

			AttachOwner();
		}

		#endregion

		#region Public Events

		/// <summary>
		/// Each event has an add method, a remove method and a private raiser that passes this
		/// panel as the sender.
		/// </summary>
		public void wtJm(EventHandler handler)
		{
			_editStarted.Add(handler, true);
		}

		public void rtJW(EventHandler handler)
		{
			_editStarted.Remove(handler);
		}

		private void OnEditStarted(EventArgs e)
		{
			_editStarted.Raise(this, e);
		}

		public void stJJ(EventHandler<UvM.vvi> handler)
		{
			_footnoteChanged.Add(handler, true);
		}

		public void WtJu(EventHandler<UvM.vvi> handler)
		{
			_footnoteChanged.Remove(handler);
		}

		private void OnFootnoteChanged(UvM.vvi e)
		{
			_footnoteChanged.Raise(this, e);
		}

		public void dtJ4(EventHandler handler)
		{
			_valueUnchanged.Add(handler, true);
		}

		public void ctJO(EventHandler handler)
		{
			_valueUnchanged.Remove(handler);
		}

		private void OnValueUnchanged(EventArgs e)
		{
			_valueUnchanged.Raise(this, e);
		}

		public void gtJx(EventHandler handler)
		{
			_fieldsEdited.Add(handler, true);
		}

		public void BtJa(EventHandler handler)
		{
			_fieldsEdited.Remove(handler);
		}

		private void OnFieldsEdited(EventArgs e)
		{
			_fieldsEdited.Raise(this, e);
		}

		public void HtJg(EventHandler handler)
		{
			_treeChanging.Add(handler, true);
		}

		public void GtJP(EventHandler handler)
		{
			_treeChanging.Remove(handler);
		}

		private void OnTreeChanging(EventArgs e)
		{
			_treeChanging.Raise(this, e);
		}

		public void QtJ3(EventHandler handler)
		{
			_treeChanged.Add(handler, true);
		}

		public void EtJ1(EventHandler handler)
		{
			_treeChanged.Remove(handler);
		}

		private void OnTreeChanged(EventArgs e)
		{
			_treeChanged.Raise(this, e);
		}

		public void JtJQ(EventHandler handler)
		{
			_layoutChanged.Add(handler, true);
		}

		public void vtJG(EventHandler handler)
		{
			_layoutChanged.Remove(handler);
		}

		private void OnLayoutChanged(EventArgs e)
		{
			_layoutChanged.Raise(this, e);
		}

		#endregion
	}
}
