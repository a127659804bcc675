using System;
using Quaratia.DocumentModel.Interaction;

namespace Nyu
{
    /// <summary>
    /// Action page of the expand/collapse tree action: one editor with an expand and a collapse
    /// option. Build C's port of build A's dN6X.NN6W (made where A's tNDH.CaseEditorDialog makes
    /// it, as C's Ebc.hbB makes this), with A's editor EN6S.FN6Z as the nested ExpandCollapseEditor
    /// (B's IpE.RpS); the model is C's gCx.ECs (A's fgYA.IxExpandCollapseTreeAction).
    /// A's page caption (ULf1(184588)) and option labels (ULf1(184664), ULf1(184680)) are hidden
    /// strings whose build C ids are not known, so the caption is left unset and the labels empty.
    /// </summary>
    public class cyq : hGS.LGi<gCx.ECs>
    {
        public cyq(pJE.tJh target, IxAction action, hdw.Xdn client) : base(target, action, client)
        {
            VxDz.txDm.oWct5B();
        }

        protected override jGp.oGD<gCx.ECs> MC6H(hdw.Xdn client)
        {
            // A fresh editor is built for each request and bound to the current row, cast through
            // object to the model type.
            ExpandCollapseEditor editor = new ExpandCollapseEditor();
            editor.KtpZ((gCx.ECs)(object)uMIE().GetSelectedItem());

            return editor;
        }

        /// <summary>
        /// The two exclusive options; true on the model checks expand, false checks collapse.
        /// </summary>
        private class ExpandCollapseEditor : jGp.oGD<gCx.ECs>
        {
            private readonly Sns.mfz optionGroup;

            private readonly Eff.wfO expandOption;
            private readonly Eff.wfO collapseOption;

            public ExpandCollapseEditor()
            {
                VxDz.txDm.oWct5B();

                expandOption = JbL.sbj.FMG1(uvO.Hv0.ix_expand, string.Empty);
                collapseOption = JbL.sbj.FMG1(uvO.Hv0.ix_collapse, string.Empty);
                optionGroup = JbL.sbj.WMGK(new Eff.wfO[] { expandOption, collapseOption });
                optionGroup.Dsla(new EventHandler(OnOptionChanged));
                Content = optionGroup;
            }

            protected override void jC6O()
            {
                if (Itpl() == null)
                {
                    return;
                }

                if (Itpl().Expand)
                {
                    expandOption.KsEv(true);
                }
                else
                {
                    collapseOption.KsEv(true);
                }
            }

            private void OnOptionChanged(object sender, EventArgs e)
            {
                // Changes raised while the editor is being filled are not written back.
                if (btpb)
                {
                    return;
                }

                // Every selection other than expand counts as false, collapse included.
                Itpl().Expand = ReferenceEquals(optionGroup.qsIN(), expandOption);
            }
        }
    }
}
