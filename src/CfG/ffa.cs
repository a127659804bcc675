using Quaratia.Platform;

namespace CfG
{
    /// <summary>
    /// A text label in a picker list that carries the value it shows; Esgn is that value.
    /// </summary>
    public class ffa<T> : V0H.TextLabel
    {
        public T Esgn { get; }

        public ffa(T value, string text, pxAF.gxAJ font, AxStringAlignment halign, AxStringAlignment valign, ControlSize size, bool selectable)
            : base(text, font, halign, valign, size, selectable)
        {
            Esgn = value;
        }
    }
}
