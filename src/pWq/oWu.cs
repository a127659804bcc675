namespace pWq
{
    /// <summary>
    /// OK button of build B's dialogs: 26 high, not flat, not sized to its content, drawn as OK;
    /// with bY4K on, its width follows its text.
    /// </summary>
    public class oWu : sWC.MWO
    {
        private bool autoWidth;

        public oWu()
        {
            Lraj.eraw.uYtZJ6();
            uYL4(26d);
            uYkm(false);
            bYLx(false);
            Text = null;
            OYdK(Quaratia.Platform.WindowlessControls.CustomDrawType.OK);
        }

        public void bY4K(bool value)
        {
            autoWidth = value;
            if (value)
            {
                UpdateWidth();
            }
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                if (autoWidth)
                {
                    UpdateWidth();
                }
            }
        }

        /// <summary>
        /// The text width plus the theme's padding on both sides, but never below the theme's
        /// minimum button width.
        /// </summary>
        private void UpdateWidth()
        {
            xrnm.wrnp size = Qw3.kwG.cYUn(Text, Font, 10000d, true);
            eYL5(System.Math.Max(size.Width + B7o.O78.cq50().tqHU * 2d, B7o.O78.cq50().mqHL));
        }
    }
}
