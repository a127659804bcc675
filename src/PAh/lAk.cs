/*
 * Draws a fixed-height tree row for a node: a small square marker, or a short text in its place
 * when FYQh() and yYLP() both hold. The row's text comes from its label, and activating the row
 * selects the node's entry in the owning tree and raises the tree's a7gA event.
 */
using DrxM;
using Rendering;
using lrbk;
using Mkh;
using N7s;
using NrVy;
using P57;
using System;
using xrnm;
using XrKJ;

namespace PAh
{
    public class lAk : fAT.UAv
    {
        readonly hhU.DhJ node;
        string label;
        readonly bool nodeFlag;
        /// <summary>
        /// Fixed size of 11 by 11.
        /// </summary>
        public static readonly wrnp pjBx = new wrnp(11, 11);
        public WrKo Color => node.o7RO();

        [System.Runtime.CompilerServices.SpecialName]
        public string fjB4() => label;
        [System.Runtime.CompilerServices.SpecialName]
        public void WjBd(string value) => label = value;

        [System.Runtime.CompilerServices.SpecialName]
        protected override string iFIz()
        {
            // Uses a fixed text when D2qK accepts the label; otherwise the label is formatted into
            // a second text.
            return (hUM.aUs.D2qK(fjB4()) ? DfF.nf1.i2JE(fraD.xraI.qESJ(80010)) : DfF.nf1.K2JI(fraD.xraI.qESJ(79962), new object[1] { fjB4() }));
        }

        public lAk(hhU.DhJ source) : base(-1)
        {
            node = source;
            // The node's flag is read once, at construction.
            nodeFlag = node.TFw8();
            Height = wjBy(source);
        }

        protected override void JFvA(H55 provider)
        {
            // The node's tree must be a gkk, or the cast throws InvalidCastException.
            gkk owner = (gkk)node.GetTree();
            djBm(owner.efc(node.GetId()));
            owner.a7gA(this, EventArgs.Empty);
        }

        public override void OnPaint(v7P args)
        {
            base.OnPaint(args);

            FrbA graphics = args.OqSN();
            // The marker's x position is 27 + 3, plus 6 more for a non-header node: 30 for a
            // header, 36 otherwise, and it is 7 by 7.
            prxs marker = new prxs(27 + (node.GetIsHeader() ? 0 : 6) + 3, 6, 7, 7);

            WrKo textColor = hOX.TOf.Uqam().IxTreeNodeTextColor;

            if (FYQh() && yYLP())
            {
                prxs labelBounds = marker + new prxs(0, -5, 60, 13);
                // Text takes the marker's place, and the early return skips drawing the marker.
                graphics.FFQe(DfF.nf1.i2JE(fraD.xraI.qESJ(80040)), B7o.O78.cq50().EqHg().UnWP(), textColor.mnQn(), labelBounds);
                return;
            }

            WrKo markerColor = WrKo.QnQG(4289769648u);
            Rendering.Stroke pen = markerColor.cnQc(1);

            hOX.TOf.NqMd(graphics, marker, pen, prKz.Enpm());
        }

        /// <summary>
        /// Always 17 pixels, whatever the argument.
        /// </summary>
        public static int wjBy(object source) => 17;
    }
}
