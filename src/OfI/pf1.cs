namespace OfI
{
    /// <summary>
    /// The dialog button of build C that its Cancel button (afV.SfP) derives from: build B's
    /// readable DialogButton (QuaratiaRPHelper/RPComponents/Views/ButtonWidgetBaseView.cs) under
    /// the name C's caller uses. It sets a minimum height of 26, not thin and not sized to its
    /// content, as that twin's constructor does (B's uYL4/uYkm/bYLx, which stand where wfO has
    /// MinimumHeight, esGr and the auto-size setter Qs8T); its auto width is wfO's GsKX, and
    /// with it on a new text re-fits the width, as that twin's Text does.
    /// </summary>
    public abstract class pf1 : Eff.wfO
    {
        protected pf1()
        {
            VxDz.txDm.oWct5B();
            MinimumHeight = 26d;
            esGr(false);
            Qs8T(false);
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
                // Resize after base.Text is set, because UpdateWidth measures the new Text.
                if (autoWidth)
                {
                    UpdateWidth();
                }
            }
        }
    }
}
