/*
 * Shows one document's team check-in state in a grid panel with a split action button and a
 * drop-down of team commands. A client is attached through the Client property. ic4v then loads a
 * document by id, rebuilds the state icon and text, and picks the button's default action. It
 * reloads itself whenever the document, the client's document set or the team repository reports a
 * change. Button clicks and menu items all go through RunAction. RunAction raises a cancelable
 * starting event, calls the matching team operation and raises a completion event when that
 * operation returns true.
 */
using System;
using System.Collections.Generic;

using Quaratia.Client.Common.Team;
using Quaratia.Platform;

namespace qc4h
{
	/// <summary>
	/// Two grid size lists are set in the constructor: a single fixed 34 entry, and a flexible
	/// entry followed by a fixed entry as wide as the action button.
	/// </summary>
	public class Dc4m : WUWq.GridDefinition
	{
		private readonly ActionMenu actionMenu;
		/// <summary>
		/// Guid.Empty means no document is shown; refresh handlers and DetachDocument skip their
		/// work in that case.
		/// </summary>
		private Guid documentId;
		private readonly ActionButton actionButton;
		private nUd5.yUdP documentNameLabel;
		private rVnT.aVnH client;
		/// <summary>
		/// Readonly and set to false in the constructor, so only that assignment decides whether
		/// OnPaint draws the bottom line.
		/// </summary>
		private readonly bool showBottomBorder;
		/// <summary>
		/// Handlers here receive a J15P before any team operation runs; if one makes q154() return
		/// true, RunAction stops.
		/// </summary>
		private readonly lIy9.WeakEvent<O155.J15P> actionStartingHandlers;
		private readonly pIyO.SimpleWeakEvent checkedInHandlers;
		private readonly pIyO.SimpleWeakEvent checkedOutHandlers;
		private readonly pIyO.SimpleWeakEvent changesReceivedHandlers;

		public bool Nc4l()
		{
			return this.showBottomBorder;
		}

