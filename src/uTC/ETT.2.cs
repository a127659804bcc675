using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace uTC
{
    // The part of ETT that opens the case editor dialog IGf.dGO, which the tree does not hold yet.
    public partial class ETT
    {
        partial void ShowCaseEditor(IxCase a, IFe.lFK b, bool c)
        {
            h49.O4E sizes = new h49.O4E();
            sizes.DialogSize = new global::Quaratia.SizeD(790d, 400d);
            sizes.MinSize = new global::Quaratia.SizeD(700d, 250d);
            pJE.tJh diagram = Mh0j();
            // Without a diagram context, the diagram comes from the case's package; a sub-package
            // is resolved through the client by its parent package id.
            if (diagram == null)
            {
                Guid packageId = a.Vmsi().WCEd();
                gzw.qzn package;
                if (!a.Vmsi().IsSubPackage)
                {
                    package = a.Vmsi();
                }
                else
                {
                    package = Client.aCAs()[packageId, default(Guid)];
                }
                diagram = ((yFn.SFf)package).Diagram;
            }
            IGf.dGO dialog = new IGf.dGO(sizes, a, diagram, Client, c);
            Client.Mai(true);
            // The copy is committed only when the dialog returns OK and ytzX() also holds.
            if (dialog.Khp2() == AxDialogResult.OK && dialog.ytzX())
            {
                DC6k(Dhvx(), b, null, true);
                // A case editor opened from the quick pick reopens the list at the new case on OK,
                // or back on the event row when cancelled.
                if (uhve.Uy2r)
                {
                    QCU.JCX caseNode = Xh0rNode(uhve.Iy2j).GetChild(0) as QCU.JCX;
                    if (caseNode != null)
                    {
                        Kh0n(caseNode.IhR3());
                        uhve.Uy2r = false;
                    }
                }
            }
            else if (uhve.Uy2r)
            {
                YCI.PC1 eventNode = (YCI.PC1)Xh0rNode(uhve.Iy2j);
                YCI.PC1.RDb row = (YCI.PC1.RDb)q9i(eventNode);
                uhve.Ty25(row.Xyfc);
                Kh0n(eventNode.shWm());
                uhve.Uy2r = false;
            }
            Client.Mai(false);
        }
    }
}
