/*
 * Shows a floating progress dialog for whichever repeater the editor currently targets, and
 * follows selection changes and project close. Update finds that repeater, creates the data and
 * dialog on first use, shows the dialog at the data's preferred location and subscribes to
 * project, team-status and reset-view events. Hide closes the dialog and removes those handlers.
 * Update cannot re-enter itself: a call made while one is running only sets a pending flag, and
 * Update runs once more after the running one ends. BeginHide stops both showing and hiding until
 * its disposable is disposed.
 */
#pragma warning disable 108, 114

using System;
using Quaratia.DocumentModel.Objects;

namespace Quaratia
{
    public class PublishCopyProgressDialog : BaseForm
    {
        /// <summary>
        /// Created together with _dialog in Update and never set back to null, so IsEmpty also
        /// tells whether _dialog exists.
        /// </summary>
        private ProgressDialogData _pdd = null;
        private ProgressDialog _dialog = null;
        private bool _updatePending = false;
        /// <summary>
        /// True while the body of Update runs; calls to Update in that time set _updatePending
        /// instead.
        /// </summary>
        private bool _updateRunning = false;
        /// <summary>
        /// While true, Update and Hide return at once, and selection changes are ignored.
        /// </summary>
        private bool _forceHidden = false;

        #region Constructor
        public PublishCopyProgressDialog(EditorPane pane) : base(pane, true)
        {
            pane.SelectionChanged += OnSelectionChanged;
            Client.ProjectClosed += OnProjectClosed;
        }

        public bool IsEmpty
        {
            get { return _pdd == null; }
        }

        private void OnProjectClosed(object sender, EventArgs e)
        {
            ClearRepeater();
        }

        private void ClearRepeater()
        {
            if (!IsEmpty)
            {
                Hide();
                _pdd.SetRepeater(null);
            }
        }

        private void OnSelectionChanged(object sender, EventArgs e)
        {
            if (!_forceHidden)
            {
                Update();
            }
        }

        /// <summary>
        /// Only the outermost caller gets a disposable; a nested call returns null, so only the
        /// first disposal clears the flag. Disposing does not call Update again.
        /// </summary>
        public IDisposable BeginHide()
        {
            if (!_forceHidden)
            {
                _forceHidden = true;
                return new InvokableDisposable(ForceUpdateUnhidden, null);
            }
            return null;
        }

        private void ForceUpdateUnhidden()
        {
            _forceHidden = false;
        }
        #endregion Constructor

        public void Hide()
        {
            if (_forceHidden) return;
            if (IsEmpty) return;
            if (_dialog.IsShowing)
            {
                Unsubscribe();
                _dialog.Close();
            }
        }

        #region Update()

        /// <summary>
        /// Checked in order: a single selected object that is a Repeater, then the repeater being
        /// edited, then the repeater of the current container's item; null if none applies.
        /// </summary>
        private Repeater GetSelectedRepeater()
        {
            if (Editor.SelectedObjectCount == 1)
            {
                var selected = Editor.SelectedObject as Repeater;
                if (selected != null)
                    return selected;
            }
            var repeater = Editor.EditingRepeater;
            if (repeater != null)
                return repeater;
            var container = Editor.CurrentContainer;
            if (container == null)
                return null;
            var item = container.RepeaterItem;
            if (item == null)
                return null;
            return item.Repeater;
        }

        public void Update()
        {
            if (_forceHidden)
                return;
            if (_updateRunning)
            {
                _updatePending = true;
                return;
            }
            using (BeginUpdateRunning())
            {
                var repeater = GetSelectedRepeater();
                if (repeater == null)
                {
                    Hide();
                    return;
                }
                if (IsEmpty)
                {
                    _pdd = new ProgressDialogData(Editor);
                    _dialog = new ProgressDialog(_pdd);
                }
                _pdd.UpdateAccess(Client.GetAccessState());
                // When the dialog is open for the same repeater, nothing more is done. For another
                // repeater, Hide closes it and unsubscribes, so Subscribe below does not add the
                // handlers twice.
                if (_dialog.IsShowing)
                {
                    if (_pdd.Repeater == repeater)
                        return;
                    Hide();
                }
                if (_pdd.Repeater != repeater || _pdd.Repeater.Id != repeater.Id)
                    _pdd.SetRepeater(repeater);
                Client.ShowFloatingDialog(_dialog, _pdd.GetPreferredLocation());
                Subscribe();
                _pdd.Grid.Refresh();
            }
        }
        #endregion

        #region UpdateRunning
        private IDisposable BeginUpdateRunning()
        {
            _updateRunning = true;
            return new InvokableDisposable(EndUpdateRunning, null);
        }

        private void EndUpdateRunning()
        {
            // The flag is read before both flags are cleared, so the repeated Update sees
            // _updateRunning as false and runs. Several requests made during one run lead to only
            // one repeat.
            bool pending = _updatePending;
            _updateRunning = false;
            _updatePending = false;
            if (pending)
            {
                Update();
            }
        }
        #endregion

        #region Events
        private void Subscribe()
        {
            hdw.Xdn.kxd().PCAU().Changed += OnProjectChanged;
            hdw.Xdn.kxd().PCAU().Team.StatusChanged += OnTeamStatusChanged;
            Client.MainWindow.ResetView.Info.Changed += OnResetViewChanged;
        }

        private void Unsubscribe()
        {
            hdw.Xdn.kxd().PCAU().Changed -= OnProjectChanged;
            hdw.Xdn.kxd().PCAU().Team.StatusChanged -= OnTeamStatusChanged;
            Client.MainWindow.ResetView.Info.Changed -= OnResetViewChanged;
        }

        private void OnResetViewChanged(object sender, EventArgs e)
        {
            // Hide removes the handlers first; Reset then clears the data, and Update shows the
            // dialog again for the current repeater.
            Hide();
            _pdd.Reset();
            Update();
        }

        private void OnTeamStatusChanged(object sender, TeamStatusEventArgs e)
        {
            if (_pdd == null)
                return;
            _pdd.UpdateAccess(Client.GetAccessState());
        }

        private void OnProjectChanged(object sender, EventArgs e)
        {
            // This handler is added only after Update has created the dialog, so _dialog is set
            // here.
            _dialog.RefreshContent();
        }
        #endregion
    }
}