		public Dc4m()
		{
			dLvA.DLvO.MTTr();
			this.actionStartingHandlers = new lIy9.WeakEvent<O155.J15P>();
			this.checkedInHandlers = new pIyO.SimpleWeakEvent();
			this.checkedOutHandlers = new pIyO.SimpleWeakEvent();
			this.changesReceivedHandlers = new pIyO.SimpleWeakEvent();
			this.showBottomBorder = false;
			// The width must be set before the grid sizes below, because the second fixed size
			// copies actionButton.Width (100).
			ActionButton button = new ActionButton();
			button.Width = 100d;
			button.KO99(new BAW8.BoundingBox(0d, 7d, 10d, 7d));
			button.Action = CheckInAction.CheckIn;
			button.Owner = this;
			this.actionButton = button;
			this.actionMenu = new ActionMenu(this);
			// Keeps the button's IsActive look in step with whether the drop-down is open.
			this.actionMenu.VisibleChanged += new EventHandler(this.OnActionMenuVisibleChanged);
			this.DLlo(lLQ0.ELQe.ULf1(30244));
			this.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 5d));
			this.bUWD(new iU02.GridSize[]
			{
				iU02.GridSize.Fixed(34d, double.MinValue)
			});
			this.iUWR(new iU02.GridSize[]
			{
				iU02.GridSize.VUWy,
				iU02.GridSize.Fixed(this.actionButton.Width, double.MinValue)
			});
		}

		private void OnActionMenuVisibleChanged(object sender, EventArgs e)
		{
			if (this.actionButton != null)
			{
				this.actionButton.IsActive = this.actionMenu.Visible;
			}
		}

		/// <summary>
		/// Client is the source of every lookup in this class. Documents come from hLn7().gODS and
		/// team state from QLna().Team, so most methods assume it is non-null.
		/// </summary>
		public rVnT.aVnH Client
		{
			get
			{
				return this.client;
			}
			set
			{
				// Before the new client is stored, the menu and both handlers are unhooked from
				// the old one. A client swap therefore never leaves this panel listening to two
				// clients.
				if (this.client != null)
				{
					this.client.XLn4().Remove(this.actionMenu);
					this.client.QLna().Eyo3(new EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
					this.Client.QLna().Team.r1XC(new EventHandler<uymb.jymj>(this.OnTeamRepositoryUpdated));
				}
				this.client = value;
				if (this.client != null)
				{
					this.client.XLn4().Add(this.actionMenu);
					this.client.QLna().EyoY(new EventHandler<V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction>>(this.OnDocumentChanged));
					this.Client.QLna().Team.t1XD(new EventHandler<uymb.jymj>(this.OnTeamRepositoryUpdated));
				}
			}
		}

		/// <summary>
		/// Reloads only when O1XW() holds and the event's Rymi reports the currently shown document
		/// id.
		/// </summary>
		private void OnTeamRepositoryUpdated(object sender, uymb.jymj e)
		{
			if (this.Client.QLna().Team.O1XW() && e.Rymi(this.documentId))
			{
				this.ic4v(this.documentId);
			}
		}

		/// <summary>
		/// DetachDocument still needs Client to look the document up, so it runs before Client is
		/// set to null. Clearing Client then removes the menu and unhooks the client handlers.
		/// </summary>
		public override void Dispose()
		{
			base.Dispose();
			this.DetachDocument();
			this.actionMenu.Dispose();
			this.Client = null;
			MIyr.MemoryCollector.SuppressFinalize(this);
		}

		/// <summary>
		/// Any document change on the client triggers a full reload of the shown document while
		/// O1XW() holds and an id is set.
		/// </summary>
		private void OnDocumentChanged(object sender, V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
		{
			if (this.Client.QLna().Team.O1XW() && this.documentId != Guid.Empty)
			{
				this.ic4v(this.documentId);
			}
		}

		/// <summary>
		/// Rebuilds the panel for document a, and returns early on a null client or an empty id.
		/// The modified handler is detached from the previous document before the id is replaced.
		/// If the lookup then fails, the new id stays stored but nothing is rebuilt.
		/// </summary>
		public void ic4v(Guid a)
		{
			if (this.Client == null)
			{
				return;
			}
			if (a == Guid.Empty)
			{
				return;
			}
			this.DetachDocument();
			this.documentId = a;
			uOlo.mOlh document = this.Client.hLn7().gODS(a);
			if (document == null)
			{
				return;
			}
			this.jLpp();
			// OnDocumentModified calls back into this method, so every modification detaches and
			// reattaches this handler and rebuilds all controls.
			document.AOaq(new EventHandler(this.OnDocumentModified));
			CyeG.Rye3 state = this.Client.QLna().Team.L10d(a);
			// The default button action is CheckIn when cyeD() is true and CheckOut otherwise. The
			// same cyeD() flag enables the CheckIn menu item in ShowMenu.
			this.actionButton.Action = state.cyeD() ? CheckInAction.CheckIn : CheckInAction.CheckOut;
			string documentName = bOe7.NOek.fOeR(document.fOl5());
			// The name is cut at the first '('. For example, "Plan (v2)" becomes "Plan " with its
			// trailing space kept.
			int index = documentName.IndexOf('(');
			if (index != -1)
			{
				documentName = documentName.Substring(0, index);
			}
			nUd5.yUdP captionLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(""), B12G.C123.v128().iUY9().GAo7(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			captionLabel.KO99(new BAW8.BoundingBox(10d, 0d, 7d, 0d));
			BUaS.PUaZ documentIcon = new BUaS.PUaZ();
			documentIcon.MUkO(new global::Geometry.Size2D(10d, 13d));
			documentIcon.aUk9(global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PrepareImage(pU1q.HU1M.generation, "", 0, true));
			documentIcon.dUaa(false);
			documentIcon.SUa2(false);
			string title = document.SOlJ();
			nUd5.yUdP nameLabel = new nUd5.yUdP(title, B12G.C123.v128().iUY9(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			nameLabel.Trimming = AxStringTrimming.EllipsisCharacter;
			// Stored so OnResize can refit this label's width to the grid later.
			this.documentNameLabel = nameLabel;
			new hOM0.wOMe(false, 5d, false, new XOFN.YOFg[]
			{
				documentIcon,
				this.documentNameLabel
			});
			nUd5.yUdP stateCaptionLabel = new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(205732)), B12G.C123.v128().iUY9().GAo7(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			stateCaptionLabel.KO99(new BAW8.BoundingBox(0d, 0d, 4d, 0d));
			BUaS.PUaZ stateIcon = new BUaS.PUaZ();
			stateIcon.dUaa(false);
			stateIcon.SUa2(false);
			stateIcon.aUk9(global::Quaratia.Client.DiagramEditing.Helpers.ReadWriteHelpers.PrepareImage(gUig.yUir.Current.VUBn(state.Syew()), "", 0, true));
			string stateText = "";
			// The first matching condition wins. Gyee, iyeZ and qyeu share one unformatted string,
			// while the next three branches insert the document title. If no condition matches,
			// the label stays empty.
			if (state.Gyee() || state.iyeZ() || state.qyeu())
			{
				stateText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(205750));
			}
			else if (state.tyeh())
			{
				stateText = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(205776), new object[] { title });
			}
			else if (state.LyeQ())
			{
				stateText = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(205800), new object[] { title });
			}
			else if (state.OyeW())
			{
				stateText = AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(205836), new object[] { title });
			}
			nUd5.yUdP stateLabel = new nUd5.yUdP(stateText, B12G.C123.v128().iUY9(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			hOM0.wOMe statePanel = new hOM0.wOMe(false, 3d, false, new XOFN.YOFg[]
			{
				stateIcon,
				stateLabel
			});
			statePanel.KO99(new BAW8.BoundingBox(0d, 0d, 15d, 0d));
			// Only the state panel and the action button are passed to WOFX.
			this.WOFX(new XOFN.YOFg[]
			{
				statePanel,
				this.actionButton
			});
		}

		/// <summary>
		/// Looks the current document up again by id, because no document reference is kept between
		/// calls.
		/// </summary>
		private void DetachDocument()
		{
			if (this.documentId != Guid.Empty)
			{
				uOlo.mOlh document = this.Client.hLn7().gODS(this.documentId);
				if (document != null)
				{
					document.HOaL(new EventHandler(this.OnDocumentModified));
				}
			}
		}

		private void OnDocumentModified(object sender, EventArgs e)
		{
			this.ic4v(this.documentId);
		}

		/// <summary>
		/// Clears the id without calling DetachDocument, then shows a single placeholder label.
		/// After this, refresh events return early because the id is empty.
		/// </summary>
		public void Tc40()
		{
			this.documentId = Guid.Empty;
			this.jLpp();
			this.vOFS(new nUd5.yUdP(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(205860)), B12G.C123.v128().wUYA(), AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), true);
		}

		/// <summary>
		/// The line sits on the last pixel row and spans from x 0 to Width - 1.
		/// </summary>
		public override void OnPaint(f1JK.i1Ju a)
		{
			base.OnPaint(a);
			xAkU.PAk1 graphics = a.a1Jl();
			if (this.Nc4l())
			{
				graphics.GFgX(new AxShape.AxLinePen(gUig.yUir.zUBD().PrimaryBorderColor), 0d, this.Height - 1d, this.Width - 1d, this.Height - 1d);
			}
		}

		protected override void OnResize(m12L.X12q a)
		{
			base.OnResize(a);
			// The name label is resized only when yV7Q accepts the column collection and a
			// document has been loaded. Its width is the second column's size minus 20.
			if (eVaz.mVap.yV7Q<LUWj.GridLayoutPanel<XOFN.YOFg>.AM4k>(this.Columns))
			{
				if (this.documentNameLabel != null)
				{
					LUWj.GridLayoutPanel<XOFN.YOFg>.AM4k column = this.Columns[1];
					this.documentNameLabel.Width = column.Size - 20d;
				}
			}
		}

		/// <summary>
		/// Every button click and menu item ends here. If the document is no longer found, nothing
		/// happens and no event is raised.
		/// </summary>
		private void RunAction(CheckInAction action)
		{
			if (this.Client.hLn7().gODS(this.documentId) == null)
			{
				return;
			}
			List<Guid> ids = new List<Guid>();
			ids.Add(this.documentId);
			// The args start as false; a starting handler can cancel the operation by making
			// q154() true.
			O155.J15P startingArgs = new O155.J15P(false);
			this.RaiseActionStarting(startingArgs);
			if (startingArgs.q154())
			{
				return;
			}
			switch (action)
			{
				// CheckIn calls Pc8j with true; SendChanges below calls the same method with
				// false.
				case CheckInAction.CheckIn:
				{
					if (Lc8A.ic8O.Pc8j(this.Client, ids, true))
					{
						this.RaiseCheckedIn(EventArgs.Empty);
					}
					break;
				}
				case CheckInAction.CheckOut:
				{
					if (Lc8A.ic8O.Kc83(this.Client, ids))
					{
						this.RaiseCheckedOut(EventArgs.Empty);
					}
					break;
				}
				// A successful undo raises the checked-in event, not a separate one.
				case CheckInAction.UndoCheckOut:
				{
					if (Lc8A.ic8O.yc8t(this.Client, ids))
					{
						this.RaiseCheckedIn(EventArgs.Empty);
					}
					break;
				}
				// The result of Pc8j is ignored here, and no completion event is raised for
				// sending changes.
				case CheckInAction.SendChanges:
				{
					Lc8A.ic8O.Pc8j(this.Client, ids, false);
					break;
				}
				case CheckInAction.GetChanges:
				{
					if (Lc8A.ic8O.Ic8m(this.Client, ids))
					{
						this.RaiseChangesReceived(EventArgs.Empty);
					}
					break;
				}
			}
		}

		/// <summary>
		/// Runs CheckIn directly, whatever the button's current action is.
		/// </summary>
		public void Wc4X()
		{
			this.RunAction(CheckInAction.CheckIn);
		}

		/// <summary>
		/// Each add/remove pair wraps one of the four weak event lists; the Raise methods below
		/// fire them with this panel as the sender.
		/// </summary>
		public void fc4D(EventHandler<O155.J15P> a)
		{
			this.actionStartingHandlers.Add(a, true);
		}

		public void Oc4C(EventHandler<O155.J15P> a)
		{
			this.actionStartingHandlers.Remove(a);
		}

		public void Lc46(EventHandler a)
		{
			this.checkedInHandlers.Add(a, true);
		}

		public void Rc4P(EventHandler a)
		{
			this.checkedInHandlers.Remove(a);
		}

		public void Fc44(EventHandler a)
		{
			this.checkedOutHandlers.Add(a, true);
		}

		public void Bc48(EventHandler a)
		{
			this.checkedOutHandlers.Remove(a);
		}

		public void tc42(EventHandler a)
		{
			this.changesReceivedHandlers.Add(a, true);
		}

		public void cc4p(EventHandler a)
		{
			this.changesReceivedHandlers.Remove(a);
		}

		private void RaiseActionStarting(O155.J15P e)
		{
			this.actionStartingHandlers.Raise(this, e);
		}

		private void RaiseChangesReceived(EventArgs e)
		{
			this.changesReceivedHandlers.Raise(this, e);
		}

		private void RaiseCheckedIn(EventArgs e)
		{
			this.checkedInHandlers.Raise(this, e);
		}

		private void RaiseCheckedOut(EventArgs e)
		{
			this.checkedOutHandlers.Raise(this, e);
		}

		/// <summary>
		/// A split button. The left part runs the current Action, and the right part opens the
		/// owner's ActionMenu.
		/// </summary>
		private class ActionButton : YOL6.TOLR
		{
			private Dc4m owner;
			private CheckInAction action;
			private bool isActive;

			public ActionButton()
			{
				dLvA.DLvO.MTTr();
			}

			public Dc4m Owner
			{
				private get
				{
					return this.owner;
				}
				set
				{
					this.owner = value;
				}
			}

			/// <summary>
			/// Storing a new action also changes Text, which is derived from Action; COF6(false,
			/// false) is called after the value is stored.
			/// </summary>
			public CheckInAction Action
			{
				private get
				{
					return this.action;
				}
				set
				{
					this.action = value;
					this.COF6(false, false);
				}
			}

			public override string Text
			{
				get
				{
					return wc4t.qc4w.rc4d(this.Action);
				}
			}

			public bool IsActive
			{
				private get
				{
					return this.isActive;
				}
				set
				{
					this.isActive = value;
					this.COF6(false, false);
				}
			}

			protected override void cLWe(EventArgs a)
			{
				this.COF6(false, false);
				base.cLWe(a);
			}

			/// <summary>
			/// The split point is Width - 20 + WO9s().Width, with a 1-pixel dead band on each side.
			/// With Width 100 and WO9s().Width 4, x below 83 runs the action, x above 85 opens the
			/// menu, and clicks from 83 to 85 do nothing.
			/// </summary>
			protected override void GL0S(b14t.c14w a)
			{
				base.GL0S(a);
				global::Quaratia.Geometry.Vector2D point = a.g14h();
				if (point.X < this.Width - 20d + this.WO9s().Width - 1d)
				{
					this.Owner.RunAction(this.Action);
					return;
				}
				point = a.g14h();
				if (point.X > this.Width - 20d + this.WO9s().Width + 1d)
				{
					this.Owner.actionMenu.ShowMenu(this);
				}
			}

			public override void OnPaint(f1JK.i1Ju a)
			{
				base.OnPaint(a);
				xAkU.PAk1 graphics = a.a1Jl();
				// State flags are combined bitwise, so focus, capture, hover and disabled can all
				// apply at once.
				ButtonRenderState state = ButtonRenderState.Normal;
				gUig.yUir renderer = gUig.yUir.Current;
				if (this.tOHB())
				{
					state |= ButtonRenderState.Focused;
				}
				if (this.kOsP())
				{
					state |= ButtonRenderState.Capture;
				}
				if (this.YOs7())
				{
					state |= ButtonRenderState.MouseOver;
				}
				if (!this.CO95())
				{
					state |= ButtonRenderState.Disabled;
				}
				renderer.IUih(graphics, state, true, null, global::Quaratia.Geometry.Vector2D.Zero, this.wO9U(), ControlSize.Regular, ControlContext.Panel, renderer.IU3b(), this.IsActive, false);
				// Text bounds leave a 3-pixel left inset and reserve 18 pixels on the right. At
				// Width 100 and Height 34, that gives a text box of 82 by 30 starting at (3, 2).
				global::Geometry.Rect bounds = new global::Geometry.Rect(3d, 2d, this.Width - 14d - 4d, this.Height - 4d);
				FontServices.FontSpec font = B12G.C123.v128().TUYB();
				oABs.ColorBrush brush;
				// The same CO95() check that sets the Disabled flag also picks the text color:
				// primary text when true, medium text when false.
				if (this.CO95())
				{
					brush = new oABs.ColorBrush(gUig.yUir.zUBD().PrimaryTextColor);
				}
				else
				{
					brush = new oABs.ColorBrush(gUig.yUir.zUBD().MediumTextColor);
				}
				graphics.PFgp(this.Text, font, brush, bounds, EAnD.cAn7.TAnP());
			}
		}

		/// <summary>
		/// Owns the drop-down of five team commands. It is registered with the client's collection
		/// by the owner's Client setter and reports its visibility back through VisibleChanged.
		/// </summary>
		private class ActionMenu : tVny.YVnI, IDisposable
		{
			private lMoT.MMoH menu;
			private readonly pIyO.SimpleWeakEvent visibleChangedHandlers;

			public ActionMenu(Dc4m a)
			{
				dLvA.DLvO.MTTr();
				this.visibleChangedHandlers = new pIyO.SimpleWeakEvent();
				this.Owner = a;
				this.BuildMenu();
			}

			public event EventHandler VisibleChanged
			{
				add
				{
					this.visibleChangedHandlers.Add(value, true);
				}
				remove
				{
					this.visibleChangedHandlers.Remove(value);
				}
			}

			private void RaiseVisibleChanged(EventArgs e)
			{
				this.visibleChangedHandlers.Raise(this, e);
			}

			/// <summary>
			/// Reports false until BuildMenu has created the drop-down.
			/// </summary>
			public bool Visible
			{
				get
				{
					if (this.menu != null)
					{
						return this.menu.Visible;
					}
					return false;
				}
			}

			private global::Menus.MenuItem GetChangesItem { get; set; }

			private global::Menus.MenuItem CheckOutItem { get; set; }

			private global::Menus.MenuItem CheckInItem { get; set; }

			private global::Menus.MenuItem SendChangesItem { get; set; }

			private global::Menus.MenuItem UndoCheckOutItem { get; set; }

			private Dc4m Owner { get; set; }

			/// <summary>
			/// Drops the back reference to the owner; the menu itself is not torn down here.
			/// </summary>
			public void Dispose()
			{
				this.Owner = null;
				MIyr.MemoryCollector.SuppressFinalize(this);
			}

			/// <summary>
			/// The key, handler and command arrays are paired by index, so they must keep the same
			/// order. Each menu item then looks up its command by the same key through MMhC. The
			/// order in which items are displayed is set separately in AddItems below.
			/// </summary>
			private void BuildMenu()
			{
				string[] commandKeys = new string[]
				{
					lLQ0.ELQe.ULf1(101586),
					lLQ0.ELQe.ULf1(214248),
					lLQ0.ELQe.ULf1(214268),
					lLQ0.ELQe.ULf1(214296),
					lLQ0.ELQe.ULf1(214330)
				};
				EventHandler[] handlers = new EventHandler[]
				{
					new EventHandler(this.OnGetChangesClick),
					new EventHandler(this.OnCheckOutClick),
					new EventHandler(this.OnUndoCheckOutClick),
					new EventHandler(this.OnSendChangesClick),
					new EventHandler(this.OnCheckInClick)
				};
				CommandModel.Command[] commands = new CommandModel.Command[]
				{
					new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>()),
					new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>()),
					new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>()),
					new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>()),
					new ButtonCommands.ButtonCommand(null, null, Array.Empty<CommandModel.Shortcuts.CommandShortcut>())
				};
				for (int index = 0; index < handlers.Length; index++)
				{
					commands[index].OnFire += handlers[index];
				}
				// The commands must be registered under their keys before the menu items below
				// look them up.
				this.hLev().IMhD(HMfC.RMfD.rMfR(commandKeys, commands));
				global::Menus.MenuItem getChangesItem = new global::Menus.MenuItem(this.hLev().MMhC(lLQ0.ELQe.ULf1(101586)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(65272)), null);
				getChangesItem.Icon = pU1q.HU1M.team_get_changes_directory;
				this.GetChangesItem = getChangesItem;
				global::Menus.MenuItem checkOutItem = new global::Menus.MenuItem(this.hLev().MMhC(lLQ0.ELQe.ULf1(214248)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(65300)), null);
				checkOutItem.Icon = pU1q.HU1M.team_check_out;
				this.CheckOutItem = checkOutItem;
				this.UndoCheckOutItem = new global::Menus.MenuItem(this.hLev().MMhC(lLQ0.ELQe.ULf1(214268)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(65324)), null);
				global::Menus.MenuItem sendChangesItem = new global::Menus.MenuItem(this.hLev().MMhC(lLQ0.ELQe.ULf1(214296)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(65358)), null);
				sendChangesItem.Icon = pU1q.HU1M.team_send_changes_directory;
				this.SendChangesItem = sendChangesItem;
				global::Menus.MenuItem checkInItem = new global::Menus.MenuItem(this.hLev().MMhC(lLQ0.ELQe.ULf1(214330)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(65388)), null);
				checkInItem.Icon = pU1q.HU1M.team_check_in;
				this.CheckInItem = checkInItem;
				lMoT.MMoH dropDown = new lMoT.MMoH(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(214370)));
				dropDown.AddItems(new global::Menus.MenuItem[]
				{
					this.GetChangesItem,
					this.SendChangesItem,
					this.CheckOutItem,
					this.CheckInItem,
					this.UndoCheckOutItem
				});
				this.menu = dropDown;
				// Forwards the drop-down's own visibility change as this menu's VisibleChanged,
				// which drives the button's IsActive.
				this.menu.TMQX(new EventHandler(this.OnMenuVisibleChanged));
				this.hLev().MMh5(this.menu);
			}

			private void OnMenuVisibleChanged(object sender, EventArgs e)
			{
				this.RaiseVisibleChanged(e);
			}

			/// <summary>
			/// Each item is updated from a state queried by the document's PackageId, unlike ic4v,
			/// which queries by document id. If the document is not found, the menu is not shown.
			/// </summary>
			public void ShowMenu(XOFN.YOFg a)
			{
				uOlo.mOlh document = this.Client.hLn7().gODS(this.Owner.documentId);
				if (document != null)
				{
					CyeG.Rye3 state = this.Client.QLna().Team.J10B(document.PackageId);
					this.GetChangesItem.IMQF().oMvq(state.PyeP());
					this.CheckOutItem.IMQF().oMvq(state.Tyel());
					this.UndoCheckOutItem.IMQF().oMvq(state.ayek());
					this.CheckInItem.IMQF().oMvq(state.cyeD());
					this.SendChangesItem.IMQF().oMvq(state.iyeZ());
					a.NOFJ(this.menu);
				}
			}

			/// <summary>
			/// Each click handler maps one menu item to one CheckInAction on the owner.
			/// </summary>
			private void OnGetChangesClick(object sender, EventArgs e)
			{
				this.Owner.RunAction(CheckInAction.GetChanges);
			}

			private void OnCheckOutClick(object sender, EventArgs e)
			{
				this.Owner.RunAction(CheckInAction.CheckOut);
			}

			private void OnUndoCheckOutClick(object sender, EventArgs e)
			{
				this.Owner.RunAction(CheckInAction.UndoCheckOut);
			}

			private void OnCheckInClick(object sender, EventArgs e)
			{
				this.Owner.RunAction(CheckInAction.CheckIn);
			}

			private void OnSendChangesClick(object sender, EventArgs e)
			{
				this.Owner.RunAction(CheckInAction.SendChanges);
			}
		}
	}
}
