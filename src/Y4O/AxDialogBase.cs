/*
 * Base class for dialogs that carries the result. It has a Default placement with a setter that
 * does nothing. Showing it modally goes through the shared dialog host and then returns the stored
 * result.
 */
using Quaratia.Platform;
using gxqi;
using TdI;

namespace Y4O
{
    public abstract class AxDialogBase
    {
        #region Constructors
        protected AxDialogBase()
        {
        }
        #endregion

        #region Properties
        public AxDialogResult DialogResult { get; set; }
        #endregion

        #region Methods
        public virtual DialogPlacement GetPlacement()
        {
            return DialogPlacement.Default;
        }

        public virtual void SetPlacement(DialogPlacement placement)
        {
        }

        public virtual AxDialogResult ShowDialog()
        {
            DialogHost.GetInstance().ShowModal(this);
            // The result is read only after ShowModal returns, so it is whatever value was set on
            // the dialog by then.
            return DialogResult;
        }
        #endregion
    }
}
