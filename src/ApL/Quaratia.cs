using System;
using System.Collections.Generic;
using System.Linq;
using mEc;

namespace ApL
{
	public class Fpt : hEL
	{
		private readonly CpD.SpI _panelController;

		/// <summary>
		/// Handler registered through eGLF in Subscribe; each controller change is forwarded to the
		/// window returned by D7NI as a call to Ok.
		/// </summary>
		private void OnControllerChanged(object sender, EventArgs e)
		{
			D7NI().Ok();
		}

		private void Subscribe()
		{
			D7NI().Shown += OnWindowShown;
			_panelController.eGLF(OnControllerChanged);
		}

		/// <summary>
		/// Mirrors Subscribe exactly, removing the Shown handler with -= and the controller handler
		/// with iGLS, so any handler added to Subscribe needs a matching removal here.
		/// </summary>
		private void Unsubscribe()
		{
			D7NI().Shown -= OnWindowShown;
			_panelController.iGLS(OnControllerChanged);
		}

		public override void Dispose()
		{
			// Handlers are detached before base.Dispose, so the window's Shown event no longer
			// holds a delegate to this instance once it is disposed.
			Unsubscribe();
			base.Dispose();
		}

		private void OnWindowShown(object sender, EventArgs e)
		{
			_panelController.pGQt();
		}
	}
}
namespace bp5
{
	public partial class epF
	{
		public partial class T8k : GridDefinitions.GridDefinition
		{
			/// <summary>
			/// SOHS hosts the popup that nOHE shows and MOHe hides, TOH5 supplies the search text,
			/// and NOHy is the list that is filled and searched.
			/// </summary>
			public readonly nWe.TWr SOHS;

			public readonly LTH.QTU TOH5;

			public readonly GSV.ESK NOHy;

			/// <summary>
			/// The three target buttons may be null; the Is...Visible helpers below treat null as
			/// hidden, so callers check through them before using a button.
			/// </summary>
			public sWC.MWO jOHJ;

			public sWC.MWO GOH4;

			public sWC.MWO vOHd;

			public override void OnPaint(N7s.v7P e)
			{
				base.OnPaint(e);
				lrbk.FrbA graphics = e.OqSN();
				// Take(Count - 1) draws a separator under every row except the last. With 4 rows,
				// lines go under rows 1 to 3; with no rows, Take(-1) yields nothing.
				using (IEnumerator<Qw3.kwG> enumerator = FYQI().Take(FYQI().Count() - 1).GetEnumerator())
				{
					while (enumerator.MoveNext())
					{
						Qw3.kwG row = enumerator.Current;
						// Line runs from x = 1 to Right - 1 along the row's bottom edge, in the
						// popup border colour.
						graphics.dF52(hOX.TOf.Uqam().PopupBorderColor.cnQc(B7o.O78.cq50().rqHJ()), new irxv.srxh(1.0, row.Bottom), new irxv.srxh(Right - 1.0, row.Bottom));
					}
				}
			}

			/// <summary>
			/// Builds a small link-style button, wraps it in a row with 15 units of horizontal
			/// padding and returns the row; the button comes back through the out parameter so the
			/// caller can keep a reference to it.
			/// </summary>
			public Qw3.kwG XOHY(string text, out sWC.MWO button)
			{
				button = new sWC.MWO(text, Quaratia.Platform.ControlSize.Small, false, true, Quaratia.Platform.ControlContext.Panel);
				button.vYdR(Quaratia.Platform.ControlContext.PanelExt);
				button.Link = true;
				button.BYkK(true);
				button.pYkr(Quaratia.Platform.AxStringAlignment.Center);
				sO9.UIBase row = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Start, Quaratia.Platform.LayoutAlignment.Center, default(NrVy.prKz))
				{
					Content = button,
					Padding = new NrVy.prKz(15.0, 0.0)
				};
				return row;
			}

			/// <summary>
			/// Loads the project's bF35 result and its Sitemap into the list, then reruns the
			/// search with userInitiated false.
			/// </summary>
			public void AOHn(doC.coO project)
			{
				NOHy.Jjhv(project.bF35());
				NOHy.dFIp(project.bF35().Sitemap);
				RunSearch(false);
			}

			private void OnSearchTextChanged(object sender, System.EventArgs e)
			{
				RunSearch(true);
			}

			private void RunSearch(bool userInitiated)
			{
				// The query comes from TOH5.M7Wx(null), and the second argument is always an empty
				// string.
				NOHy.Search(TOH5.M7Wx(null), "", userInitiated);
			}

			private bool IsWebUrlButtonVisible()
			{
				if (jOHJ == null)
				{
					return false;
				}
				return jOHJ.Visible;
			}

			private bool IsReloadButtonVisible()
			{
				if (GOH4 == null)
				{
					return false;
				}
				return GOH4.Visible;
			}

			private bool IsBackButtonVisible()
			{
				if (vOHd == null)
				{
					return false;
				}
				return vOHd.Visible;
			}

