namespace tQW
{
    /// <summary>
    /// The plain view of a tree row (tQX.ElementBase.CreateView). Build B holds the same class as
    /// HV8.UVa, build A as MITEVEX.cDA.
    /// </summary>
    public class oQD : EQe.wQK
    {
        public oQD(tQX.ElementBase a)
            : base(a)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>True while the row's text is being edited; the label is not drawn then.</summary>
        public bool Acm()
        {
            return Aes().IsEditing();
        }
    }
}
