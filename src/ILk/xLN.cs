namespace ILk
{
    /// <summary>
    /// The widget style manager: the style list dialog (oLB.PLY) over the project's widget style
    /// sheet. Ch5D opens it, optionally adding a style to the list first, and gives back the
    /// style it added when the dialog closes with OK (null otherwise, or when nothing was added).
    /// Build C's twin for the other style kind is DLF.mLJ (uqr.XqI calls it the same way).
    /// </summary>
    public class xLN : oLB.PLY<HxxX.lxxp>
    {
        private xLN(hdw.Xdn client, HxxX.lxxp styleToAdd)
            : base(client, styleToAdd)
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Shows the style manager for client; a non-null style is added to the list when it
        /// opens (see PLY.OnShown). OK keeps the edits, anything else restores the styles.
        /// </summary>
        public static HxxX.lxxp Ch5D(hdw.Xdn client, HxxX.lxxp style)
        {
            using (xLN dialog = new xLN(client, style))
            {
                return dialog.Bh5c();
            }
        }

        protected override Quaratia.Types.Repositorydef.StyleReposity<HxxX.lxxp> qCsu()
        {
            return Client.rCA5().StyleSheet;
        }

        /// <summary>
        /// The style to select when the dialog opens: the base style of the first selected
        /// widget, or null (the default style row) when nothing is selected or it has no base.
        /// </summary>
        protected override HxxX.lxxp lCsI()
        {
            YJv.oJ2 first = Wgh.zgc.dTqq<YJv.oJ2>(Editor.GetSelectedObjects(false), new HgT.ag8<YJv.oJ2>(o => true));
            if (first == null)
            {
                return null;
            }
            return (HxxX.lxxp)first.MyStyle.BaseStyle;
        }

        /// <summary>Nothing to prepare before the list selection is made.</summary>
        protected override void uCs9()
        {
        }

        /// <summary>The edited style needs no extra set-up in this kind.</summary>
        protected override void jCsf()
        {
        }

        /// <summary>Value edits go to the styles directly (PLY.OnStyleValueChanged).</summary>
        protected override void vCsK()
        {
        }

        /// <summary>The lists are refreshed by PLY itself.</summary>
        protected override void LCsL()
        {
        }

        /// <summary>The apply button works only while widgets are selected.</summary>
        protected override bool QCsj()
        {
            return Wgh.zgc.PTqx<YJv.oJ2>(Editor.GetSelectedObjects(false));
        }

        /// <summary>Applies the edited style to the selected widgets, as the style panel does (Jqv.mtP3).</summary>
        protected override void VCsp()
        {
            if (Style != null)
            {
                ((iHx.QHs)Client.nCA0()).qkE(Style, true);
            }
        }
    }
}
