namespace Vxs9
{
    /// <summary>
    /// An entry of a style list or combo box: a label showing the style's name (as its tooltip
    /// too), indented like the list's other entries, with the default style of the list it
    /// belongs to (readable twin: Quaratia.RP.UI.StyleListItem).
    /// </summary>
    public class Exsh<T> : V0H.TextLabel where T : XxxR.jxx6
    {
        private readonly T defaultStyle;

        public Exsh(T style, string name, T defaultStyle)
            : base("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
        {
            fnN.xn3.TsF3<double>(this, Qf6.QfZ.rs1N, 10d);
            Style = style;
            Name = name;
            this.defaultStyle = defaultStyle;
            Text = name;
            ToolTip = name;
        }

        public T Style { get; }

        public string Name { get; }

        /// <summary>Lists and combo boxes show the entry by its name.</summary>
        public override string ToString() => Name;
    }
}
