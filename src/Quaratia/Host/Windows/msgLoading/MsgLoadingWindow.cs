/*
 * Shows a title bar with the target item's name and a bottom border, above an icon preview whose
 * style is kept in step with the target's style in both directions. Setting Target rebinds the
 * name and state handlers and copies the target style into the preview. Edits to the preview style
 * are written back to the target state inside a StyleChangeTransaction and committed through the
 * client editor. Cascade changes are written back without a commit, so they stay in the open
 * transaction until the next committed write. The _isUpdating checks keep a change applied on one
 * side from being echoed back to the other.
 */
using S2p;
namespace Quaratia.Host.Windows.msgLoading
{
	#region Usings

	using System;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Linq;
	using System.Windows;
	using Quaratia;
	using Quaratia.Constants;
	using Quaratia.DocumentModel.Saving;
	using Quaratia.Host;
	using Quaratia.Host.Commands;
	using Quaratia.Host.Commands.Actions;
	using Quaratia.Host.Commands.Settings;
	using Quaratia.Host.Workspace;
	using Quaratia.Platform;
	using Quaratia.Resources;
	using Quaratia.WorkspaceManagement;
	using AxRect = global::Geometry.Rect;
	using AxThickness = global::NrVy.prKz;

	#endregion

	public class MsgLoadingWindow : WindowPanelBase
	{
		public readonly PngIconPart StylePreview;
		private readonly StyledTextBlock _messageBlock;
		/// <summary>
		/// Open transaction, reused by every RunUpdate until a committed one sends it to
		/// Client.Editor and clears it.
		/// </summary>
		private StyleChangeTransaction _pendingChange;
		private bool _isUpdating;
		private StyledItem _target;
		private IClientManager _client;

		public MsgLoadingWindow(IClientManager client) : base(true, 0d, true, null)
		{
			Client = client;
			_messageBlock = new StyledTextBlock(Quaratia.Strings.Title_WaitingForValdeRo, AssetResources.Current.SessionTitleMessage, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			_messageBlock.Padding = new AxThickness(15, 0, 0, 0);
			_messageBlock.Trimming = AxStringTrimming.EllipsisCharacter;

			var titleHeight = AssetResources.Current.SessionTitleBarHeight;
			SetPreferredHeight(titleHeight);
			var panel = new StackLayoutPanel(LayoutAlignment.Fill, LayoutAlignment.Center, new AxThickness())
			{
				Height = titleHeight,
				Content = _messageBlock
			};
			// Draws the title panel's bottom border.
			panel.Painted += OnPanelPaint;

			StylePreview = new PngIconPart(true, null) { Style = new IconPartStyle(null, ResourceNames.InternetIcon, true) };
			Style.PropertyChanged += OnStylePropertyChanged;
			Style.StyleCascadeChanged += OnCascadeChanged;
			Children = new XControl[] { panel, StylePreview };
		}

		private void BeginChange()
		{
			_pendingChange = new StyleChangeTransaction(SelectedState);
		}

		private void CommitChange()
		{
			Client.Editor.Commit(_pendingChange, false);
			_pendingChange = null;
		}

		/// <summary>
		/// Returns early during another update, so a write triggered by the action is not applied
		/// twice. Needs a non-null Target, since SelectedState reads _target.State.
		/// </summary>
		private void RunUpdate(Action action, bool commit = true)
		{
			if (_isUpdating) { return; }
			if (_pendingChange == null) { BeginChange(); }
			using (FlagScope.Enter(value => _isUpdating = value, _isUpdating))
			{
				action();
			}
			// Invalidation happens after the action so the view is redrawn with the new style.
			SelectedState.View.Invalidate(Array.Empty<AxRect>());
			if (commit) { CommitChange(); }
		}

		private void OnCascadeChanged(object sender, ValueEventArgs<StyleProperty> e)
		{
			// No commit here, so the change joins whatever transaction is pending.
			RunUpdate(() => SelectedState.GetStyle().SetValue(e.Value.Name, e.Value.GetValue()), false);
		}

		private void OnStylePropertyChanged(object sender, PropertiesChangedEventArgs<PName> e)
		{
			if (!_isUpdating)
			{
				RunUpdate(() =>
				{
					// Only the first name in ChangedProperties is copied to the target.
					var name = e.ChangedProperties.First();
					if (name == PName.OUTER_SHADOW)
					{
						// The outer shadow alone triggers a full view refresh, which runs before
						// its value is set.
						SelectedState.View.Refresh(true, true);
					}
					SelectedState.GetStyle().SetValue(name, Style[name].GetValue());
				}, true);
			}
		}

		private void OnPanelPaint(object sender, RenderEventArgs e)
		{
			var bounds = ((XControl)sender).GetBounds();
			var graphics = e.Graphics;
			var borderColor = AssetResources.GetPalette().PrimaryBorderColor;
			// A 1-pixel line from bottom-left to bottom-right.
			graphics.DrawLine(borderColor.ToPen(1d), bounds.BottomLeft, bounds.BottomRight);
		}

		private IconPartStyle Style
		{
			get { return (IconPartStyle)StylePreview.Style; }
		}

		private WidgetState SelectedState
		{
			get { return _target.State; }
		}

		public StyledItem Target
		{
			set
			{
				// Runs with the update guard so the style copy at the end does not write back to
				// the target.
				using (FlagScope.Enter(flag => _isUpdating = flag, _isUpdating))
				{
					if (_target != null)
					{
						_target.State.PropertyChanged -= OnStatePropertyChanged;
						_target.NameChanged -= OnTargetNameChanged;
					}
					_target = value;
					// The window is enabled only when there is a target and the client allows
					// editing; a null target also blanks the name.
					SetEnabled(_target != null && Client.CanEdit());
					UpdateName();
					if (_target != null)
					{
						_target.State.PropertyChanged += OnStatePropertyChanged;
						_target.NameChanged += OnTargetNameChanged;
						Style.CopyFrom<ShapeStyle>(_target.GetStyle(), true);
					}
				}
			}
		}

		private void UpdateName()
		{
			var name = _target != null ? _target.Name : "";
			_messageBlock.Text = name;
			_messageBlock.ToolTip = name;
		}

		private IClientManager Client
		{
			get { return _client; }
			set
			{
				// Moves the document and view subscriptions from the old client to the new one, so
				// replacing the client leaves no handlers on the old one.
				if (_client != null)
				{
					_client.DocumentManager.DocumentChanged -= OnDocumentChanged;
					_client.ViewChanged -= OnViewChanged;
				}
				_client = value;
				if (_client != null)
				{
					_client.DocumentManager.DocumentChanged += OnDocumentChanged;
					_client.ViewChanged += OnViewChanged;
				}
			}
		}

		private void OnViewChanged(object sender, ViewChangedEventArgs e)
		{
			Invalidate();
		}

		private void OnDocumentChanged(object sender, ValueEventArgs<DocumentChangeAction> e)
		{
			// Rebinds the preview to the page style sheet of whichever document is now current.
			StylePreview.SetStyleSheet<ShapeStyle>(_client.CurrentDocument.PageStyleSheet);
		}

		private void OnStatePropertyChanged(object sender, EventArgs e)
		{
			if (!_isUpdating)
			{
				using (FlagScope.Enter(value => _isUpdating = value, _isUpdating))
				{
					// Mirrors target state changes into the preview; the guard stops
					// OnStylePropertyChanged from pushing them back.
					Style.CopyFrom<ShapeStyle>(SelectedState.GetStyle(), true);
				}
			}
		}

		private void OnTargetNameChanged(object sender, EventArgs e)
		{
			UpdateName();
		}
	}
}
