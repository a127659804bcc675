using Quaratia.Platform.ObjectPersistanceContext;

namespace ELP
{
    /// <summary>
    /// The state switch of JLl (build B's FTd.pT3.B7wm), which the panels call from their
    /// constructors.
    /// </summary>
    public abstract partial class JLl
    {
        /// <summary>
        /// Makes the state the edited one. With no stored style for it yet, a placeholder that
        /// overrides nothing is shown (title only) when the preview objects' styles differ in that
        /// state, else the style is built from them and stored (Qhfc); a stored style is reused, so
        /// edits made earlier in that state are kept. The previous state's live preview is cleared
        /// before the new one is shown.
        /// </summary>
        protected void nh50(IxStyleState state)
        {
            this.styleState = state;
            if (Xxsz.fxsm.Vmm5(this.Sh5g[this.styleState]))
            {
                if (LJz.DiagramObjectExtensions.HasMixedStyles(this.Ehfp(), this.styleState))
                {
                    // The same placeholder as dLa.dh92's.
                    this.Style = new HxxX.lxxp((gzw.qzn)default, "_RT_STRING_UNKNOWN", true)
                    {
                        Overrides = false
                    };
                    this.dhfS().TitleOnly = true;
                }
                else
                {
                    this.Qhfc();
                }
            }
            else
            {
                this.dhfS().TitleOnly = false;
                this.Style = this.Sh5g[this.styleState];
            }
            this.Oh5O.Ht4x();
            this.KhfF();
        }
    }
}
