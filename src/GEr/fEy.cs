/*
 * Builds the content of a dialog: a one-column grid holding a title, a painted options area, a
 * description and a confirm button. The options area draws two cards, one for true and one for
 * false, from the rectangles in _yesOptionBounds and _noOptionBounds. A click is tested against
 * those same rectangles, so painting and hit-testing stay aligned only while both fields describe
 * what is on screen. A hit on a card writes that card's bool to every item in Clients, and the
 * confirm button calls Ok on the result of D7NI(). A static s_instance is exposed through a null
 * check and a getter.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;

namespace GEr
{
    public partial class fEy : mEc.hEL
    {
        private sWC.MWO _confirmButton;
        private DrxM.prxs _yesOptionBounds;
        private DrxM.prxs _noOptionBounds;
        internal static fEy s_instance;

        private void OnIgnoredEvent(object a, EventArgs b)
        {
        }

        private void OnOtherIgnoredEvent(object a, EventArgs b)
        {
        }

        private void BuildContent()
        {
            var result = new GridDefinitions.GridDefinition();
            // Four row sizes, matched in order to the four children passed at the end: only the
            // options row uses Star, while the title, description and button rows use Fit.
            result.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            result.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            result.PYL2(new NrVy.prKz(0, 0, 0, 0));
            result.SYhT(new EventHandler<N7s.v7P>(OnContainerPaint));

            var title = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(135712)),
                new orKY.DrKi(hOX.TOf.Current.kqah(), 21), AxStringAlignment.Near,
                AxStringAlignment.Center, ControlSize.Regular, true)
            {
                HorizontalAlignment = AxStringAlignment.Center
            };
            title.PYL2(new NrVy.prKz(0, 20, 0, 0));

            var options = new Ywq.Gwu();
            options.SYhT(new EventHandler<N7s.v7P>(OnOptionsPaint));
            options.eYmH(new EventHandler<P57.H55>(OnOptionsClick));

            var description = new eCr.MCy(DfF.nf1.i2JE(fraD.xraI.qESJ(135798)), null,
                AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
            {
                HorizontalAlignment = AxStringAlignment.Center
            };
            description.PYL2(new NrVy.prKz(0, 0, 0, 21));

            var confirmButton = new sWC.MWO
            {
                Text = DfF.nf1.i2JE(fraD.xraI.qESJ(136030))
            };
            confirmButton.bYLx(false);
            confirmButton.uYL4(32);
            confirmButton.uYkm(false);
            confirmButton.OYdK(CustomDrawType.OK);
            confirmButton.PYL2(new NrVy.prKz(228, 0, 228, 20));
            _confirmButton = confirmButton;
            _confirmButton.eYmH(new EventHandler<P57.H55>(OnConfirmClick));

            var newLinkButton = new LOj.XOw("", ControlSize.Regular, true, false, false, true)
            {
                Text = DfF.nf1.i2JE(fraD.xraI.qESJ(131516)),
                Selected = Gei.deX.Bcf
            };
            newLinkButton.eqvX(new EventHandler(OnSelectAllClick));

            // The array order sets the rows: title in row 0, options in the Star row 1,
            // description in row 2 and the button in row 3.
            result.LYU6(new Qw3.kwG[] { title, options, description, _confirmButton });
            Content = result;
        }

        private void OnContainerPaint(object a, N7s.v7P b)
        {
            // Nothing is painted unless cq50().zqaQ() returns true; DrawOption uses the same check
            // to choose its fill and shadow colors.
            if (!B7o.O78.cq50().zqaQ()) return;
            var graphics = b.OqSN();
            var color = XrKJ.WrKo.QnQG(0xFF3F3F3Fu);
            // The sender is cast to Qw3.kwG for its xYLk() area, so a sender of any other type
            // throws here.
            graphics.FFQD(color.mnQn(), ((Qw3.kwG) a).xYLk());
        }

        private void OnOptionsClick(object a, P57.H55 b)
        {
            var sender = (Ywq.Gwu) a;
            var point = b.GqFY();
            var isYesClicked = _yesOptionBounds.Contains(point);
            // The No bounds are tested only when Yes missed, so a point inside both rectangles
            // counts as Yes.
            var isNoClicked = !isYesClicked && _noOptionBounds.Contains(point);
            if (isYesClicked || isNoClicked)
            {
                // Every item from Clients gets the same bool: true for Yes, false for No. An empty
                // collection leaves nothing changed.
                foreach (var value in xeq.peu.AYg().Clients)
                    value.lF37(isYesClicked);
            }

            // Runs on every click, whether or not a card was hit.
            sender.WYUT(false, false);
        }

        private void OnOptionsPaint(object a, N7s.v7P b)
        {
            var graphics = b.OqSN();
            DrawOption(graphics, _yesOptionBounds, true, t7O.c77.single_key_yes, DfF.nf1.i2JE(fraD.xraI.qESJ(136072)));
            DrawOption(graphics, _noOptionBounds, false, t7O.c77.single_key_no, DfF.nf1.i2JE(fraD.xraI.qESJ(136214)));
        }

        private void DrawOption(lrbk.FrbA a, DrxM.prxs b, bool c, BrbP.Jrb4 d, string e)
        {
            const double width = 30;
            // A card is highlighted when its bool c equals Gei.deX.Bcf, so exactly one of the two
            // cards is drawn as selected.
            var selected = c == Gei.deX.Bcf;
            var shape = ShapeGeometry.ShapePath.Rectangle(b, width, default(NrVy.prKz?), BoxModel.BorderBox, Position.All);

            XrKJ.WrKo shadowColor;
            // Selected cards get one shadow color; unselected cards pick one of two others from
            // the same cq50().zqaQ() check used for painting.
            if (selected)
                shadowColor = XrKJ.WrKo.snU8(150, 119, 119, 119);
            else if (B7o.O78.cq50().zqaQ())
                shadowColor = XrKJ.WrKo.snU8(150, 0, 0, 0);
            else
                shadowColor = XrKJ.WrKo.snU8(150, 219, 219, 219);

            var shadow = new VrxX.brxf(
                true,
                3,
                l50.i5Q.YqR6(B7o.O78.Gqyu()) ? -7 : 7,
                15,
                0,
                shadowColor);

            // The state is saved before the shadowed fill and restored afterwards, so the border
            // and text drawn later use the saved state.
            var state = a.Save();
            using (lrVk.hrVA.xnvt(a, shadow, b))
            {
                var fillColor = B7o.O78.cq50().zqaQ()
                    ? XrKJ.WrKo.QnQG(0xFF282828u)
                    : XrKJ.WrKo.WnfR();
                a.kFQ9(fillColor.mnQn(), shape);
            }

            a.MF5f(state);

            var border = selected
                ? new Rendering.Stroke(XrKJ.WrKo.QnQG(0xFF179AD7u), 3)
                : new Rendering.Stroke(XrKJ.WrKo.QnQG(0xFFDEDEDEu), 1);
            // Selected cards get a width-3 border, others a width-1 border, drawn after the
            // restore.
            a.yF5q(border, shape);

            // Parts stack down from b.Y: caption at +12 (height 50), image band at +46 (height
            // 128), label at +183 (height 100); with b.Y = 100 the label spans 283 to 383.
            var textRect = new DrxM.prxs(b.X, b.Y + 12, b.Width, 50);
            var textColor = selected ? XrKJ.WrKo.QnQG(0xFF179AD7u) : hOX.TOf.Uqam().AccentColor;
            // The caption depends only on c, while the image d and label e come from the caller.
            var caption = c
                ? DfF.nf1.i2JE(fraD.xraI.qESJ(136400))
                : DfF.nf1.i2JE(fraD.xraI.qESJ(136392));
            a.FFQe(caption, new orKY.DrKi(hOX.TOf.Current.kqah(), 24), textColor.mnQn(), textRect,
                TextFormatting.TextFormat.TopCenter());

            var checkMarkRect = new DrxM.prxs(b.X, b.Y + 46, b.Width, 128);
            // The image keeps its own size d.Size and is centered inside the 128-high band.
            var imageRect = lrVk.hrVA.Center(new DrxM.prxs(irxv.srxh.BcjK, d.Size), checkMarkRect).Vcjt(0);
            a.YFQM(d, imageRect);

            var passCheckMark = new DrxM.prxs(b.X, b.Y + 183, b.Width, 100);
            a.FFQe(e, new orKY.DrKi(hOX.TOf.Current.kqah(), 9), hOX.TOf.Uqam().PrimaryTextColor.mnQn(),
                passCheckMark, TextFormatting.TextFormat.TopCenter());
        }

        private void OnConfirmClick(object a, P57.H55 b)
        {
            D7NI().Ok();
        }

        private void OnSelectAllClick(object a, EventArgs b)
        {
            var c = (LOj.XOw) a;
            // Every item in Clients gets the control's current Selected value; an empty collection
            // changes nothing.
            foreach (var value in xeq.peu.AYg().Clients)
                value.lF37(c.Selected);
        }

        internal static bool IsInstanceMissing()
        {
            // Stays true until s_instance is assigned; none of the methods here assign it.
            return s_instance is null;
        }

        internal static fEy GetInstance()
        {
            // Can return null, so callers check IsInstanceMissing first.
            return s_instance;
        }
    }
}
