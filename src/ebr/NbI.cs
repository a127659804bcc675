/*
 * Panel with one text box bound to an IxOtherAction's ActionDescription: the box starts with that
 * text, a null description is shown as empty, and each change writes the box text back.
 */
using System;

namespace ebr
{
    public class NbI : JbL.sbj
    {
        private readonly Quaratia.DocumentModel.Interaction.IxOtherAction actionInterface;
        private readonly W0C.d0T TextBox;

        public NbI(Quaratia.DocumentModel.Interaction.IxOtherAction h)
        {
            VxDz.txDm.oWct5B();
            actionInterface = h;
            var descriptionBox = new W0C.d0T();
            descriptionBox.SvAJ(false);
            descriptionBox.MinimumHeight = 50d;
            descriptionBox.Text = h.ActionDescription ?? "";
            TextBox = descriptionBox;
            // The handler is attached after the starting text is set, so loading it does not write
            // back.
            this.TextBox.IvAl(new EventHandler(OnDescriptionChanged));

            Content = JbL.sbj.IMGv(hVv.VV2.DT1g(wxDc.FxDB.bJku(179340)), this.TextBox, true);
        }

        private void OnDescriptionChanged(object sender, EventArgs e)
        {
            actionInterface.ActionDescription = this.TextBox.Text;
        }
    }
}
