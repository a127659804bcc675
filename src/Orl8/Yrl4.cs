/*
 * Tracks the diagram a reference object points to and subscribes to its change notifications. A
 * change triggers nCS().aLXb(). SLuw includes the link's SOlJ() text in the display string.
 */
using System;
using ELQe = lLQ0.ELQe;

namespace Orl8
{

        ////////////////////////////////////////////////////////////////////////////////////////
        public class Yrl4 : erlQ.yrlo
        {
            public override void CLuE(eI6b.FI6j definition)
            {
                base.CLuE(definition);

                // If WLuG() is null, hrax receives null; otherwise the link comes from a lookup by
                // the referred page's PackageId.
                hrax(WLuG() == null ? null : (kOSb.MasterBlobLink)Hrl2().ReferredPage.rFrX().gODS(Hrl2().ReferredPage.PackageId));
                urlv();
            }

            kOSb.MasterBlobLink referredDiagram;

            void OnReferredDiagramChanged(object sender, EventArgs e)
            {
                nCS().aLXb();
            }

            public Quaratia.DocumentModel.Objects.ReferenceDiagramObject Hrl2()
            {
                return (Quaratia.DocumentModel.Objects.ReferenceDiagramObject) WLuG();
            }

            public override void Dispose()
            {
                base.Dispose();

                hrax(null);
            }

            public kOSb.MasterBlobLink Brlz()
            {
                return referredDiagram;
            }
            /// <summary>
            /// Detaches the handler from the old link before storing the new one, so each call
            /// leaves at most one subscription. Dispose passes null to drop it.
            /// </summary>
            public void hrax(kOSb.MasterBlobLink value)
            {
                if (referredDiagram != null)
                    referredDiagram.HOaL(OnReferredDiagramChanged);

                referredDiagram = value;

                if (referredDiagram != null)
                    Brlz().AOaq(OnReferredDiagramChanged);
            }

            protected override string SLuw()
            {
                string name = WLuG().Name.Trim();
                // Trim leaves a non-null string, so an empty or blank name adds no separator.
                name = string.IsNullOrEmpty(name) ? "" : name + ELQe.ULf1(3272);

                return name + ELQe.ULf1(52480) + (Brlz() == null ? AIVB.sIVi.UIVh(ELQe.ULf1(66948)) : Brlz().SOlJ()) + ELQe.ULf1(21124);
            }

            public override KABK.fABu SLZ0()
            {
                return gUig.yUir.zUBD().tUcj();
            }
        }
}
