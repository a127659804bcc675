/*
 * Ties a dialog to a task: when the dialog raises Shown, the task's rN8I is called, and when the
 * task invokes the handler registered through BN8w, the dialog from TNUd is accepted.
 */
using System;
namespace Dialogs
{
    public class DialogTaskController : CNUY.lNUB
    {
        private readonly jN8c.sN8N task;
        private void OnTaskFinished(object sender, EventArgs e) => this.TNUd().Accept();
        private void Subscribe()
        {
            this.TNUd().Shown += this.OnDialogShown;
            this.task.BN8w(this.OnTaskFinished);
        }
        private void Unsubscribe()
        {
            this.TNUd().Shown -= this.OnDialogShown;
            this.task.JN8t(this.OnTaskFinished);
        }
        /// <summary>
        /// Both handlers are removed before base disposal, so neither the dialog nor the task calls
        /// back into this controller afterwards.
        /// </summary>
        public override void Dispose()
        {
            this.Unsubscribe();
            base.Dispose();
        }
        private void OnDialogShown(object sender, EventArgs e) => this.task.rN8I();
    }
}
