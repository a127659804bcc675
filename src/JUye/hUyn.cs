namespace JUye
{
    /// <summary>
    /// What the theme needs to draw a split or drop-down button (build C: xvE.kvh): the common
    /// control description, whether the button is pressed or hovered, and whether its text and
    /// arrow parts act as one button.
    /// </summary>
    public class hUyn : AUV7.yUVk
    {
        private bool pressed;

        private bool hovered;

        private bool joined;

        public bool RUyZ() { return pressed; }

        public bool rUy0() { return hovered; }

        /// <summary>True when the text and arrow parts act as one, so hover and press cover the whole button.</summary>
        public bool NUyK() { return joined; }
    }
}
