namespace aWF
{
    /// <summary>
    /// Toolbar button of build B: an image and a text, with the spacing as image placement and text
    /// padding, and no thin border.
    /// </summary>
    public class aW1 : sWC.MWO
    {
        public aW1(BrbP.Jrb4 image, string text, double spacing = 5d)
            : base()
        {
            Lraj.eraw.uYtZJ6();
            Image = image;
            Text = text;
            uYkm(false);
            MYdF(new irxv.srxh(spacing, 0d));
            // Uses the spacing plus 3, e.g. 8 for the default spacing of 5.
            OYkc(spacing + 3d);
            CYdp(new xrnm.wrnp(spacing, 0d));
        }
    }
}