			/// <summary>
			/// Refreshes the list first, then stops without showing anything if SOHS.jYlD() returns
			/// false.
			/// </summary>
			public void nOHE(doC.coO project)
			{
				AOHn(project);
				if (!SOHS.jYlD())
				{
					return;
				}
				// The height is 40 plus 26 per visible target button plus the list's cZk, capped
				// at 400. For example, cZk 200 with two buttons gives 200 + 40 + 52 = 292, while
				// cZk 380 gives 472, which is capped to 400.
				int extraHeight = 40;
				if (IsWebUrlButtonVisible())
				{
					extraHeight += 26;
				}
				if (IsReloadButtonVisible())
				{
					extraHeight += 26;
				}
				if (IsBackButtonVisible())
				{
					extraHeight += 26;
				}
				// The width is at least 210, or SOHS.zYR6().Width if that is wider.
				Size = new xrnm.wrnp(System.Math.Max(SOHS.zYR6().Width, 210.0), System.Math.Min(NOHy.cZk() + extraHeight, 400));
				SOHS.Show();
				// Focus goes to the search box after showing the popup, so typing goes straight to
				// the search.
				TOH5.TakeFocus();
			}

			public void MOHe(bool clearSelection = false)
			{
				// When clearSelection is true, the list's selection is reset to null before the
				// popup hides.
				if (clearSelection)
				{
					NOHy.jZY(null);
				}
				SOHS.Hide();
			}

			private void OnPopupVisibleChanged(object sender, System.EventArgs e)
			{
				// Acts only when the popup has become hidden, releasing the list's source and
				// sitemap.
				if (SOHS.Visible)
				{
					return;
				}
				NOHy.Jjhv(null);
				NOHy.dFIp(null);
			}

			protected internal override void YFvo(P7V.y7K e)
			{
				if (SOHS.Visible)
				{
					Quaratia.Constants.AxKeys key = e.sqFb();
					// Enter activates the first visible button whose CYhI returns true, checked in
					// the order web URL, reload, back. The key is marked handled only if one of
					// them fired.
					if (key == Quaratia.Constants.AxKeys.Enter)
					{
						bool handled = true;
						if (IsWebUrlButtonVisible() && jOHJ.CYhI())
						{
							jOHJ.ManualDrag();
						}
						else if (IsReloadButtonVisible() && GOH4.CYhI())
						{
							GOH4.ManualDrag();
						}
						else if (IsBackButtonVisible() && vOHd.CYhI())
						{
							vOHd.ManualDrag();
						}
						else
						{
							handled = false;
						}
						e.CqFz(handled);
					}
					else if (key == Quaratia.Constants.AxKeys.Escape)
					{
						SOHS.Hide();
						e.CqFz(true);
					}
				}
				// Base handling always runs, including after Enter or Escape has been marked
				// handled.
				base.YFvo(e);
			}
		}

		public sWC.MWO BGha;

		public epF.T8k AGhH;

		private readonly iej.eew _project;

		private readonly string _defaultText;

		/// <summary>
		/// Starts as Page in the constructor.
		/// </summary>
		private Quaratia.DocumentModel.Interaction.IxTargetType _targetType;

		private bool _isUpdating;

		private bool _extraTargetsVisible;

		/// <summary>
		/// Change handlers are kept in a WeakEvent and raised by BGhy.
		/// </summary>
		private readonly EventHelpers.WeakEvent _changedHandlers;

		[System.Runtime.CompilerServices.SpecialName]
		public nWe.TWr tGhd()
		{
			return AGhH.SOHS;
		}

		public LTH.QTU Search
		{
			get
			{
				return AGhH.TOH5;
			}
		}

		[System.Runtime.CompilerServices.SpecialName]
		public GSV.ESK wGh6()
		{
			return AGhH.NOHy;
		}

