/*
 * Keeps one repeater view in step with the editor. Whenever the editor changes, Update picks the
 * repeater to show, creates the model and view the first time one is needed, and opens the view
 * through the editor's client, or hides it when no repeater applies. A change raised while an
 * update is running is replayed once after that update ends, so updates are never nested. HyQk
 * suspends all of this until its returned handle is disposed. The refresh handler stays attached
 * only while the view is shown.
 */
using System;
using Quaratia.DocumentModel.Objects;
using cSr;
using Des;
using IKm;
using Lg5;
using PM6;
using VxDz;
using YJv;
using zYA;

namespace KKc {
  // KKc.DKB
  public class DKB : DiagramMode {
    // Fields

    private Des.RepeaterView model;
    private vKw view;
    /// <summary>
    /// Set when Update is called during another Update; EndUpdate reads and clears it, then runs
    /// one more pass.
    /// </summary>
    private bool updatePending;
    private bool updating;
    private bool suspended;

    // Properties

    private Des.RepeaterView RepeaterModel {
      get { return this.model; }
      set { this.model = value; }
    }

    private vKw RepeaterView {
      get { return this.view; }
      set { this.view = value; }
    }

    public DKB(
      RMZ editor
    ) : base(editor, true) {
      txDm.oWct5B();
      editor.hMzf(new EventHandler(this.OnEditorChanged));
      editor.Client.yCvh(new EventHandler(this.OnClientChanged));
    }

    /// <summary>
    /// True until the first Update that finds a repeater creates the model and view; Hide and Reset
    /// do nothing before then.
    /// </summary>
    public bool oyQZ(
    ) {
      return this.RepeaterModel == null;
    }

    private void OnClientChanged(
      object sender,
      EventArgs e
    ) {
      this.Reset();
    }

    private void Reset(
    ) {
      if (this.oyQZ()) {
        return;
      }
      this.Hide();
      // Runs even when Hide returned early because of suspension, so a client change always drops
      // the shown repeater.
      this.RepeaterModel.Repeater = null;
    }

    private void OnEditorChanged(
      object sender,
      EventArgs e
    ) {
      if (this.IsSuspended()) {
        return;
      }
      this.Update();
    }

    public void Hide(
    ) {
      if (this.IsSuspended()) {
        return;
      }
      if (this.oyQZ()) {
        return;
      }
      // The handler is detached and the view closed only when NyEo reports true, which keeps this
      // detach paired with the attach in Update.
      if (!this.RepeaterView.NyEo()) {
        return;
      }
      this.DetachRefreshHandler();
      this.RepeaterView.Close();
    }

    /// <summary>
    /// Lookup order: a Repeater that is the only selected item, then the repeater the editor has
    /// open, then the repeater of the item behind the open container widget. A null at every step
    /// means there is nothing to show.
    /// </summary>
    private Repeater GetSelectedRepeater(
    ) {
      Repeater repeater = null;
      if (Editor.SelectionCount() == 1) {
        repeater = Editor.FirstSelected() as Repeater;
      }
      if (repeater != null) {
        return repeater;
      }
      Repeater editedRepeater = Editor.GetOpenRepeater();
      if (editedRepeater != null) {
        return editedRepeater;
      }
      oJ2 handle = Editor.GetOpenContainerWidget();
      if (handle == null) {
        return null;
      }
      yYH item = handle.v0TC();
      if (item == null) {
        return null;
      }
      return item.Repeater;
    }

    public void Update(
    ) {
      if (this.IsSuspended()) {
        return;
      }
      // If opening the view fires OnEditorChanged inside this call, this flag records it, and
      // EndUpdate runs Update once more after this pass.
      if (this.IsUpdating()) {
        this.SetUpdatePending(true);
        return;
      }
      IDisposable update = this.BeginUpdate();
      try {
        Repeater repeater = this.GetSelectedRepeater();
        if (repeater == null) {
          this.Hide();
          return;
        }
        if (this.oyQZ()) {
          this.RepeaterModel = new Des.RepeaterView((RMZ)Editor);
          this.RepeaterView = new vKw(this.RepeaterModel);
        }
        // If the view already shows this same repeater, nothing changes; for a different repeater
        // the view is closed first and then reopened with fresh settings.
        if (this.RepeaterView.NyEo()) {
          if (this.RepeaterModel.Repeater == repeater) {
            return;
          }
          this.Hide();
        }
        this.RepeaterModel.UyEs(Editor.Client.nCA0().kCQR());
        if (this.RepeaterModel.Repeater != repeater) {
          this.RepeaterModel.Repeater = repeater;
        }
        Editor.Client.bCvn(this.RepeaterView, this.RepeaterModel.cyEt());
        // Attached after opening and detached by Hide, so it is added once per open.
        this.AttachRefreshHandler();
        this.RepeaterModel.Editor.YtxN();
      } finally {
        // Ends the update on every exit path, including the early returns above, so the updating
        // flag never stays set.
        if (update != null) {
          update.Dispose();
        }
      }
    }

    private bool IsUpdatePending(
    ) {
      return this.updatePending;
    }

    private void SetUpdatePending(
      bool value
    ) {
      this.updatePending = value;
    }

    private bool IsUpdating(
    ) {
      return this.updating;
    }

    private void SetUpdating(
      bool value
    ) {
      this.updating = value;
    }

    private IDisposable BeginUpdate(
    ) {
      this.SetUpdating(true);
      return new Disposables.DisposableAction(new Ogg(this.EndUpdate), null);
    }

    private void EndUpdate(
    ) {
      // Read before both flags are cleared, so the replayed Update runs as a fresh pass and not as
      // a nested one.
      bool pending = this.IsUpdatePending();
      this.SetUpdating(false);
      this.SetUpdatePending(false);
      if (pending) {
        this.Update();
      }
    }

    private void AttachRefreshHandler(
    ) {
      Editor.Client.PCAU().C09A(new EventHandler(this.OnRefreshRequested));
    }

    private void DetachRefreshHandler(
    ) {
      Editor.Client.PCAU().X09j(new EventHandler(this.OnRefreshRequested));
    }

    private void OnRefreshRequested(
      object sender,
      EventArgs e
    ) {
      this.RepeaterView.xyEP();
    }

    private bool IsSuspended(
    ) {
      return this.suspended;
    }

    private void SetSuspended(
      bool value
    ) {
      this.suspended = value;
    }

    public IDisposable HyQk(
    ) {
      // A nested call gets null, so only the outermost handle resumes; disposing that handle
      // clears suspension whatever the inner callers do.
      if (this.IsSuspended()) {
        return null;
      }
      this.SetSuspended(true);
      return new Disposables.DisposableAction(new Ogg(this.Resume), null);
    }

    private void Resume(
    ) {
      this.SetSuspended(false);
    }
  }
}
