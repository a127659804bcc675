namespace UOPu
{
    /// <summary>
    /// Entry of a style combo box: a label showing a style under its name, indented like the other
    /// combo items. Build C's twin is StyleLabels.StyleLabel, which also appends the library name
    /// for a style of a library; that suffix is made of hidden strings and is not written here.
    /// </summary>
    public class iOPZ<T> : nUd5.yUdP where T : CO4U.gO41
    {
        private readonly T style;

        public T Style => style;

        public iOPZ(T style, string text, T defaultStyle)
            : base("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
        {
            global::Prototype.Library.Core.ControlExtensions.SetValue<double>(this, Quaratia.Components.ComboBox.IndentProperty, 10d);
            this.style = style;
            Text = text;
            // The tooltip repeats the caption.
            ToolTip = text;
        }
    }
}
