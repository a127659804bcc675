using Quaratia.Platform;
using gxqi;

namespace Y4O
{
    /// <summary>
    /// Base for modal dialogs; the result is read back from DialogResult after the host finishes
    /// showing the dialog.
    /// </summary>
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
        /// <summary>
        /// The bounds the dialog's window was last closed with, in content units; the base keeps
        /// none and gives an empty rectangle.
        /// </summary>
        public virtual Qxqy GetPlacement()
        {
            return default(Qxqy);
        }

        public virtual void SetPlacement(Qxqy placement)
        {
        }

        /// <summary>
        /// Blocks in the host's modal loop, so DialogResult must be set before the dialog closes.
        /// </summary>
        public virtual AxDialogResult ShowDialog()
        {
            TdI.AppEngine.esm().ACs4(this);
            return DialogResult;
        }
        #endregion
    }
}
