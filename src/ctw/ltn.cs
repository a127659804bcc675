namespace ctw
{
    /// <summary>
    /// Radio button: the check box (Htz.utm) with indeterminate off, the radio box size and the
    /// radio-button control type. Builds A and B hold it as AUwd.kUwt and wOW.HO2.
    /// </summary>
    public class ltn : Htz.utm
    {
        public ltn(string text = "", Quaratia.Platform.ControlSize size = Quaratia.Platform.ControlSize.Regular, bool autoSize = true, bool selected = false, bool contentOverBox = false, bool toggleOnSpace = true)
            : base(text, size, autoSize, selected, contentOverBox, toggleOnSpace)
        {
            VxDz.txDm.oWct5B();
            LvYV(false);
            SetBoxSize(norratra.HtN.cvnr);
            LayoutBox();
        }

        protected override Quaratia.Platform.ControlType ControlTypeToDraw()
        {
            return Quaratia.Platform.ControlType.RadioButton;
        }
    }
}
