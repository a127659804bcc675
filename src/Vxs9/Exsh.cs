namespace Vxs9
{
    /// <summary>
    /// An entry of a style list or combo box: the style and the name it is shown under, with the
    /// default style of the list it belongs to.
    /// </summary>
    public class Exsh<T> : GnV.JnP where T : XxxR.jxx6
    {
        private readonly T defaultStyle;

        public Exsh(T style, string name, T defaultStyle)
        {
            Style = style;
            Name = name;
            this.defaultStyle = defaultStyle;
        }

        public T Style { get; }

        public string Name { get; }

        /// <summary>Lists and combo boxes show the entry by its name.</summary>
        public override string ToString() => Name;
    }
}
