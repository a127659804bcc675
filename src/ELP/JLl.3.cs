namespace ELP
{
    /// <summary>
    /// The member of JLl that needs JLl.MhfN, which is not written yet (its two style names are
    /// hidden strings with no build C id known).
    /// </summary>
    public abstract partial class JLl
    {
        /// <summary>
        /// Builds the style of the edited state from the preview objects, stores it for that state
        /// and shows it (build B's pT3.K7we, build A's Gg2q.xg2i).
        /// </summary>
        protected void Qhfc()
        {
            this.dhfS().TitleOnly = false;
            this.Sh5g[this.styleState] = JLl.MhfN(this.Ehfp(), this.styleState);
            this.Style = this.Sh5g[this.styleState];
            this.KhfF();
        }
    }
}
