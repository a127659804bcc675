/*
 * Acts as a toolbox entry of fixed priority 200 in the InterfaceControl context, exposing a tree,
 * a default configuration, localized text and two action descriptors to its base class. Count
 * reads the client's current document and counts its master folder ids. A static instance slot is
 * exposed through two accessors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Quaratia.Platform;

namespace C7o
{
    public class i7Y : m7c.z7B
    {
        private readonly uuw.Oun tree;

        private readonly Guid toolId;

        internal static i7Y MGj;

        [SpecialName]
        public override int XCM2()
        {
            return 200;
        }

        [SpecialName]
        public override string kCPG()
        {
            return hVv.VV2.DT1g(wxDc.FxDB.bJku(33984));
        }

        [SpecialName]
        public override ToolBoxContext FCMQ()
        {
            return ToolBoxContext.InterfaceControl;
        }

        [SpecialName]
        public override string UCMM()
        {
            return wxDc.FxDB.bJku(7862);
        }

        [SpecialName]
        protected override dax.tas tCDw()
        {
            return tree;
        }

        [SpecialName]
        protected override MF2.NF9 ACDX()
        {
            return BtyY.DefaultConfiguration;
        }

        public override string Count
        {
            get
            {
                // count stays null when there is no client or no document, and GetValueOrDefault
                // turns that into 0, so the property returns "0", never null or empty.
                int? count = null;
                hdw.Xdn client = Client;
                if (client != null)
                {
                    VJc.ProjectDocument document = client.rCA5();
                    if ((object)document != null)
                    {
                        // The count is taken over the Guid collection returned by the document's
                        // AllMasterFolderIds.
                        count = Wgh.zgc.Count<Guid>((ICollection<Guid>)document.AllMasterFolderIds);
                    }
                }
                return count.GetValueOrDefault().ToString();
            }
        }

        protected override void SCDT()
        {
            ktyr.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37580));
        }

        public void dtyq()
        {
            tree.bVT(pdN.Yd3.dWU);
        }

        [SpecialName]
        public override Guid ECQn()
        {
            return toolId;
        }

        public override mxTP.VxTl nCDq()
        {
            // Pairs a member of Uty9() with a localized label and an image; kCD0 below builds its
            // descriptor the same way.
            return new mxTP.VxTl(Uty9().pWYc(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37610)), uvO.Hv0.edit_dynamic_panel_state);
        }

        public override mxTP.VxTl kCD0()
        {
            // Uses text key 37580, the same one SCDT uses for the tooltip, so this label and that
            // tooltip show the same text.
            return new mxTP.VxTl(Uty9().UW6w(), hVv.VV2.DT1g(wxDc.FxDB.bJku(37580)), uvO.Hv0.add_page);
        }

        private void OnActivate(object sender, EventArgs e)
        {
            Client.FCAk(this);
        }

        public override void KCMP()
        {
            base.KCMP();
            // Assigned after base.KCMP() returns, so this tooltip is what yty6.Lyou keeps.
            yty6.Lyou.ToolTip = hVv.VV2.DT1g(wxDc.FxDB.bJku(37646));
        }

        /// <summary>
        /// True while the static MGj is unset; rGD returns the same field and may therefore return
        /// null.
        /// </summary>
        internal static bool tGc()
        {
            return MGj == null;
        }

        internal static i7Y rGD()
        {
            return MGj;
        }
    }
}
