/*
 * A dialog of five pages. The constructor sets its title, shows the button bar and sets the accept
 * and cancel captions from looked-up strings. JLlP builds the page objects, keys each by a
 * looked-up caption and hands the map to ENF5. The stored configuration is pushed onto the object
 * returned by INF8 both in pLl6 and each time jLl5 receives a new one. tLXD fetches a fresh
 * configuration for the same package from the client and copies the current one's n1FD string into
 * it.
 */
using System;
using Quaratia;
using Quaratia.Platform;

namespace hNGC
{
    public class PNGD : CNFY.vNFB
    {
        private CNEx.DNGz firstPage;
        private wNEQ.jNEo secondPage;
        private BNET.HNEH thirdPage;
        private SNEm.rNEd fourthPage;
        private eNEZ.NNEX fifthPage;
        private L1LY.R1LB configuration;

        public PNGD(rVnT.aVnH context, Guid id) : base(context, id, false, 630.0)
        {
            dLvA.DLvO.MTTr();
            uNUS(true);
            TNUd().Title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155772));
            TNUd().ButtonBarVisible = true;
            TNUd().AcceptText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(155814));
            TNUd().CancelText = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(56218));
        }

        protected override string HLK7()
        {
            return lLQ0.ELQe.ULf1(28092);
        }

        protected override void JLlP()
        {
            firstPage = new CNEx.DNGz();
            // Only the first page is given xLl8 before it is registered.
            firstPage.MNE1(xLl8);
            secondPage = new wNEQ.jNEo();
            thirdPage = new BNET.HNEH();
            fourthPage = new SNEm.rNEd();
            fifthPage = new eNEZ.NNEX();
            VVJB.cVJj<string, XOFN.YOFg> pages = new VVJB.cVJj<string, XOFN.YOFg>();
            string key = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153064));
            pages[key] = firstPage;
            string text;
            text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36764));
            pages[text] = secondPage;
            text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(32758));
            pages[text] = thirdPage;
            text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147444));
            pages[text] = fourthPage;
            text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(147216));
            pages[text] = fifthPage;
            ENF5(pages);
        }

        protected override void pLl6()
        {
            base.pLl6();
            ((GNG2.qNGJ)INF8()).Configuration = configuration;
        }

        protected override void jLl5(l1FS.R1FZ a)
        {
            base.jLl5(a);
            // The cast throws InvalidCastException if the incoming object is not an L1LY.R1LB.
            configuration = (L1LY.R1LB)a;
            ((GNG2.qNGJ)INF8()).Configuration = configuration;
        }

        public override void tLXD()
        {
            // The string is read before Configuration is replaced, so the reloaded object receives
            // the values of the configuration currently in use.
            string text = Configuration.n1FD();
            L1LY.R1LB reloaded = (L1LY.R1LB)PublishGeneration.CtxMenuGroupsForDocOperations.GetClientConfiguration(Client, Configuration.PackageId);
            reloaded.R1FC(text);
            Configuration = reloaded;
        }
    }
}
