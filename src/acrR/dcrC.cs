/*
 * Shows a pane whose only content is a button. A click opens a dialog built from the bound object
 * Wgce(), and on an OK result the dialog's Data is stored through EgBK and the pane is reloaded.
 */
using AIVB;

namespace acrR
{
    public class dcrC : kgcm.lgct<dgBS.TgBZ>
    {
        public dcrC(qsM.MsA controller)
        {
            dLvA.DLvO.MTTr();

            this.controller_ = controller;

            var contentBody = new oOIL.zOIq();
            contentBody.Text = sIVi.UIVh(lLQ0.ELQe.ULf1(91044));
            contentBody.UO9S(true);
            contentBody.JOyk(true);
            contentBody.GOLJ(new System.EventHandler<b14t.c14w>(this.ig_AddColumnDialogButtonClicked));
            this.Content = contentBody;
        }

        protected override void tLKO()
        {
            // tLKO loads the pane through ig_LoadPane, the same method the button handler calls
            // after an OK result.
            this.ig_LoadPane();
        }

        private void ig_LoadPane()
        {
            // Nothing to do
        }

        private void ig_AddColumnDialogButtonClicked(object sender, b14t.c14w e)
        {
            var dialog = new IcVO.ycVU(Wgce().RgBl()
                , this.controller_,
                sIVi.UIVh(lLQ0.ELQe.ULf1(187968)), Wgce().DgBa(),
                Wgce().Ggca().ThisObject, Wgce().DiagramObject);

            // AllowViewReset is cleared before the dialog is shown.
            dialog.TNUd().AllowViewReset = false;

            // The dialog's Data is applied only on OK, while pNUt runs after either result.
            if (dialog.cNUw() == Quaratia.Platform.AxDialogResult.OK)
            {
                this.Wgce().EgBK(dialog.Data);

                this.ig_LoadPane();
            }

            dialog.pNUt();
        }

        private readonly qsM.MsA controller_;
    }
}
