namespace Xo4
{
    /// <summary>
    /// A floating panel's layout, kept in the document settings under the panel's id
    /// (doj.UoC.K07O/H07R): its location in the diagram editor, its expanded size and whether it
    /// is collapsed. Build A holds the same class as RydY.WydB.
    /// </summary>
    public class aoL
    {
        private global::Quaratia.SizeD size;
        private bool collapsed;

        public aoL()
        {
            VxDz.txDm.oWct5B();
        }

        public global::Geometry.Vector2D Location { get; set; }

        [System.Runtime.CompilerServices.SpecialName]
        public global::Quaratia.SizeD d08y()
        {
            return size;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void j08T(global::Quaratia.SizeD value)
        {
            size = value;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public bool w08v()
        {
            return collapsed;
        }

        [System.Runtime.CompilerServices.SpecialName]
        public void n08s(bool value)
        {
            collapsed = value;
        }
    }
}
