namespace Quaratia.Platform
{
    /// <summary>
    /// Specifies how a control must be attached to 
    /// the edges of its parent container.
    /// </summary>
    public enum DockStyle
    {
        /// <summary>
        /// Values are not in listed order: Top is 1, Bottom 2, Left 3, Right 4.
        /// </summary>
        None = 0, 
        Left = 3, 
        Right = 4, 
        Top = 1, 
        Bottom = 2, 
        Fill = 5
    }
}
