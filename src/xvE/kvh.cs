namespace xvE
{
    /// <summary>
    /// What the theme needs to draw a split or drop-down button (build A holds it as JUye.hUyn):
    /// the common control description, whether the button is pressed or hovered, and whether its
    /// text and arrow parts act as one button.
    /// </summary>
    public class kvh : WvJ.yvk
    {
        private bool pressed;

        private bool hovered;

        private bool joined;

        public bool nvCC() { return pressed; }

        public void QvCb(bool value) { pressed = value; }

        public bool bvCI() { return hovered; }

        public void JvCl(bool value) { hovered = value; }

        /// <summary>True when the text and arrow parts act as one, so hover and press cover the whole button.</summary>
        public bool WvC7() { return joined; }

        public void DvCo(bool value) { joined = value; }
    }
}