		private iej.eew GetProject()
		{
			return _project;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public Quaratia.DocumentModel.Interaction.IxTargetType hGhm()
		{
			return _targetType;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void SGhU(Quaratia.DocumentModel.Interaction.IxTargetType value)
		{
			// Setting the same value does nothing, so neither the text refresh nor the change
			// event runs.
			if (_targetType == value)
			{
				return;
			}
			_targetType = value;
			yGhi();
			// While _isUpdating is set, the text still updates but no change event is raised from
			// here.
			if (_isUpdating)
			{
				return;
			}
			using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdating), _isUpdating))
			{
				BGhy(System.EventArgs.Empty);
			}
		}

		public epF(iej.eew project, bool withTargetButtons = false)
		{
			Lraj.eraw.uYtZJ6();
			_defaultText = DfF.nf1.i2JE(fraD.xraI.qESJ(181310));
			_targetType = Quaratia.DocumentModel.Interaction.IxTargetType.Page;
			_extraTargetsVisible = true;
			_changedHandlers = new EventHelpers.WeakEvent();
			_project = project;
			// The drop-down shows _defaultText and opens the popup through OnDropDownClick. The
			// target buttons get click handlers only when withTargetButtons is true.
			sWC.MWO dropDown = new sWC.MWO(_defaultText, Quaratia.Platform.ControlSize.Regular, false, true, Quaratia.Platform.ControlContext.Panel);
			dropDown.OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType.WidgetDropDown);
			dropDown.BYkK(true);
			BGha = dropDown;
			BGha.eYmH(OnDropDownClick);
			AGhH = new epF.T8k(BGha, withTargetButtons);
			wGh6().QPG(new System.EventHandler<B5z.g5l>(OnPageSelected));
			if (withTargetButtons)
			{
				AGhH.jOHJ.eYmH(OnTargetButtonClick);
				AGhH.GOH4.eYmH(OnTargetButtonClick);
				AGhH.vOHd.eYmH(OnTargetButtonClick);
			}
		}

		public void yGhi()
		{
			// For any target other than Page, the button shows that target's label. For Page, it
			// shows the selected item's Text, or the Page label when nothing is selected.
			if (hGhm() != Quaratia.DocumentModel.Interaction.IxTargetType.Page)
			{
				BGha.Text = EGh3(_targetType);
				return;
			}
			BGha.Text = wGh6().fZq() != null ? FGhL().Text : EGh3(Quaratia.DocumentModel.Interaction.IxTargetType.Page);
		}

		public static string EGh3(Quaratia.DocumentModel.Interaction.IxTargetType targetType)
		{
			switch (targetType)
			{
			case Quaratia.DocumentModel.Interaction.IxTargetType.WebUrl:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(181336));
			case Quaratia.DocumentModel.Interaction.IxTargetType.Page:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(181468));
			case Quaratia.DocumentModel.Interaction.IxTargetType.ReloadPage:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(181380));
			case Quaratia.DocumentModel.Interaction.IxTargetType.BackUrl:
				return DfF.nf1.i2JE(fraD.xraI.qESJ(181422));
			// Values not listed in the switch produce an empty label.
			default:
				return "";
			}
		}

		private void OnDropDownClick(object sender, P57.H55 e)
		{
			AGhH.nOHE(GetProject());
		}

		private void OnTargetButtonClick(object sender, P57.H55 e)
		{
			if (_isUpdating)
			{
				return;
			}
			using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdatingFromButton), _isUpdating))
			{
				// Resetting to Page first means the following SGhU always sees a new value, so
				// clicking Web URL while already on Web URL still refreshes the text.
				SGhU(Quaratia.DocumentModel.Interaction.IxTargetType.Page);
				if (sender == AGhH.jOHJ)
				{
					SGhU(Quaratia.DocumentModel.Interaction.IxTargetType.WebUrl);
				}
				else if (sender == AGhH.GOH4)
				{
					SGhU(Quaratia.DocumentModel.Interaction.IxTargetType.ReloadPage);
				}
				else if (sender == AGhH.vOHd)
				{
					SGhU(Quaratia.DocumentModel.Interaction.IxTargetType.BackUrl);
				}
				BGhy(System.EventArgs.Empty);
				// Clears the list selection on hide whenever the chosen target is not Page.
				AGhH.MOHe(hGhm() != Quaratia.DocumentModel.Interaction.IxTargetType.Page);
			}
		}

		private void OnPageSelected(object sender, System.EventArgs e)
		{
			// SGhU returns early if the target is already Page, so yGhi is called explicitly to
			// refresh the text for the new selection. The change event is then raised
			// unconditionally.
			SGhU(Quaratia.DocumentModel.Interaction.IxTargetType.Page);
			yGhi();
			BGhy(System.EventArgs.Empty);
			AGhH.MOHe(false);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public jVJ.OVo FGhL()
		{
			return wGh6().fZq();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void iGhh(jVJ.OVo value)
		{
			wGh6().jZY(value);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public System.Guid pGhK()
		{
			return wGh6().Xjhw();
		}

		[System.Runtime.CompilerServices.SpecialName]
		public bool GGhT()
		{
			return _extraTargetsVisible;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void MGhZ(bool value)
		{
			if (_extraTargetsVisible == value)
			{
				return;
			}
			_extraTargetsVisible = value;
			Qw3.kwG reloadRow = AGhH.GOH4.xYQN();
			Qw3.kwG backRow = AGhH.vOHd.xYQN();
			backRow.Visible = value;
			reloadRow.Visible = value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void CGhW(System.EventHandler handler)
		{
			_changedHandlers.Add(handler, true);
		}

		[System.Runtime.CompilerServices.SpecialName]
		public void AGhw(System.EventHandler handler)
		{
			_changedHandlers.Remove(handler);
		}

		/// <summary>
		/// Raises every registered change handler, with this instance as sender.
		/// </summary>
		public void BGhy(System.EventArgs e)
		{
			_changedHandlers.Raise(this, e);
		}

		/// <summary>
		/// Setter passed to DisposableAction.Set in SGhU.
		/// </summary>
		private void SetUpdating(bool value)
		{
			_isUpdating = value;
		}

		private void SetUpdatingFromButton(bool value)
		{
			_isUpdating = value;
		}
	}
}
