/*
 * Switches its content between a login button, used when the avatar state is Login, and a
 * horizontal stack of a user toolbar view and FreeTextBox. Initialize stores the command and state
 * before building, and ConstructUserToolbar reuses controls on later calls. Painting adds a caret
 * to the right of the view. A left press at or right of the view opens a user menu in one popup
 * shared by every instance. Clicking the login button sets the stored command's Info.Value to
 * true.
 */
#nullable enable
using System.Diagnostics.CodeAnalysis;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;
using Quaratia.Platform.WindowlessControls;
using Quaratia.Transport;
using Rect = global::Geometry.Rect;
using PaintEventArgs = global::N7s.v7P;
using Padding = global::Quaratia.Platform.Thickness;

namespace PA2
{
	public partial class UserToolBarContainer
		:
		BasicContainer
	{
		#region Private Fields    //============================================

		private CommandHandler.Command? commandToInvoke;
		private CustomDrawType avatarRenderState;
		private ButtonElement? loginButton;
		private UserToolbarView? userToolbarView;
		private HorizontalContainer<VisualElement>? layoutContainer;

		/// <summary>
		/// The field is static, so all instances share and reuse a single popup.
		/// </summary>
		private static Popup? menuToOpen;
		#endregion

		#region Public Properties    //========================================

		public override string DisplayName
		{
			get { return base.DisplayName; }
			set
			{
				// Unchanged names return early, so FreeTextBox text is not reassigned.
				if (base.DisplayName == value) return;
				base.DisplayName = value;

				if (FreeTextBox != null)
				{
					FreeTextBox.Text = DisplayName;
				}
			}
		}
		#endregion

		#region Private Properties    //======================================
		/// <summary>
		/// When this is true, the content is the login button, and the caret and the menu are both
		/// skipped.
		/// </summary>
		private bool ShowingGlobalAvatar
		{
			get { return avatarRenderState == CustomDrawType.Login; }
		}
		#endregion

		#region Public Methods    //==========================================

		public void Initialize(string globalAvatar,
		                       CommandHandler.Command commandToInvoke,
		                       CustomDrawType avatarState,
		                       ControlContext controlContext,
		                       bool horizontal,
		                       UserProfile? profile = null)
		{
			// Both fields must be set before ConstructUserToolbar, which reads ShowingGlobalAvatar
			// to choose its branch.
			this.commandToInvoke = commandToInvoke;
			this.avatarRenderState = avatarState;
			DisplayName = commandToInvoke.GlobalAvatar;
			ConstructUserToolbar(globalAvatar, profile);
		}

		/// <summary>
		/// Shows the login button when signed out, otherwise the user toolbar view beside the name text.
		/// Controls that already exist are reused
		/// </summary>
		private void ConstructUserToolbar(string globalAvatar, UserProfile? profile)
		{
			if (ShowingGlobalAvatar)
			{
				if (loginButton != null)
				{
					// An existing login button only gets new text; the click handler below is
					// attached once, when the button is created.
					loginButton.Text = globalAvatar;
					Content = loginButton;
					return;
				}

				TextButton button = new TextButton(globalAvatar, ControlSize.Regular, false, true, ControlContext.Panel);
				button.ShowBorder = false;
				button.Size = new BoxSize(138, 28);
				button.Bold = true;
				button.Context = ControlContext.MainToolbar;
				button.CornerRadius = 4;
				button.ToolTip = EncodedStrings.Get(32450);
				loginButton = button;

				loginButton.AddClickHandler(OnCommandRequested);
				Content = loginButton;
				return;
			}

			UserToolbarView view = new UserToolbarView(profile, null, ButtonRenderer.Toolbar);
			// On a rebuild, the new view takes the old one's slot in the stack and the old view is
			// disposed; on the first build there is nothing to replace.
			if (layoutContainer != null)
			{
				layoutContainer.Replace(userToolbarView!, view);
				userToolbarView!.Dispose();
			}
			userToolbarView = view;

			// The right margin is the caret width plus 4; for example, an 8 px caret gives 12 px,
			// which leaves room for the caret that OnPaint draws 4 px past the view.
			Padding caretPadding = new Padding(0, 0, EditorResources.Toolbar.toolbar_account_button_caret.Width + 4, 0);
			FreeTextBox.Margin = caretPadding;
			userToolbarView.Margin = caretPadding;

			// The stack is created only once and later rebuilds reuse it.
			if (layoutContainer == null)
				layoutContainer = StackLayout(new DisposableHelperElement[] { userToolbarView, FreeTextBox });

			Content = layoutContainer;
		}
		#endregion

		#region Overrides    //============================================

		public override void OnPaint(PaintEventArgs e)
		{
			const int caretGap = 4;
			base.OnPaint(e);
			IteratorContext renderer = e.OqSN();
			if (ShowingGlobalAvatar)
				return;

			Image caret = EditorResources.Toolbar.toolbar_account_button_caret;
			// The caret's left edge is 4 px past the view's right edge and its bottom lines up
			// with the view's bottom; for example, Right 120, Bottom 30 and caret height 6 give
			// (124, 24).
			var caretLocation = new Point(userToolbarView!.Right + caretGap, userToolbarView.Bounds.Bottom - caret.Height);
			ButtonRenderer.DrawImage(renderer, caret, new Rect(caretLocation, caret.Size), ButtonRenderState.Default);
		}

		[SuppressMessage("Reliability", "CA2000:Dispose objects before losing scope", Justification = "Usage matches existing pattern; don't want to modify beyond scope")]
		protected override void OverridableOnMouseDown(MouseEventArgs e)
		{
			if (!e.IsLeft)
				return;
			if (ShowingGlobalAvatar)
				return;

			Point location = e.Location;
			// A press left of the view's X does nothing.
			if (location.X < userToolbarView!.X)
				return;

			// The popup is created on the first press; after that, a press returns early whenever
			// CanOpen refuses.
			if (menuToOpen == null)
			{
				menuToOpen = new Popup(true);
				menuToOpen.CloseOnDeactivate = true;
			}
			else if (!menuToOpen.CanOpen())
				return;

			UserMenu userMenu = new UserMenu(menuToOpen);
			menuToOpen.Content = userMenu;
			// x = Width - menu width aligns the menu's right edge with this control's width; for
			// example, Width 200 and a 300 px menu give x = -100, with y at Bottom.
			menuToOpen.Location = new Point(-userMenu.Width + Width, Bottom);
			ShowPopup(menuToOpen);
		}
		#endregion

		#region Private Methods    //========================================

		private void OnCommandRequested(object? sender, MouseEventArgs e)
		{
			// Initialize must have run first, because commandToInvoke is null until then.
			commandToInvoke!.Info.Value = true;
		}
		#endregion
	}
}
