/*
 * A docked panel that places a 36-unit status bar in its single row and keeps the content's
 * read-only state matched to the object's team status. Assigning Client attaches
 * Team_StatusChanged to that project's team. The status bar's check-out, undo and retrieve events
 * reload the content, and the check-out and undo events also re-read the status. Client must be
 * set before Content, because the Content setter reads Client, and many members depend on
 * ObjectId, which comes from Content.
 */
using System;

using AZe;
using B7o;
using dDZ;
using DfF;
using doC;
using f5i;
using fraD;
using GridSizing;
using KEF;
using Qw3;
using MemoryManagement;
using UVn;
using GridDefinitions;
using Quaratia.Platform;
using Quaratia.Localization;

namespace bVb
{
	public class TeamObjectPanel : DockLayoutPanel
	{
		readonly TeamStatusBar _StatusBar;
		ProjectClient _Client;
		TeamContentView _Content;
		ContentEditorHost _EditorHost;
		bool _SuppressPrompt;

		public TeamObjectPanel()
		{
			var statusBar = new TeamStatusBar();
			statusBar.SetHeight(36d);
			_StatusBar = statusBar;

			SubscribeStatusBar();
			SetColumns(new[] { GridSizing.GridSize.Fill });
			// The fixed row height matches the status bar height set above, so the bar fills the
			// row exactly.
			SetRows(new[] { GridSizing.GridSize.Fixed(36d, double.MinValue) });
			AddChild(_StatusBar, true);
		}

		void SubscribeStatusBar()
		{
			_StatusBar.CheckInRequested += StatusBar_CheckInRequested;
			_StatusBar.CheckedOut += StatusBar_CheckedOut;
			_StatusBar.CheckOutUndone += StatusBar_CheckOutUndone;
			_StatusBar.ChangesRetrieved += StatusBar_ChangesRetrieved;
		}

		void UnsubscribeStatusBar()
		{
			_StatusBar.CheckInRequested -= StatusBar_CheckInRequested;
			_StatusBar.CheckedOut -= StatusBar_CheckedOut;
			_StatusBar.CheckOutUndone -= StatusBar_CheckOutUndone;
			_StatusBar.ChangesRetrieved -= StatusBar_ChangesRetrieved;
		}

		public override void Dispose()
		{
			base.Dispose();
			// Going through the setter detaches Team_StatusChanged from the old project, so no
			// status events reach a disposed panel.
			Client = null;
			EditorHost = null;
			UnsubscribeStatusBar();
			PanelRegistry.Unregister(this);
		}

		public ContentEditorHost EditorHost
		{
			get { return _EditorHost; }
			set { _EditorHost = value; }
		}

		public TeamContent Content
		{
			get { return _Content; }
			set
			{
				// Client must already be non-null here. The content receives the same client the
				// panel uses.
				value.Client = Client;
				// Only a TeamContentView is accepted; any other TeamContent makes this cast throw
				// InvalidCastException.
				_Content = (TeamContentView)value;
				value.SetReadOnly(Client.GetProject().Team.IsTeamProject());
			}
		}

		public void RefreshStatus()
		{
			_StatusBar.ShowStatus(ObjectId);
			UpdateLayout(true, false);
			Content.Reload();
			var status = Client.GetProject().Team.GetStatus(ObjectId);
			Content.SetReadOnly(!status.CanEdit());
		}

		public Guid ObjectId
		{
			get { return Content.GetObjectId(); }
		}

		public ProjectClient Client
		{
			get { return _Client; }
			set
			{
				// The handler is detached from the old project before the switch, so only the
				// current project's events reach this panel.
				if (_Client != null)
					_Client.GetProject().Team.StatusChanged -= Team_StatusChanged;

				_Client = value;
				_StatusBar.Client = value;

				if (_Client != null)
					_Client.GetProject().Team.StatusChanged += Team_StatusChanged;
			}
		}

		protected override void OnHostChanged(EventArgs e)
		{
			base.OnHostChanged(e);
			if (Host == null) return;

			// Outside team projects, the content ends up editable and the bar hidden; in team
			// projects, the status decides.
			Content.SetReadOnly(false);
			if (!Client.GetProject().Team.IsTeamProject())
			{
				_StatusBar.Visible = false;
				return;
			}

			_StatusBar.Visible = true;
			_StatusBar.ShowStatus(ObjectId);
			var status = Client.GetProject().Team.GetStatus(ObjectId);
			Content.SetReadOnly(!status.CanEdit());
		}

		void Team_StatusChanged(object sender, TeamStatusChangedEventArgs e)
		{
			if (!e.Affects(ObjectId)) return;

			// If the object is gone from the document, the bar is cleared and both the view and
			// the editor host are marked unmodified.
			if (Client.GetDocument().FindObject(ObjectId) == null)
			{
				_StatusBar.Clear();
				var view = Content as TeamContentView;
				if (view != null) view.SetModified(false);
				EditorHost.SetDirty(false);
				return;
			}

			_StatusBar.ShowStatus(ObjectId);
			var status = Client.GetProject().Team.GetStatus(ObjectId);
			// A new object stays editable. Otherwise it is editable only while checked out, so an
			// existing object that is not checked out becomes read-only.
			Content.SetReadOnly(status.IsNew() ? false : !status.IsCheckedOut());
		}

		void StatusBar_CheckInRequested(object sender, TeamRequestEventArgs e)
		{
			// Cancel stops the check-in before anything is saved. Any other answer saves the
			// content first.
			if (EditorHost.PromptSaveChanges() == AxDialogResult.Cancel) return;
			Content.Save();
		}

		void StatusBar_ChangesRetrieved(object sender, EventArgs e)
		{
			Content.Reload();
		}

		void StatusBar_CheckOutUndone(object sender, EventArgs e)
		{
			Content.Reload();
			var status = Client.GetProject().Team.GetStatus(ObjectId);
			Content.SetReadOnly(!status.CanEdit());
		}

		void StatusBar_CheckedOut(object sender, EventArgs e)
		{
			Content.Reload();
			var status = Client.GetProject().Team.GetStatus(ObjectId);
			Content.SetReadOnly(!status.CanEdit());
		}

		public bool SuppressPrompt
		{
			get { return _SuppressPrompt; }
			set { _SuppressPrompt = value; }
		}

		public void HandleEditRequest(TeamRequestEventArgs e)
		{
			EditorHost.OnEditRequested(e);
			// The editor host gets the first chance at the request; if it marks the request
			// handled, no prompt appears.
			if (e.IsHandled()) return;
			if (!Client.GetProject().Team.IsTeamProject()) return;
			if (SuppressPrompt) return;

			var status = Client.GetProject().Team.GetStatus(ObjectId);
			// The prompt goes ahead only for objects that are out of date, new or checked out.
			if (!status.IsOutOfDate() && !status.IsNew() && !status.IsCheckedOut()) return;

			var item = Client.GetDocument().FindObject(ObjectId);
			if (item == null) return;

			var message = item.GetName();
			// The out-of-date or new text takes priority over the checked-out text when both
			// apply.
			if (status.IsOutOfDate() || status.IsNew())
				message = message + Localizer.GetString(StringTable.Get(32566));
			else if (status.IsCheckedOut())
				message = message + Localizer.GetString(StringTable.Get(32602));

			// A No answer ends here without any check-out.
			if (!MessageBoxes.Confirm(message + StringTable.Get(2700) + Localizer.GetString(StringTable.Get(32656)), MessageBoxes.YesNo)) return;

			_StatusBar.CheckOut();
		}
	}
}
