/*
 * Builds the events side of an interaction panel: an interaction editor, an add-event button that
 * swaps itself for a dropdown, and either a row of common-event buttons or an empty-state hint.
 * When the dropdown opens it is filled from the object the editor holds, with event types grouped
 * into sections and raised events listed after them; entries whose event already exists are shown
 * as unavailable. Choosing an item, or clicking its help link, hands the event or its handler to
 * the editor. Selection changes from NjAQ re-title the panel and refresh the buttons, and
 * read-only state is set to the negation of the client's hFYJ(). Vjk8 separately maps action name
 * strings to new action objects.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace znZ
{
	public partial class VnB : kWb.uWV
	{
		/// <summary>
		/// Stores the handler in a weak event; OnEditorChanged raises it each time the editor
		/// reports a change.
		/// </summary>
		public void IjAh(EventHandler a)
		{
			this.changedHandlers.Add(a, true);
		}

		/// <summary>
		/// Removes a handler added through IjAh.
		/// </summary>
		public void xjAo(EventHandler a)
		{
			this.changedHandlers.Remove(a);
		}

		private iej.eew Client
		{
			get
			{
				return this.client;
			}
		}

		/// <summary>
		/// Nearly every method reaches the editor through this accessor; only OnResize and fjAr
		/// check it for null first.
		/// </summary>
		public Mkh.gkk MjAR()
		{
			return this.interactionEditor;
		}

		public Quaratia.Controls.SectionHeading UjA3()
		{
			return this.titleLabel;
		}

		public cwp.AwM kjAS()
		{
			return this.headerPanel;
		}

		public Qw3.kwG ljAy()
		{
			return this.footerElement;
		}

		public iw7.tw5 IjA4()
		{
			return this.gY3X();
		}

		/// <summary>
		/// Discards the mouse event and calls A7g7 on the editor.
		/// </summary>
		private void OnEditorMouseDown(object a, P57.H55 b)
		{
			this.MjAR().A7g7();
		}

		/// <summary>
		/// Hands the element to QjAf.cYU9 with index 1; OnInsertLinkChanged uses the same call with
		/// index 0 to put the click button first in its panel.
		/// </summary>
		public void ujkB(Qw3.kwG a)
		{
			this.QjAf.cYU9(1, a, true);
		}

		/// <summary>
		/// The flag c is not passed to the chained constructor and is kept only in
		/// showCommonEvents. That assignment must come before the InsertLink subscription and
		/// BuildEventsPanel, because both branch on it.
		/// </summary>
		public VnB(iej.eew a, bool b, bool c, bool d) : this(a, b, (Mkh.gkk)null, d)
		{
			this.Client.KF3R().SyncOuterObject.Info.ncof(new EventHandler(this.OnSyncChanged));
			this.MjAR().UjQC(new EventHandler<C5a.j5B<CL3.EditBase>>(this.OnEditorChanged));
			this.MjAR().sPu(new EventHandler(this.OnEditorSelectionChanged));
			this.showCommonEvents = c;
			if (this.showCommonEvents)
			{
				this.Client.KF3R().InsertLink.qchH(new EventHandler(this.OnInsertLinkChanged));
			}
			// eventsPanel and its children exist only after this call, so it has to run before the
			// panel is added to fjAT.
			this.BuildEventsPanel();
			this.fjAT.lYUx(this.eventsPanel, true);
			// Appends a new element sized by uYL4(50.0) to the end of QjAf.
			cwp.AwM ywq = this.QjAf;
			Qw3.kwG ywq2 = new Qw3.kwG();
			ywq2.uYL4(50.0);
			ywq.lYUx(ywq2, true);
		}

		/// <summary>
		/// The editor's width is compared before base.OnResize changes this.Width. If the panel is
		/// 300 wide and the editor is also 300, then after a resize to 320 the editor is set to 320
		/// and kfT(false) is called. If the editor was 280, it is still set to 320, but kfT is
		/// skipped.
		/// </summary>
		protected override void OnResize(e7a.X7Z a)
		{
			bool flag = this.MjAR() != null && this.MjAR().Width == this.Width;
			base.OnResize(a);
			// Skips all width syncing when there is no editor or when the editor's nFrU() returns
			// true.
			if (this.MjAR() == null || this.MjAR().nFrU())
			{
				return;
			}
			this.MjAR().Width = this.Width;
			if (flag)
			{
				this.MjAR().kfT(false);
			}
		}

		/// <summary>
		/// Tests whether a is in the editor's SYQV() collection.
		/// </summary>
		public bool Mjkb(irxv.srxh a)
		{
			return this.MjAR().SYQV().Contains(a);
		}

		/// <summary>
		/// The empty-state check always runs. The common-events refresh runs only when the panel
		/// was built with common events, because only then does commonEventsPanel exist.
		/// </summary>
		private void OnEditorSelectionChanged(object a, EventArgs b)
		{
			this.UpdateEmptyState();
			if (!this.showCommonEvents)
			{
				return;
			}
			this.RefreshCommonEvents();
		}

		/// <summary>
		/// Creates the click-event button on first use and caches it. Its label is the same string
		/// as the tuple's name, passed through eIre. The highlighted flag takes the editor's
		/// IsEmpty value once, at creation, and later calls do not refresh it.
		/// </summary>
		public VnB.jZR HjAk()
		{
			if (this.clickEventButton == null)
			{
				VnB vnB = this;
				VnB.jZR jzr = new VnB.jZR(new ValueTuple<IxEventType, string>(IxEventType.OnClick, fraD.xraI.qESJ(57952)), llg.GlS.yrhl.eIre(fraD.xraI.qESJ(57952)));
				jzr.EOoF(this.MjAR().IsEmpty);
				vnB.clickEventButton = jzr;
				this.clickEventButton.eYmH(new EventHandler<P57.H55>(this.OnClickEventButtonClick));
			}
			return this.clickEventButton;
		}

		/// <summary>
		/// Short-circuit order matters: it reads the field rather than calling HjAk, so asking
		/// never creates the button. It is true only when the button exists, the common panel is
		/// visible and the panel contains the button.
		/// </summary>
		public bool SjA6()
		{
			return this.clickEventButton != null && this.commonEventsPanel != null && this.commonEventsPanel.Visible && FHt.jHD.D21i<Qw3.kwG>(this.commonEventsPanel, this.clickEventButton);
		}

		/// <summary>
		/// Subscribed only when showCommonEvents is true, so commonEventsPanel is non-null here.
		/// When echZ() is true, the click button goes to index 0 unless it is already present,
		/// which avoids a duplicate. Otherwise it is removed if present. Both branches create the
		/// button through HjAk if it does not exist yet.
		/// </summary>
		private void OnInsertLinkChanged(object a, EventArgs b)
		{
			if (this.Client.KF3R().InsertLink.echZ())
			{
				if (!FHt.jHD.D21i<Qw3.kwG>(this.commonEventsPanel, this.HjAk()))
				{
					this.commonEventsPanel.cYU9(0, this.HjAk(), true);
				}
				return;
			}
			if (FHt.jHD.D21i<Qw3.kwG>(this.commonEventsPanel, this.HjAk()))
			{
				this.commonEventsPanel.nFrK(this.HjAk());
			}
		}

		/// <summary>
		/// Sets read-only whenever the client's sync state changes.
		/// </summary>
		private void OnSyncChanged(object a, EventArgs b)
		{
			this.ReadOnly = !this.Client.hFYJ();
		}

		/// <summary>
		/// Read-only applies to the editor's own ReadOnly, and each part gets VYLW(!value). The
		/// events panel, MjAB and the common panel are null-checked because each may not exist.
		/// </summary>
		public override bool ReadOnly
		{
			set
			{
				this.MjAR().ReadOnly = value;
				this.MjAR().VYLW(!value);
				if (this.eventsPanel != null)
				{
					this.eventsPanel.VYLW(!value);
				}
				if (this.MjAB != null)
				{
					this.MjAB.VYLW(!value);
				}
				if (this.commonEventsPanel != null)
				{
					this.commonEventsPanel.VYLW(!value);
				}
			}
		}

		/// <summary>
		/// Maps the name in a to a new action whose target is b cast to SzW.rz2. Several names
		/// share one branch, and an unmatched name returns null. The cast of b happens only inside
		/// a matching branch, so a b of the wrong type throws InvalidCastException only for a known
		/// name. If a is not a string, the cast on the next line throws.
		/// </summary>
		public static IxAction Vjk8(object a, object b)
		{
			IxAction result = null;
			string name = (string)a;
			if (name == fraD.xraI.qESJ(58018) || name == fraD.xraI.qESJ(58088))
			{
				result = new IxLinkWindowAction((SzW.rz2)b, LinkType.Current);
			}
			else if (name == fraD.xraI.qESJ(58160))
			{
				result = new IxLinkWindowAction((SzW.rz2)b, LinkType.New);
			}
			else if (name == fraD.xraI.qESJ(58230))
			{
				result = new IxLinkWindowAction((SzW.rz2)b, LinkType.Popup);
			}
			else if (name == fraD.xraI.qESJ(58298))
			{
				result = new IxLinkWindowAction((SzW.rz2)b, LinkType.Parent);
			}
			else if (name == fraD.xraI.qESJ(58368))
			{
				result = new IxCloseCurrentAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(58442) || name == fraD.xraI.qESJ(58510))
			{
				result = new IxLinkFrameAction((SzW.rz2)b, LinkType.Frame);
			}
			else if (name == fraD.xraI.qESJ(58588))
			{
				result = new IxLinkFrameAction((SzW.rz2)b, LinkType.ParentFrame);
			}
			else if (name == fraD.xraI.qESJ(58668))
			{
				result = new IxSetPanelStateAction((SzW.rz2)b, Gei.deX.FIg());
			}
			else if (name == fraD.xraI.qESJ(58744))
			{
				// Same action type as the previous branch, but DefaultSetStateType is set to Next.
				// The following branch sets it to Previous.
				IxSetPanelStateAction nextState = new IxSetPanelStateAction((SzW.rz2)b, Gei.deX.FIg());
				nextState.DefaultSetStateType = SetStateType.Next;
				result = nextState;
			}
			else if (name == fraD.xraI.qESJ(58828))
			{
				IxSetPanelStateAction previousState = new IxSetPanelStateAction((SzW.rz2)b, Gei.deX.FIg());
				previousState.DefaultSetStateType = SetStateType.Previous;
				result = previousState;
			}
			else if (name == fraD.xraI.qESJ(58920) || name == fraD.xraI.qESJ(4638))
			{
				result = new IxFadeWidgetAction((SzW.rz2)b, FadeActionType.Show, Gei.deX.FIg());
			}
			else if (name == fraD.xraI.qESJ(58988))
			{
				result = new IxFadeWidgetAction((SzW.rz2)b, FadeActionType.Hide, Gei.deX.FIg());
			}
			else if (name == fraD.xraI.qESJ(59056))
			{
				result = new IxFadeWidgetAction((SzW.rz2)b, FadeActionType.Toggle, Gei.deX.FIg());
			}
			else if (name == fraD.xraI.qESJ(59148) || name == fraD.xraI.qESJ(59224))
			{
				result = new IxSetPanelOrderAction((SzW.rz2)b, true);
			}
			else if (name == fraD.xraI.qESJ(59308))
			{
				result = new IxSetPanelOrderAction((SzW.rz2)b, false);
			}
			else if (name == fraD.xraI.qESJ(1564) || name == fraD.xraI.qESJ(1640) || name == fraD.xraI.qESJ(59388))
			{
				result = new IxActionSetFunction((SzW.rz2)b, name);
			}
			else if (name == fraD.xraI.qESJ(59436))
			{
				// Keeps the name as the function but gives it a default literal value.
				IxActionSetFunction namedFunction = new IxActionSetFunction((SzW.rz2)b, name);
				namedFunction.DefaultLiteralValue = fraD.xraI.qESJ(1678);
				result = namedFunction;
			}
			else if (name == fraD.xraI.qESJ(1534) || name == fraD.xraI.qESJ(59466) || name == fraD.xraI.qESJ(59512) || name == fraD.xraI.qESJ(59564))
			{
				IxActionSetFunction function = new IxActionSetFunction((SzW.rz2)b, fraD.xraI.qESJ(1534));
				function.DefaultLiteralValue = fraD.xraI.qESJ(1678);
				if (name == fraD.xraI.qESJ(59512))
				{
					function.DefaultLiteralValue = fraD.xraI.qESJ(61790);
				}
				else if (name == fraD.xraI.qESJ(59564))
				{
					function.DefaultLiteralValue = fraD.xraI.qESJ(1690);
				}
				result = function;
			}
			else if (name == fraD.xraI.qESJ(59606))
			{
				result = new IxSetImageAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(59672))
			{
				result = new IxScrollToWidgetAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(59750))
			{
				result = new IxSetAdaptiveViewAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(59818) || name == fraD.xraI.qESJ(59908))
			{
				result = new IxEnableDisableWidgetsAction((SzW.rz2)b, EnableActionType.Enable);
			}
			else if (name == fraD.xraI.qESJ(59984))
			{
				result = new IxEnableDisableWidgetsAction((SzW.rz2)b, EnableActionType.Disable);
			}
			else if (name == fraD.xraI.qESJ(60062))
			{
				result = new IxSetFocusOnWidgetAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(60144) || name == fraD.xraI.qESJ(60230))
			{
				result = new IxExpandCollapseTreeAction((SzW.rz2)b, true);
			}
			else if (name == fraD.xraI.qESJ(60306))
			{
				result = new IxExpandCollapseTreeAction((SzW.rz2)b, false);
			}
			else if (name == fraD.xraI.qESJ(60386))
			{
				result = new IxModifyDataSetEditItemsAction((SzW.rz2)b, true);
			}
			else if (name == fraD.xraI.qESJ(60488))
			{
				result = new IxModifyDataSetEditItemsAction((SzW.rz2)b, false);
			}
			else if (name == fraD.xraI.qESJ(60600))
			{
				result = new IxAddItemsToDataSetAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(60684))
			{
				result = new IxDeleteItemsFromDataSetAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(60778))
			{
				result = new IxUpdateItemsInDataSetAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(60876))
			{
				result = new IxSetRepeaterToDataSetAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(60966))
			{
				result = new IxAddFilterToRepeaterAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(61054))
			{
				result = new IxRemoveFilterFromRepeaterAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(61152))
			{
				result = new IxAddSortToRepeaterAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(61236))
			{
				result = new IxRemoveSortFromRepeaterAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(61330))
			{
				result = new IxSetRepeaterToPageAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(61414))
			{
				result = new IxSetItemsPerRepeaterPageAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(61508))
			{
				result = new IxRefreshRepeaterAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(61588))
			{
				result = new IxOtherAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(61648))
			{
				result = new IxFireEventsAction((SzW.rz2)b, true);
			}
			else if (name == fraD.xraI.qESJ(61720))
			{
				result = new IxFireEventsAction((SzW.rz2)b, false);
			}
			else if (name == fraD.xraI.qESJ(2280))
			{
				result = new IxWaitAction((SzW.rz2)b);
			}
			else if (name == fraD.xraI.qESJ(4708))
			{
				result = new IxMoveWidgetAction((SzW.rz2)b, Gei.deX.FIg());
			}
			else if (name == fraD.xraI.qESJ(4778))
			{
				result = new IxRotateWidgetAction((SzW.rz2)b, Gei.deX.FIg());
			}
			else if (name == fraD.xraI.qESJ(4852))
			{
				result = new IxSetWidgetSizeAction((SzW.rz2)b, Gei.deX.FIg());
			}
			else if (name == fraD.xraI.qESJ(4928))
			{
				result = new IxSetOpacityAction((SzW.rz2)b, Gei.deX.FIg());
			}
			return result;
		}

		/// <summary>
		/// The event is re-raised with this panel as sender rather than the editor, and the
		/// editor's change details are dropped.
		/// </summary>
		private void OnEditorChanged(object a, C5a.j5B<CL3.EditBase> b)
		{
			this.changedHandlers.Raise(this, EventArgs.Empty);
		}

		private void OnIgnoredEvent(object a, EventArgs b)
		{
		}

		/// <summary>
		/// Casts the editor's SFIc() result to h9Q, so a non-null value of another type throws.
		/// Callers treat null as no object loaded.
		/// </summary>
		public y90.h9Q BjAx()
		{
			return (y90.h9Q)this.MjAR().SFIc();
		}

		/// <summary>
		/// Read-only is refreshed before the object is handed to the editor through dFIp. The
		/// events panel is then updated so its title and header match the new object. Finally the
		/// editor gets jZY(null).
		/// </summary>
		public void LjA9(y90.h9Q a)
		{
			this.ReadOnly = !this.Client.hFYJ();
			this.MjAR().dFIp(a);
			if (this.eventsPanel != null)
			{
				this.UpdateEventsPanel();
			}
			this.MjAR().jZY(null);
		}

		/// <summary>
		/// Does nothing unless the editor exists and its yYLP() is true. After focusing, Hf1() is
		/// called only when fZq() returns null.
		/// </summary>
		public void fjAr()
		{
			if (this.MjAR() != null && this.MjAR().yYLP())
			{
				this.MjAR().Focus();
				if (this.MjAR().fZq() == null)
				{
					this.MjAR().Hf1();
				}
			}
		}

		/// <summary>
		/// Configures the dropdown hidden and the add-event button visible. Exactly one of two
		/// layouts is built. With showCommonEvents, a label and a buttons panel are added and
		/// emptyStatePanel stays null. Without it, an image-and-hint empty-state panel is added and
		/// commonEventsPanel and commonEventsLabel stay null. Later code relies on this split.
		/// </summary>
		private void BuildEventsPanel()
		{
			MWv.HWh dropdown = new MWv.HWh();
			dropdown.zY5h(true);
			dropdown.sYye(true);
			dropdown.OYyv(true);
			dropdown.YY5P(false);
			dropdown.mYyl(50);
			dropdown.DYFa(DfF.nf1.i2JE(fraD.xraI.qESJ(61804)));
			dropdown.kYyQ(true);
			dropdown.qYFv(true);
			dropdown.RYFV(true);
			dropdown.uYL4(28.0);
			this.eventsDropdown = dropdown;
			this.eventsDropdown.WYJE(new EventHandler<B5z.g5l>(this.OnDropdownItemSelected));
			this.eventsDropdown.IYJS(new EventHandler<B5z.g5l>(this.OnDropdownOpening));
			this.eventsDropdown.KYJJ(new EventHandler(this.OnDropdownClosed));
			sWC.MWO button = new sWC.MWO(DfF.nf1.i2JE(fraD.xraI.qESJ(61838)), ControlSize.Regular, true, false, ControlContext.Panel);
			button.OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType.PrimaryButton);
			button.PYL2(new NrVy.prKz(16.0, 0.0, 16.0, 0.0));
			button.uYL4(28.0);
			this.addEventButton = button;
			this.addEventButton.eYmH(new EventHandler<P57.H55>(this.OnAddEventClick));
			this.eventsPanel = new cwp.AwM(true, 0.0, true, (IEnumerable<Qw3.kwG>)null);
			// The dropdown stays hidden until OnAddEventClick shows it in place of the button.
			this.eventsDropdown.Visible = false;
			if (this.showCommonEvents)
			{
				eCr.MCy label = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(61872)), B7o.O78.cq50().EqHg(), AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
				label.PYL2(new NrVy.prKz(0.0, 40.0, 0.0, 5.0));
				label.FF7y(fraD.xraI.qESJ(32452));
				this.commonEventsLabel = label;
				cwp.AwM buttonsPanel = new cwp.AwM(true, 8.0, true, (IEnumerable<Qw3.kwG>)null);
				buttonsPanel.PYL2(new NrVy.prKz(15.0, 6.0, 15.0, 40.0));
				this.commonEventsPanel = buttonsPanel;
				this.eventsPanel.LYU6(new Qw3.kwG[]
				{
					this.addEventButton,
					this.eventsDropdown,
					this.commonEventsLabel,
					this.commonEventsPanel
				});
				// Returning here keeps the empty-state panel from being created in the
				// common-events layout.
				return;
			}
			cwp.AwM emptyPanel = new cwp.AwM(true, 12.0, true, (IEnumerable<Qw3.kwG>)null);
			emptyPanel.PYL2(new NrVy.prKz(16.0, 25.0, 16.0, 0.0));
			this.emptyStatePanel = emptyPanel;
			uC2.ImagePanel indicator = new uC2.ImagePanel(t7O.c77.empty_ix_indicator);
			sO9.UIBase indicatorHost = new sO9.UIBase(LayoutAlignment.Near, LayoutAlignment.Fit, default(NrVy.prKz));
			indicatorHost.Content = indicator;
			eCr.MCy hint = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(61914)), B7o.O78.cq50().EqHg(), AxStringAlignment.Center, AxStringAlignment.Center, ControlSize.Regular, true);
			hint.FF7y(fraD.xraI.qESJ(32452));
			this.emptyStatePanel.LYU6(new Qw3.kwG[]
			{
				indicatorHost,
				hint
			});
			this.eventsPanel.LYU6(new Qw3.kwG[]
			{
				this.addEventButton,
				this.eventsDropdown,
				this.emptyStatePanel
			});
		}

		/// <summary>
		/// Swaps the button for the dropdown and then calls mYSq on it. OnDropdownClosed reverses
		/// the swap.
		/// </summary>
		private void OnAddEventClick(object a, P57.H55 b)
		{
			this.addEventButton.Visible = false;
			this.eventsDropdown.Visible = true;
			this.eventsDropdown.mYSq();
		}

		/// <summary>
		/// Fills the dropdown on each opening. EYSk runs first, and nothing more happens when no
		/// object is loaded. The editor's d7g5() decides whether every item gets a help link.
		/// Event-type sections come first, then raised events. Any item whose event the object
		/// already has is marked unavailable with kOos(false).
		/// </summary>
		private void OnDropdownOpening(object a, B5z.g5l b)
		{
			this.eventsDropdown.EYSk();
			if (this.BjAx() == null)
			{
				return;
			}
			bool flag = this.MjAR().d7g5();
			if (FHt.jHD.L2ec<IxEventType>(this.BjAx().bg16()))
			{
				this.AddEventSections(this.BjAx().bg16(), flag);
			}
			IEnumerable<IxRaisedEventInfo> enumerable = this.BjAx().Hg1x();
			if (!FHt.jHD.L2ec<IxRaisedEventInfo>(enumerable))
			{
				return;
			}
			foreach (IxRaisedEventInfo ixRaisedEventInfo in enumerable)
			{
				// The object's owner is cast to ReferenceDiagramObject for each raised event, so
				// raised events assume such an owner. The cast throws otherwise.
				ReferenceDiagramObject referenceDiagramObject = (ReferenceDiagramObject)this.BjAx().Ig1J();
				Guid referredPackageId = referenceDiagramObject.ReferredPackageId;
				string friendlyTypeName = referenceDiagramObject.FriendlyTypeName;
				VnB.VZ9 vz = new VnB.VZ9(ixRaisedEventInfo.Name, friendlyTypeName, referredPackageId, ixRaisedEventInfo.RaisedEventInfoId, flag);
				vz.sOo9(new EventHandler<M52.L5O<VnB.VZ9>>(this.OnRaisedEventItemClick));
				this.eventsDropdown.zYS4(vz);
				if (this.BjAx().egeP(referredPackageId, ixRaisedEventInfo.RaisedEventInfoId) != null)
				{
					vz.kOos(false);
				}
			}
		}

		/// <summary>
		/// IxEvent.GetIxSections groups the event types for this owner into named sections, and
		/// each section is added in the order returned.
		/// </summary>
		private void AddEventSections(IEnumerable<IxEventType> a, bool b)
		{
			gR7.TR5 owner = this.BjAx().Ig1J();
			foreach (KeyValuePair<string, IEnumerable<IxEventType>> keyValuePair in IxEvent.GetIxSections(a, owner))
			{
				this.AddEventSection(owner, keyValuePair.Key, keyValuePair.Value, b);
			}
		}

		/// <summary>
		/// The list copy lets the emptiness test run without enumerating c twice. An empty section
		/// returns before its header is added, so no header appears without items. Each type is
		/// checked with empty package and event ids to see whether it already exists.
		/// </summary>
		private void AddEventSection(gR7.TR5 a, string b, IEnumerable<IxEventType> c, bool d)
		{
			List<IxEventType> list = FHt.jHD.c2ed<IxEventType>(c);
			if (!FHt.jHD.F2en<IxEventType>(list))
			{
				return;
			}
			this.eventsDropdown.zYS4(wWE.mWT.tYSx(DfF.nf1.i2JE(b)));
			foreach (IxEventType ixEventType in list)
			{
				VnB.VZ9 item = new VnB.VZ9(ixEventType, d, a);
				item.sOo9(new EventHandler<M52.L5O<VnB.VZ9>>(this.OnEventItemClick));
				this.eventsDropdown.zYS4(item);
				if (this.BjAx().rgex(ixEventType, default(Guid), default(Guid)) != null)
				{
					item.kOos(false);
				}
			}
		}

		/// <summary>
		/// A null selection is ignored after WYST. HOoo is set only by the raised-event
		/// constructor, so those items send their event id to W7gY. All others send their event
		/// type to k7gq. VYSu runs only after a real selection.
		/// </summary>
		private void OnDropdownItemSelected(object a, B5z.g5l b)
		{
			this.eventsDropdown.WYST();
			if (b.GqF3() == null)
			{
				return;
			}
			VnB.VZ9 vz = (VnB.VZ9)b.GqF3();
			if (!vz.HOoo)
			{
				this.MjAR().k7gq(vz.GOoQ);
			}
			else
			{
				this.MjAR().W7gY(vz.iOoK);
			}
			this.eventsDropdown.VYSu();
		}

		/// <summary>
		/// Restores the add-event button whenever the dropdown closes, however it was closed.
		/// </summary>
		private void OnDropdownClosed(object a, EventArgs b)
		{
			this.addEventButton.Visible = true;
			this.eventsDropdown.Visible = false;
		}

		public IEnumerable<FRF.sR1> hjAU()
		{
			return this.selectedElements;
		}

		/// <summary>
		/// Nothing changes when y2e4 reports that a matches the stored selection. A null a always
		/// resets. The input is copied into a new list, so later changes by the caller do not reach
		/// this panel, and null becomes an empty list. The editor's XFwo().C7nK() runs before the
		/// panel is refreshed.
		/// </summary>
		public void NjAQ(IEnumerable<FRF.sR1> a)
		{
			if (a == null || !FHt.jHD.y2e4<FRF.sR1>(this.selectedElements, a, true))
			{
				List<FRF.sR1> list = (a != null) ? FHt.jHD.c2ed<FRF.sR1>(a) : null;
				this.selectedElements = list ?? new List<FRF.sR1>();
				this.MjAR().XFwo().C7nK();
				this.UpdateEventsPanel();
			}
		}

		/// <summary>
		/// The title depends on having both an object and at least one selected element. A vector
		/// shape gets a fixed text. Any other element gets its upper-cased type name plus a
		/// localized suffix, so a type named Button shows as BUTTON followed by that suffix. The
		/// header and MjAB are shown only when the object has event types or raised events.
		/// </summary>
		private void UpdateEventsPanel()
		{
			if (this.BjAx() != null && FHt.jHD.F2en<FRF.sR1>(this.hjAU()))
			{
				if (FHt.jHD.First<FRF.sR1>(this.hjAU()) is VectorShape)
				{
					this.UjA3().Text = DfF.nf1.i2JE(fraD.xraI.qESJ(62100));
				}
				else
				{
					this.UjA3().Text = FHt.jHD.First<FRF.sR1>(this.hjAU()).FriendlyTypeName.ToUpper() + DfF.nf1.i2JE(fraD.xraI.qESJ(62140));
				}
			}
			else
			{
				this.UjA3().Text = DfF.nf1.i2JE(fraD.xraI.qESJ(62170));
			}
			if (this.BjAx() != null && (FHt.jHD.L2ec<IxEventType>(this.BjAx().bg16()) || FHt.jHD.L2ec<IxRaisedEventInfo>(this.BjAx().Hg1x())))
			{
				this.kjAS().Visible = true;
				this.eventsDropdown.DYFa(DfF.nf1.i2JE(fraD.xraI.qESJ(62208)));
				if (this.MjAB != null)
				{
					this.MjAB.Visible = true;
				}
			}
			else
			{
				this.kjAS().Visible = false;
				if (this.MjAB != null)
				{
					this.MjAB.Visible = false;
				}
			}
			// The common-events refresh is gated on showCommonEvents because commonEventsPanel is
			// null otherwise.
			this.UpdateEmptyState();
			if (this.showCommonEvents)
			{
				this.RefreshCommonEvents();
			}
		}

		/// <summary>
		/// Runs only for a visible events panel and a selection of at most one element. It calls
		/// yY3a on the events panel, then ManualDrag on the add-event button.
		/// </summary>
		public void SjAn()
		{
			if (!this.eventsPanel.Visible)
			{
				return;
			}
			IEnumerable<FRF.sR1> elements = this.hjAU();
			// An empty selection still passes; only null or two or more elements stop here.
			if (elements == null || FHt.jHD.Count(elements) >= 2)
			{
				return;
			}
			this.yY3a(this.eventsPanel);
			this.addEventButton.ManualDrag();
		}

		/// <summary>
		/// Clears the panel with oFSc and rebuilds it only for exactly one selected element. The
		/// click button goes first when InsertLink's echZ() is true, then one button for each
		/// common event of that element. Each button is highlighted when the editor is not empty
		/// and is wired to rjAe. The label and panel stay visible only while the panel has
		/// children.
		/// </summary>
		private void RefreshCommonEvents()
		{
			if (!this.eventsPanel.Visible)
			{
				return;
			}
			this.commonEventsPanel.oFSc();
			if (FHt.jHD.Count(this.hjAU()) == 1)
			{
				FRF.sR1 element = FHt.jHD.First<FRF.sR1>(this.hjAU());
				if (this.Client.KF3R().InsertLink.echZ())
				{
					this.commonEventsPanel.lYUx(this.HjAk(), true);
				}
				foreach (ValueTuple<IxEventType, string> commonEvent in element.bg7M())
				{
					VnB.jZR button = new VnB.jZR(commonEvent, null);
					button.EOoF(!this.MjAR().IsEmpty);
					this.commonEventsPanel.lYUx(button, true);
					button.eYmH(new EventHandler<P57.H55>(this.rjAe));
				}
			}
			bool hasButtons = FHt.jHD.F2en<Qw3.kwG>(this.commonEventsPanel);
			this.commonEventsPanel.Visible = hasButtons;
			this.commonEventsLabel.Visible = hasButtons;
		}

		/// <summary>
		/// Null in the common-events layout, where there is no empty state. Otherwise the hint
		/// shows only when the editor's oTT() is 0.
		/// </summary>
		private void UpdateEmptyState()
		{
			if (this.emptyStatePanel == null)
			{
				return;
			}
			this.emptyStatePanel.Visible = (this.MjAR().oTT() == 0);
		}

		/// <summary>
		/// Sets the client's InsertLink value to true.
		/// </summary>
		private void OnClickEventButtonClick(object a, P57.H55 b)
		{
			this.Client.KF3R().InsertLink.Info.Value = true;
		}

		/// <summary>
		/// Raised by an item's help link rather than by selecting it. The dropdown gets WYST, then
		/// the editor receives cgeT's result for the item's event type, with true.
		/// </summary>
		private void OnEventItemClick(object a, M52.L5O<VnB.VZ9> b)
		{
			this.eventsDropdown.WYST();
			this.MjAR().z7gy(this.BjAx().cgeT(b.GqF3().GOoQ), true);
		}

		/// <summary>
		/// Same as OnEventItemClick, but the lookup uses the item's package id and raised-event id
		/// through BgeZ.
		/// </summary>
		private void OnRaisedEventItemClick(object a, M52.L5O<VnB.VZ9> b)
		{
			this.eventsDropdown.WYST();
			VnB.VZ9 vz = b.GqF3();
			this.MjAR().z7gy(this.BjAx().BgeZ(vz.UOof, vz.iOoK), true);
		}

		/// <summary>
		/// Receives the 50-unit element from the constructor and whatever ujkB inserts.
		/// </summary>
		protected readonly cwp.AwM QjAf;

		/// <summary>
		/// Holds eventsPanel once the constructor has built it.
		/// </summary>
		protected readonly cwp.AwM fjAT;

		/// <summary>
		/// Weak event raised on every editor change; IjAh and xjAo manage its handlers.
		/// </summary>
		private readonly EventHelpers.WeakEvent changedHandlers;

		private readonly iej.eew client;

		private readonly Mkh.gkk interactionEditor;

		private readonly Quaratia.Controls.SectionHeading titleLabel;

		private readonly cwp.AwM headerPanel;

		private readonly Qw3.kwG footerElement;

		public sWC.MWO cjAH;

		private cwp.AwM eventsPanel;

		private cwp.AwM commonEventsPanel;

		private sWC.MWO addEventButton;

		private readonly bool showCommonEvents;

		private Qw3.kwG spacerElement;

		/// <summary>
		/// Optional and set from outside; visibility follows the header and its enabled state
		/// follows ReadOnly, with a null check each time.
		/// </summary>
		public Ywq.Gwu MjAB;

		private VnB.jZR clickEventButton;

		private MWv.HWh eventsDropdown;

		private eCr.MCy commonEventsLabel;

		private cwp.AwM emptyStatePanel;

		/// <summary>
		/// Replaced by NjAQ with a private copy, or an empty list when given null.
		/// </summary>
		private List<FRF.sR1> selectedElements;

		/// <summary>
		/// Rounded button used for the click-event and common-event entries. It carries either a
		/// style state or a common-event tuple, plus a highlighted flag that callers set.
		/// </summary>
		public class jZR : Ywq.Gwu
		{
			public bool kOo3()
			{
				return this.highlighted;
			}

			public void EOoF(bool a)
			{
				this.highlighted = a;
			}

			/// <summary>
			/// Every public constructor chains here for the 7.0 corner radius and 23.0 height.
			/// </summary>
			private jZR()
			{
				base.CornerRadius = 7.0;
				this.Height = 23.0;
			}

			/// <summary>
			/// The text is looked up in HOo4, so a style state outside its six entries throws
			/// KeyNotFoundException.
			/// </summary>
			public jZR(Quaratia.Platform.ObjectPersistanceContext.IxStyleState a) : this()
			{
				this.VOo5 = a;
				this.Text = VnB.jZR.HOo4[this.VOo5] + DfF.nf1.i2JE(fraD.xraI.qESJ(202894));
			}

			/// <summary>
			/// An explicit a replaces the composed text. Otherwise the text joins the event type's
			/// note, a separator and the tuple's string passed through eIre.
			/// </summary>
			public jZR(ValueTuple<IxEventType, string> commonIx, string a = null) : this()
			{
				this.cOoy = commonIx;
				this.Text = a ?? (IxEvent.GetNoteByEventType(this.cOoy.Item1, false) + fraD.xraI.qESJ(202924) + llg.GlS.yrhl.eIre(this.cOoy.Item2));
			}

			public override bool NFNU()
			{
				return false;
			}

			/// <summary>
			/// Calls WYUT(false, false) after the base handler.
			/// </summary>
			protected override void NFd4(EventArgs a)
			{
				base.NFd4(a);
				this.WYUT(false, false);
			}

			/// <summary>
			/// Draws a rectangle path over CYQ8() with radius 3.0 and a 1.0 border. The hover fill
			/// appears only when FYQh() and yYLP() are both true, and yYLP() also picks the border
			/// and text colours. Text is centred and trimmed at word boundaries.
			/// </summary>
			public override void OnPaint(N7s.v7P a)
			{
				base.OnPaint(a);
				ShapeGeometry.ShapePath pen = ShapeGeometry.ShapePath.Rectangle(this.CYQ8(), 3.0, new NrVy.prKz?(new NrVy.prKz(1.0)), BoxModel.BorderBox, Position.All);
				if (this.FYQh() && this.yYLP())
				{
					XrKJ.WrKo hoverColor = hOX.TOf.Uqam().ButtonMouseoverColor;
					a.OqSN().kFQ9(hoverColor.mnQn(), pen);
				}
				XrKJ.WrKo borderColor = this.yYLP() ? hOX.TOf.Uqam().MediumUiColor : hOX.TOf.Uqam().iqdp();
				a.OqSN().yF5q(borderColor.cnQc(1.0), pen);
				TextFormatting.TextFormat sf = new TextFormatting.TextFormat(AxStringAlignment.Near, AxStringAlignment.Near, AxStringTrimming.None, Quaratia.Platform.Drawing.AxStringFormatFlags.None)
				{
					HorizontalAlignment = AxStringAlignment.Center,
					VerticalAlignment = AxStringAlignment.Center,
					Trimming = AxStringTrimming.Word
				};
				XrKJ.WrKo textColor = this.yYLP() ? hOX.TOf.Uqam().MediumTextColor : hOX.TOf.Uqam().DisabledTextColor;
				a.OqSN().FFQe(this.Text, hOX.TOf.Current.EqHg(), textColor.mnQn(), this.CYQ8(), sf);
			}

			/// <summary>
			/// Fills HOo4 with localized names for six style states; the style-state constructor
			/// reads this table.
			/// </summary>
			static jZR()
			{
				Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, string> names = new Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, string>();
				names.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver, DfF.nf1.i2JE(fraD.xraI.qESJ(202934)));
				names.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown, DfF.nf1.i2JE(fraD.xraI.qESJ(202956)));
				names.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected, DfF.nf1.i2JE(fraD.xraI.qESJ(85536)));
				names.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled, DfF.nf1.i2JE(fraD.xraI.qESJ(85516)));
				names.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Focused, DfF.nf1.i2JE(fraD.xraI.qESJ(202978)));
				names.Add(Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Hint, DfF.nf1.i2JE(fraD.xraI.qESJ(86336)));
				jZR.HOo4 = names;
			}

			public readonly Quaratia.Platform.ObjectPersistanceContext.IxStyleState VOo5;

			public readonly ValueTuple<IxEventType, string> cOoy;

			private bool highlighted;

			public static readonly Dictionary<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, string> HOo4;
		}

		/// <summary>
		/// Dropdown row in one of four kinds. A raised event has HOoo and its ids, a style state
		/// has XOoL, and an event type has GOoQ. A header, made through fOod, has MOoT and is
		/// always unavailable.
		/// </summary>
		public class VZ9 : GridDefinitions.GridDefinition
		{
			public override string Text
			{
				get
				{
					return this.label.Text;
				}
			}

			public bool EOo6()
			{
				return this.available;
			}

			/// <summary>
			/// Availability is stored and pushed to the lYJk property, and the label switches
			/// between two style strings. Every constructor sets label before it can call this.
			/// </summary>
			public void kOos(bool a)
			{
				this.available = a;
				Quaratia.Platform.Controls.ControlExtensions.SetProperty<bool>(this, wWE.mWT.lYJk, this.available);
				this.label.FF7y(this.available ? fraD.xraI.qESJ(53154) : fraD.xraI.qESJ(53190));
			}

			public override orKY.DrKi Font
			{
				get
				{
					return base.Font;
				}
				// Skips equal values; otherwise the font is passed to the label and to the help
				// link when one exists.
				set
				{
					if (base.Font == value)
					{
						return;
					}
					base.Font = value;
					this.label.Font = value;
					if (this.helpLink != null)
					{
						this.helpLink.Font = value;
					}
				}
			}

			/// <summary>
			/// Raised-event item: HOoo marks it so OnDropdownItemSelected sends iOoK to the editor.
			/// The tooltip combines the event name and the type name.
			/// </summary>
			public VZ9(string a, string b, Guid c, Guid d, bool e)
			{
				this.HOoo = true;
				this.iOoK = d;
				this.UOof = c;
				this.label = new eCr.MCy(a, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				this.ToolTip = IxEvent.GetRaisedEventToolTip(a, b);
				this.BuildLayout(e);
			}

			public VZ9(Quaratia.Platform.ObjectPersistanceContext.IxStyleState a, bool b, gR7.TR5 c)
			{
				this.XOoL = true;
				this.SOoh = a;
				this.label = new eCr.MCy(tAp.uAM.ejb0[a], null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				this.ToolTip = tAp.uAM.KjbZ(a, c);
				this.BuildLayout(b);
			}

			/// <summary>
			/// Passing a project-typed owner (E92.f9C) to GetNoteByEventType changes the label
			/// text.
			/// </summary>
			public VZ9(IxEventType a, bool b, gR7.TR5 c)
			{
				bool isProject = c is E92.f9C;
				this.GOoQ = a;
				this.label = new eCr.MCy(IxEvent.GetNoteByEventType(a, isProject), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
				this.ToolTip = IxEvent.GetEventTypeDescription(a, c);
				this.BuildLayout(b);
			}

			/// <summary>
			/// Builds a header row from a string key and marks it with WithMarker.
			/// </summary>
			public static VnB.VZ9 fOod(object a)
			{
				return sCQ.KCm.WithMarker<VnB.VZ9>(new VnB.VZ9((string)a));
			}

			protected VZ9(string a)
			{
				this.label = wWE.mWT.tYSx(DfF.nf1.i2JE(a));
				this.MOoT = true;
				this.kOos(false);
				this.BuildLayout(false);
			}

			/// <summary>
			/// Header rows use one star row and one star column. Other rows use a fit row with star
			/// and fit columns, so the label fills the width and the help link sits in the fitted
			/// column. The minimum size is the label's KqBK() size widened by 20. The help link is
			/// added only when a is true.
			/// </summary>
			private void BuildLayout(bool a)
			{
				if (this.MOoT)
				{
					this.qYrN(new GridSizing.GridSize[]
					{
						GridSizing.GridSize.Star
					});
					this.CYrC(new GridSizing.GridSize[]
					{
						GridSizing.GridSize.Star
					});
				}
				else
				{
					this.qYrN(new GridSizing.GridSize[]
					{
						GridSizing.GridSize.Fit
					});
					this.CYrC(new GridSizing.GridSize[]
					{
						GridSizing.GridSize.Star,
						GridSizing.GridSize.Fit
					});
				}
				this.PYL2(new NrVy.prKz(0.0, 1.0));
				this.LYL7(this.label.KqBK() + new xrnm.wrnp(20.0, 0.0));
				this.Height = this.fYLJ();
				this.lYUx(this.label, true);
				if (!a)
				{
					return;
				}
				this.helpLink = new VnB.HelpLinkLabel(DfF.nf1.i2JE(fraD.xraI.qESJ(20994)));
				this.helpLink.eYmH(new EventHandler<P57.H55>(this.OnHelpLinkClick));
				sO9.UIBase host = new sO9.UIBase(LayoutAlignment.Far, LayoutAlignment.Far, default(NrVy.prKz))
				{
					VerticalAlignment = LayoutAlignment.Center,
					HorizontalAlignment = LayoutAlignment.Fit,
					Content = this.helpLink
				};
				this.lYUx(host, true);
			}

			/// <summary>
			/// Handlers receive the item itself in the event args. OnHelpLinkClick raises this
			/// event.
			/// </summary>
			public void sOo9(EventHandler<M52.L5O<VnB.VZ9>> a)
			{
				this.clicked.Add(a, true);
			}

			public void sOom(EventHandler<M52.L5O<VnB.VZ9>> a)
			{
				this.clicked.Remove(a);
			}

			private void OnHelpLinkClick(object a, P57.H55 b)
			{
				this.clicked.Raise(this, new M52.L5O<VnB.VZ9>(this));
			}

			public readonly IxEventType GOoQ;

			public readonly bool XOoL;

			public readonly Quaratia.Platform.ObjectPersistanceContext.IxStyleState SOoh;

			public readonly bool HOoo;

			public readonly Guid iOoK;

			public readonly Guid UOof;

			public readonly bool MOoT;

			private readonly eCr.MCy label;

			private VnB.HelpLinkLabel helpLink;

			private bool available;

			private readonly WeakEvents.WeakEvent<M52.L5O<VnB.VZ9>> clicked = new WeakEvents.WeakEvent<M52.L5O<VnB.VZ9>>();
		}

		/// <summary>
		/// Label drawn over a button background whose state follows focus, capture, hover and
		/// enabled state. GFvf and bFrM toggle jYQP and call WYUT.
		/// </summary>
		private class HelpLinkLabel : eCr.MCy
		{
			public HelpLinkLabel(string a) : base(a, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
			{
			}

			public override void GFvf(K7T.C7v a)
			{
				this.jYQP(true);
				this.WYUT(false, false);
				base.GFvf(a);
			}

			public override void bFrM(K7T.C7v a)
			{
				this.jYQP(false);
				this.WYUT(false, false);
				base.bFrM(a);
			}

			protected override void NFd4(EventArgs a)
			{
				this.WYUT(false, false);
				base.NFd4(a);
			}

			/// <summary>
			/// Render state starts as Normal and gains a flag for each condition; for example, a
			/// hovered and enabled link paints as Normal plus MouseOver. The background is drawn
			/// over CYQ8() plus 3.0 with empty text, and then base.OnPaint draws the label text on
			/// top.
			/// </summary>
			public override void OnPaint(N7s.v7P a)
			{
				lrbk.FrbA graphics = a.OqSN();
				ButtonRenderState rfw = ButtonRenderState.Normal;
				if (this.CYhI())
				{
					rfw |= ButtonRenderState.Focused;
				}
				if (this.CYQZ())
				{
					rfw |= ButtonRenderState.Capture;
				}
				if (this.FYQh())
				{
					rfw |= ButtonRenderState.MouseOver;
				}
				if (!this.yYLP())
				{
					rfw |= ButtonRenderState.Disabled;
				}
				g7i.Q7X info = new g7i.Q7X();
				info.PqsL(ControlContext.Form);
				info.Pqsx(ControlType.Button);
				info.State = l50.i5Q.gq3g(rfw);
				info.Iqsw(this.CYQ8() + 3.0);
				info.Text = "";
				hOX.TOf.sqMB(graphics, info, false, 2.0, null, null);
				base.OnPaint(a);
			}
		}
	}
}
