namespace YxyU
{
    /// <summary>
    /// Handler for the mouse events of YxyU.GlobalMouseHook.
    /// </summary>
    public delegate void oxyX(object sender, Gxyp.MouseEventWrapper e);
}
