/*
 * Holds a dialog result that ShowDialog returns after passing the dialog to
 * AppHost.GetConnections().qLl7. By default GetKind returns an empty rect and SetKind ignores its
 * value.
 */
using Quaratia.Platform;
using ClientApp;
using pA5n = global::Geometry.Rect;

namespace KNMq
{
    public abstract class DialogBase
    {
        private AxDialogResult dialogResult;

        public AxDialogResult GetDialogResult()
        {
            return this.dialogResult;
        }

        public void SetDialogResult(AxDialogResult value)
        {
            this.dialogResult = value;
        }

        public virtual pA5n GetKind()
        {
            return pA5n.Empty;
        }

        public virtual void SetKind(pA5n value)
        {
        }

        public virtual AxDialogResult ShowDialog()
        {
            // The result is read only after qLl7 returns, so anything that sets it must do so
            // before then.
            AppHost.GetConnections().qLl7(this);
            return this.GetDialogResult();
        }
    }
}
