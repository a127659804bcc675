namespace zXI
{
    /// <summary>Handler of the search's replace request (FXl.YXr.uTvi).</summary>
    public delegate void kX1(object sender, NXU.cXX e);
}
