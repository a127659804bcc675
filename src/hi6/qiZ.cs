namespace hi6
{
    /// <summary>
    /// Editor card of the add-items-to-data-set action (ii2.Oi9 builds it over KTf.ATO): one
    /// thin, auto-sized link button that opens the data-set editor.
    /// Build C's port of A's acrR.dcrC (kgcm.lgct&lt;dgBS.TgBZ&gt;(controller)), whose readable
    /// twin with C's ids is MelsaVan.Code.Pages.Binding_Editing.Responsive_Layout_Editor: A's
    /// oOIL.zOIq is Eff.wfO, UO9S is Qs8T and JOyk is esGr (as A's rNGb.JNGj and C's I68.J6a
    /// build their links), lgct is jGp.oGD and tLKO is jC6O. The button text is C's 91960, pinned
    /// at the matched site of the readable twin (A's 91044 + 916, as A's 90902/91852 run at
    /// C's 91818/92768).
    /// Left out: the click, which opens the data-set dialog (A's IcVO.ycVU, the readable
    /// twin's SettingsDialog, titled C's 183860) with the action's data set, the client, the
    /// design-to-actual column map, ThisObject and DiagramObject, and stores the edited data
    /// when it closes with OK; that dialog is declared in no build, so the button does nothing
    /// yet, and the client is not kept.
    /// </summary>
    public class qiZ : jGp.oGD<KTf.ATO>
    {
        public qiZ(hdw.Xdn client)
        {
            VxDz.txDm.oWct5B();
            Eff.wfO editButton = new Eff.wfO();
            editButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(91960));
            editButton.Qs8T(true);
            editButton.esGr(true);
            Content = editButton;
        }

        /// <summary>
        /// The card shows nothing that depends on the action, so a new target needs no refresh
        /// (A's tLKO only calls an empty load method).
        /// </summary>
        protected override void jC6O()
        {
        }
    }
}
