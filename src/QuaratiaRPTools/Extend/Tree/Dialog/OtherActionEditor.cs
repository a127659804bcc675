/*
 * Edits the ActionDescription of an IxOtherAction through one titled text section, writing each
 * text change straight back to the action.
 */
#region Packages
using System;
using Quaratia.DocumentModel.Interaction;
using cwp;
using mCA;
using FormatPanels;
#endregion

namespace QuaratiaRPTools.Extend.Tree.Dialog
{
    public class OtherActionEditor : FormatPanel
    {
        private readonly IxOtherAction mAction;
        private readonly jCg mDescription;

        public OtherActionEditor(IxOtherAction action)
        {
            mAction = action;
            jCg description = new jCg();
            description.KqNN(false);
            description.uYL4(50d);
            // A null description shows as an empty box. The change handler is hooked only after
            // this, so loading the text does not write back.
            description.Text = action.ActionDescription ?? "";
            mDescription = description;
            mDescription.Kq0e(new EventHandler(Description_TextChanged));
            AwM content = CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(178990)), mDescription, true);
            Content = content;
        }

        private void Description_TextChanged(object sender, EventArgs e)
        {
            mAction.ActionDescription = mDescription.Text;
        }
    }
}
