/*
 * Drives a step-by-step guided tour shown in a popup. CreateSteps fills steps with the text of
 * each page, and currentStep indexes it. The Next and Back handlers move currentStep and call
 * UpdateStep, which fills the labels. UpdateStep then asks GetStepTarget for the control the step
 * points at, and PositionAt places the popup beside it. popupShape is shared state:
 * UpdatePopupShape sets it, and GetArrowOffset and the painting methods read it, so the shape must
 * be chosen before the offset is computed. The last step shows a final message with no arrow and
 * no progress dots, and going past it tears the popup down the same way EndTour does.
 */
using Quaratia.Platform;
using Quaratia.Platform.WindowlessControls;
using dLvA;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Tours
{
    public class TourView : vUEa.oUEl
    {
        /// <summary>
        /// Holds the read-only text for one tour page. AlternateBody and AlternateNote are shown
        /// instead of Body and Note only on the final step, and only when ShowFinalStep returns
        /// true.
        /// </summary>
        internal class TourViewData
        {
            public TourViewData(string title, string body, string note = null, string alternateBody = null, string alternateNote = null)
            {
                DLvO.MTTr();
                this.title = title;
                this.body = body;
                this.note = note;
                this.alternateBody = alternateBody;
                this.alternateNote = alternateNote;
            }

            public string Title
            {
                get { return title; }
            }

            public string Body
            {
                get { return body; }
            }

            public string Note
            {
                get { return note; }
            }

            public string AlternateBody
            {
                get { return alternateBody; }
            }

            public string AlternateNote
            {
                get { return alternateNote; }
            }

            private readonly string title;

            private readonly string body;

            private readonly string note;

            private readonly string alternateBody;

            private readonly string alternateNote;
        }

        public qsM.MsA Client
        {
            get
            {
                return client;
            }
        }

        private Lc1K.Mc1u DiagramEditor
        {
            get
            {
                return diagramEditor;
            }
        }

        /// <summary>
        /// Popup.Host is assigned before the null check, so a null target leaves Host null and
        /// returns without moving or showing the popup. UpdatePopupShape runs first because
        /// GetArrowOffset reads popupShape. The offset is added to the target's local Location and
        /// passed through target.uOFt, and the result is used as the screen point for Show.
        /// </summary>
        private void PositionAt(XOFN.YOFg target)
        {
            Popup.bU2U(Client.KLnS());

            Popup.Host = target;

            if (target == null || target.Host == null)
            {
                return;
            }

            UpdatePopupShape(target);

            global::Quaratia.Geometry.Vector2D location = target.Location;

            global::Quaratia.Geometry.Vector2D screenLocation = target.uOFt(location + GetArrowOffset(currentStep, target));

            Popup.Hide();

            Show(screenLocation);
        }

        /// <summary>
        /// Offsets are relative to the target's Location. By default x is target.Width, which puts
        /// the popup at the target's right edge. The final step always gets (0,0).
        /// </summary>
        private global::Quaratia.Geometry.Vector2D GetArrowOffset(int step, XOFN.YOFg target)
        {
            double offsetX = target.Width;

            if (step == steps.Count - 1)
            {
                return new global::Quaratia.Geometry.Vector2D(0.0, 0.0);
            }

            // For ArrowRight, offsetX works out to -Width whatever the target's size. For example,
            // with a target 200 wide and a popup 300 wide, overlap is 100, and offsetX = -200 -
            // 100 = -300. This places the popup fully to the left of the target.
            if (popupShape == PopupShape.ArrowRight)
            {
                double overlap = Width - offsetX;
                offsetX = offsetX * -1.0 - overlap;
            }

            if (step == 0)
            {
                return new global::Quaratia.Geometry.Vector2D(offsetX, -55.0);
            }

            // Step 4 ignores the shape and always puts the popup one popup-width to the left,
            // raised 30.
            if (step == 4)
            {
                return new global::Quaratia.Geometry.Vector2D(-Width, -30.0);
            }

            return new global::Quaratia.Geometry.Vector2D(offsetX, -50.0);
        }

        /// <summary>
        /// There is no upper clamp here; UpdateStep closes the tour once currentStep reaches
        /// steps.Count.
        /// </summary>
        private void OnNextClick(object sender, b14t.c14w e)
        {
            currentStep++;
            UpdateStep();
        }

        /// <summary>
        /// There is no lower clamp here; the bound depends on UpdateStep hiding backButton on step
        /// 0.
        /// </summary>
        private void OnBackClick(object sender, b14t.c14w e)
        {
            currentStep--;
            UpdateStep();
        }

        /// <summary>
        /// Looks up the first mrIi.QrIb in Client.XLn4() and returns the OrNe flag of the element
        /// found by the same key that CleanUp passes to DLvv. Returns false when there is no such
        /// view.
        /// </summary>
        private bool IsPaneOpen()
        {
            mrIi.QrIb view = Client.XLn4().OfType<mrIi.QrIb>().FirstOrDefault<mrIi.QrIb>();

            if (view != null)
            {
                return view.Client.zHb().MLC(lLQ0.ELQe.ULf1(8084)).OrNe;
            }

            return false;
        }

        /// <summary>
        /// Does nothing unless cleanUpOnClose is set. Otherwise it calls DLvv with the key read by
        /// IsPaneOpen on the first mrIi.QrIb's client, if one exists.
        /// </summary>
        private void CleanUp()
        {
            if (!cleanUpOnClose)
            {
                return;
            }

            mrIi.QrIb view = Client.XLn4().OfType<mrIi.QrIb>().FirstOrDefault<mrIi.QrIb>();

            if (view != null)
            {
                view.Client.zHb().DLvv(lLQ0.ELQe.ULf1(8084));
            }
        }

        /// <summary>
        /// Going past the last index tears the popup down in the same steps as EndTour, but marks
        /// it detached before cleanup rather than after.
        /// </summary>
        private void UpdateStep()
        {
            if (currentStep >= steps.Count)
            {
                Popup.IsDetached = true;
                CleanUp();
                Popup.Hide();
                Visible = false;
                return;
            }

            bool flag;

            // Labels and button visibility change inside the scope returned by VOFf(true).
            // PositionAt runs after that scope ends, so it reads the Width that ShowFinalStep may
            // have set.
            using (VOFf(true))
            {
                flag = false;

                // On the final step the Back button is not touched, so it keeps the visibility set
                // on the step before. The flag returned by ShowFinalStep picks between the normal
                // and alternate texts.
                if (currentStep == steps.Count - 1)
                {
                    flag = ShowFinalStep();
                }
                else if (currentStep == 0)
                {
                    backButton.Visible = false;
                }
                else
                {
                    backButton.Visible = true;
                }

                TourViewData data = steps[currentStep];

                titleLabel.Text = data.Title;

                if (flag)
                {
                    bodyLabel.Text = data.AlternateBody;

                    noteLabel.Text = data.AlternateNote;
                }
                else
                {
                    bodyLabel.Text = data.Body;

                    noteLabel.Text = data.Note;
                }

                // The note's visibility follows the primary Note, even when the AlternateNote text
                // was assigned. Steps 2 to 4 have no note, so the label is hidden on those steps.
                bool showNote = !EVXj.StringExtensions.IsNullOrEmpty(data.Note);

                noteLabel.Visible = showNote;
            }
            PositionAt(GetStepTarget());
        }

        /// <summary>
        /// Returns true when T1lJ rejects the file name from Client.QLna(). That flag picks one of
        /// two final messages and, in UpdateStep, the alternate body and note. The method also
        /// fixes Width at 320 and rearranges the padding and buttons.
        /// </summary>
        private bool ShowFinalStep()
        {
            bool flag = !B12G.C123.O127().HL2Q().T1lJ(Client.QLna().FileName);

            Width = 320.0;

            if (flag)
            {
                finalMessage.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(105782));
            }
            else
            {
                finalMessage.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(105820));
            }

            contentPanel.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 0.0));

            headerPanel.DLlo(lLQ0.ELQe.ULf1(105690));

            buttonPanel.ALWB(backButton);

            buttonPanel.ALWB(nextButton);

            headerPanel.KO99(new BAW8.BoundingBox(0.0, 0.0, 0.0, 20.0));

            // The message wraps to the content width less the padding on both sides. For example,
            // a content width of 300 with a padding of 20 gives 260.
            double width = contentPanel.Width - horizontalPadding - horizontalPadding;

            finalMessage.Width = width;

            finalMessage.RO9Q(width);

            return flag;
        }

        /// <summary>
        /// Each numbered case finds the first instance of a type in Client.XLn4() and calls DLvv on
        /// it before returning it. If nothing is found, target stays null, and PositionAt then
        /// returns after clearing Popup.Host.
        /// </summary>
        private XOFN.YOFg GetStepTarget()
        {
            XOFN.YOFg target = null;

            switch (currentStep)
            {
                case 0:
                    {
                        rrUB.prUi widget = Client.XLn4().OfType<rrUB.prUi>().FirstOrDefault<rrUB.prUi>();

                        if (widget != null)
                        {
                            Client.zHb().DLvv(widget, false);
                            target = widget;
                        }

                        break;
                    }

                case 1:
                    {
                        // Both controls must be present. DLvv is applied to second before first,
                        // and only first becomes the target.
                        srUF.wrUL first = Client.XLn4().OfType<srUF.wrUL>().FirstOrDefault<srUF.wrUL>();
                        uryR.AryC second = Client.XLn4().OfType<uryR.AryC>().FirstOrDefault<uryR.AryC>();

                        if (first != null && second != null)
                        {
                            Client.zHb().DLvv(second, false);
                            Client.zHb().DLvv(first, false);
                            target = first;
                        }

                        break;
                    }

                case 2:
                    {
                        mrIi.QrIb view = Client.XLn4().OfType<mrIi.QrIb>().FirstOrDefault<mrIi.QrIb>();

                        if (view != null)
                        {
                            view.Client.zHb().DLvv(lLQ0.ELQe.ULf1(8006));
                            target = view.Client.zHb().MLC(lLQ0.ELQe.ULf1(8006));
                        }

                        break;
                    }

                case 3:
                    {
                        mrIi.QrIb view = Client.XLn4().OfType<mrIi.QrIb>().FirstOrDefault<mrIi.QrIb>();

                        if (view != null)
                        {
                            view.Client.zHb().DLvv(lLQ0.ELQe.ULf1(8054));
                            target = view.Client.zHb().MLC(lLQ0.ELQe.ULf1(8054));
                        }

                        break;
                    }

                case 4:
                    {
                        // The popup is anchored to toolbar.nos() after S0t(true, false) is applied
                        // to nos() and doT() and ehi() is called on the toolbar.
                        var toolbars = Client.zHb().gFE;

                        if (toolbars != null)
                        {
                            var toolbar = toolbars.bm8;
                            toolbar.nos().S0t(true, false);
                            toolbar.doT().S0t(true, false);
                            toolbars.bm8.ehi();
                            target = toolbar.nos();
                        }

                        break;
                    }

                // Reached on the final step, index 5 with the six steps from CreateSteps. The
                // popup is set to centre on its owner and returns its existing Host, so PositionAt
                // keeps the current host rather than pointing at a new control.
                default:
                    Popup.bU2U(Client.KLnS());
                    Popup.StartupLocation = StartupLocationMode.CenterOwner;
                    target = Popup.Host;
                    break;
            }

            return target;
        }

        /// <summary>
        /// Virtual, so a subclass can change how the popup is placed. By default it passes Popup
        /// and the computed point to B12G.C123.O127().dL2S.
        /// </summary>
        public virtual void Show(global::Quaratia.Geometry.Vector2D location)
        {
            B12G.C123.O127().dL2S(Popup, location, null);
        }

        /// <summary>
        /// Picks the arrow side. The shape is Normal on the final step or when there is no target.
        /// When Client.GTx() is true, it is always ArrowLeft. Otherwise the screen centres are
        /// compared: a target centred at x 900 with the diagram editor centred at 600 gives
        /// ArrowRight, with the popup sitting to the target's left.
        /// </summary>
        private void UpdatePopupShape(XOFN.YOFg target = null)
        {
            if (currentStep == steps.Count - 1 || target == null)
            {
                popupShape = PopupShape.Normal;
                return;
            }

            bool flag;

            if (Client != null && Client.GTx())
            {
                flag = false;
            }
            else
            {
                double x = GetScreenCenter(target).X;
                double x2 = GetScreenCenter(DiagramEditor).X;

                flag = (x > x2);
            }

            if (flag)
            {
                popupShape = PopupShape.ArrowRight;

                // Adds 15 of padding on the arrow's side so the content clears the arrow that
                // PaintBackground and OnPaint draw there.
                contentPanel.KO99(new BAW8.BoundingBox(0.0, 0.0, 15.0, 0.0));
            }
            else
            {
                popupShape = PopupShape.ArrowLeft;

                contentPanel.KO99(new BAW8.BoundingBox(15.0, 0.0, 0.0, 0.0));
            }
        }

        private void OnCloseClick(object sender, b14t.c14w e)
        {
            EndTour();
        }

        /// <summary>
        /// Public teardown, also used by the close button. Cleanup runs before the popup is
        /// detached and hidden.
        /// </summary>
        public void EndTour()
        {
            CleanUp();
            Popup.IsDetached = true;
            Popup.Hide();
            Visible = false;
        }

        /// <summary>
        /// Builds six pages. Indices 0 to 4 match the cases in GetStepTarget, and index 5 is the
        /// final page. Only pages 0, 1 and 5 carry a note, and only page 5 has alternate texts.
        /// </summary>
        private void CreateSteps()
        {
            steps = new List<TourViewData>();

            steps.Add(new TourViewData(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(105866)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(105902)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106072))));

            steps.Add(new TourViewData(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106182)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106220)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106338))));

            steps.Add(new TourViewData(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(35432)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106436))));

            steps.Add(new TourViewData(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(34360)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106588))));

            steps.Add(new TourViewData(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106736)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106774))));

            steps.Add(new TourViewData(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106940)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(106976)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107104)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107210)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(107342))));
        }

        /// <summary>
        /// Draws one 10×10 dot per page except the final one, so five dots. The dots start at x 130
        /// and are spaced 15 apart, so during step 2 the highlighted dot sits at x 160. A 5-high
        /// bar in the header colour is then drawn along the top of headerPanel at the position
        /// given by uO9r().
        /// </summary>
        private void PaintProgress(f1JK.i1Ju context)
        {
            xAkU.PAk1 painter = context.a1Jl();

            KABK.fABu inactiveColor = KABK.fABu.IAdg();
            KABK.fABu activeColor = KABK.fABu.jAt1();

            double num = 130.0;
            int spacing = 15;
            double num2 = headerPanel.Y + headerPanel.Height / 2.0 + 5.0;

            for (int i = 0; i < steps.Count - 1; i++)
            {
                if (i == currentStep)
                {
                    painter.QFgk(new oABs.ColorBrush(activeColor), AAfl.ShapePath.CreateEllipse(new global::Geometry.Rect(num, num2, 10.0, 10.0), 0.0, BoxModel.BorderBox));
                }
                else
                {
                    painter.QFgk(new oABs.ColorBrush(inactiveColor), AAfl.ShapePath.CreateEllipse(new global::Geometry.Rect(num, num2, 10.0, 10.0), 0.0, BoxModel.BorderBox));
                }

                num += spacing;
            }

            painter.aFg7(new oABs.ColorBrush(gUig.yUir.zUBD().TourPopUpHeader), new global::Geometry.Rect(headerPanel.uO9r().X, headerPanel.uO9r().Y, headerPanel.Width, 5.0));
        }

        /// <summary>
        /// Draws the shadowed arrow outline and the rounded body rectangle. Each shadow scope is
        /// disposed in a finally block so it ends even if a draw call throws.
        /// </summary>
        private void PaintBackground(f1JK.i1Ju context)
        {
            xAkU.PAk1 painter = context.a1Jl();
            double width = contentPanel.Width;
            double height = contentPanel.Height;
            int num = 10;
            int num2 = 10;

            if (popupShape == PopupShape.ArrowLeft)
            {
                // The arrow's vertical centre sits 10 below contentPanel.mOFa(1).Y. The tip is at
                // x 10 and the base at x 25, spanning ±10.
                double num3 = contentPanel.mOFa(1).Y + 10.0;

                AAfl.ShapePath arrow = new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[]
                {
                    new global::Quaratia.Geometry.Vector2D(25.0, num3 + 10.0),
                    new global::Quaratia.Geometry.Vector2D(10.0, num3),
                    new global::Quaratia.Geometry.Vector2D(25.0, num3 - 10.0)
                });

                IDisposable disposable = eAZd.PAZt.bAZv(painter, new Dast.Effects.Shadow(true, 0.0, 0.0, 3.0, 0.0, KABK.fABu.jABk(150, 0, 0, 0)), GO90());

                try
                {
                    painter.nFgu(KABK.fABu.jAt1().VABz(1.0), arrow);
                }
                finally
                {
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                // With a left arrow the body starts at x 25, so the arrow sticks out of its left
                // edge. With a right arrow the body stays at x 10 and the arrow's tip reaches
                // Width - 10.
                num = 25;

                num2 = 10;
            }

            if (popupShape == PopupShape.ArrowRight)
            {
                double num4 = Width - 10.0;
                double num5 = contentPanel.mOFa(1).Y + 10.0;

                AAfl.ShapePath arrow2 = new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[]
                {
                    new global::Quaratia.Geometry.Vector2D(num4 - 15.0, num5 + 10.0),
                    new global::Quaratia.Geometry.Vector2D(num4, num5),
                    new global::Quaratia.Geometry.Vector2D(num4 - 15.0, num5 - 10.0)
                });

                IDisposable disposable2 = eAZd.PAZt.bAZv(painter, new Dast.Effects.Shadow(true, 0.0, 0.0, 3.0, 0.0, KABK.fABu.jABk(150, 0, 0, 0)), GO90());

                try
                {
                    painter.nFgu(KABK.fABu.jAt1().VABz(1.0), arrow2);
                }
                finally
                {
                    if (disposable2 != null)
                    {
                        disposable2.Dispose();
                    }
                }
            }

            IDisposable disposable3 = eAZd.PAZt.bAZv(painter, new Dast.Effects.Shadow(true, 0.0, 0.0, 3.0, 0.0, KABK.fABu.jABk(150, 0, 0, 0)), GO90());

            try
            {
                painter.nFgu(KABK.fABu.jAt1().VABz(1.0), AAfl.ShapePath.CreateRoundedCornersRectangle(new global::Geometry.Rect(num, num2, width, height), 3.0, new BAW8.BoundingBox(0.0), BoxModel.BorderBox, Position.All));
            }
            finally
            {
                if (disposable3 != null)
                {
                    disposable3.Dispose();
                }
            }
        }

        /// <summary>
        /// Paint order matters. First the shadowed background, then the child content via
        /// base.OnPaint, then, on top, a triangle filled with the body colour over the arrow's
        /// base. Last, the 1-wide arrow outline is stroked again at the same coordinates as in
        /// PaintBackground.
        /// </summary>
        public override void OnPaint(f1JK.i1Ju context)
        {
            xAkU.PAk1 painter = context.a1Jl();

            double rightEdge = Width - 10.0;
            // This is the half-height of the fill triangle. It is larger than the ±10 outline, so
            // the fill fully covers the outline's base region.
            double arrowHalfHeight = 16.666666666666668;

            if (!skipBackground)
            {
                PaintBackground(context);
            }

            base.OnPaint(context);

            PopupShape shape = popupShape;

            if (shape == PopupShape.ArrowLeft)
            {
                double num = contentPanel.mOFa(1).Y + 10.0;

                painter.QFgk(new oABs.ColorBrush(gUig.yUir.zUBD().TourPopUpBodyColor), new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[]
                {
                    new global::Quaratia.Geometry.Vector2D(10.0, num),
                    new global::Quaratia.Geometry.Vector2D(35.0, num - arrowHalfHeight),
                    new global::Quaratia.Geometry.Vector2D(35.0, num + arrowHalfHeight)
                }));

                AAfl.ShapePath arrow = new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[]
                {
                    new global::Quaratia.Geometry.Vector2D(25.0, num + 10.0),
                    new global::Quaratia.Geometry.Vector2D(10.0, num),
                    new global::Quaratia.Geometry.Vector2D(25.0, num - 10.0)
                });

                painter.nFgu(new AxShape.AxLinePen(KABK.fABu.jAt1(), 1.0), arrow);
            }
            else if (shape == PopupShape.ArrowRight)
            {
                double num = contentPanel.mOFa(1).Y + 10.0;

                painter.QFgk(new oABs.ColorBrush(gUig.yUir.zUBD().TourPopUpBodyColor), new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[]
                {
                    new global::Quaratia.Geometry.Vector2D(rightEdge, num),
                    new global::Quaratia.Geometry.Vector2D(rightEdge - 25.0, num - arrowHalfHeight),
                    new global::Quaratia.Geometry.Vector2D(rightEdge - 25.0, num + arrowHalfHeight)
                }));

                AAfl.ShapePath arrow2 = new AAfl.ShapePath(new global::Quaratia.Geometry.Vector2D[]
                {
                    new global::Quaratia.Geometry.Vector2D(rightEdge - 15.0, num + 10.0),
                    new global::Quaratia.Geometry.Vector2D(rightEdge, num),
                    new global::Quaratia.Geometry.Vector2D(rightEdge - 15.0, num - 10.0)
                });

                painter.nFgu(new AxShape.AxLinePen(KABK.fABu.jAt1(), 1.0), arrow2);
            }

            // Progress dots are painted on every step except the final one.
            if (currentStep != steps.Count - 1)
            {
                PaintProgress(context);
            }
        }

        /// <summary>
        /// Takes an object but casts it to XOFN.YOFg, so any other type throws
        /// InvalidCastException. The centre is the point given by uOFt plus half the size: a
        /// location of (100,40) with a size of (80,20) gives (140,50).
        /// </summary>
        internal static global::Quaratia.Geometry.Vector2D GetScreenCenter(object a)
        {
            XOFN.YOFg control = (XOFN.YOFg)a;
            global::Quaratia.Geometry.Vector2D location = control.uOFt(control.Location);
            global::Geometry.Size2D size = control.Size;
            return location + size.ToPoint() * 0.5;
        }

        private readonly qsM.MsA client;

        /// <summary>
        /// Public so outside code can reach the popup that this view is shown in and positioned by.
        /// </summary>
        public readonly JU8a.Popup Popup;

        private readonly hOM0.wOMe contentPanel;

        private readonly nUd5.yUdP bodyLabel;

        private readonly nUd5.yUdP noteLabel;

        private readonly nUd5.yUdP titleLabel;

        private readonly WUWq.GridDefinition buttonPanel;

        private readonly vUEa.oUEl headerPanel;

        private readonly nUd5.yUdP backButton;

        private readonly oOIL.zOIq finalMessage;

        private readonly oOIL.zOIq secondaryMessage;

        private readonly XOFN.YOFg nextButton;

        /// <summary>
        /// Gates CleanUp. When it is false, closing leaves the element that IsPaneOpen checks
        /// untouched.
        /// </summary>
        private bool cleanUpOnClose;

        private List<TourViewData> steps;

        /// <summary>
        /// Zero-based index into steps. A value equal to steps.Count means the tour has finished.
        /// </summary>
        private int currentStep;

        /// <summary>
        /// Subtracted twice in ShowFinalStep, once for each side of the final message.
        /// </summary>
        private readonly int horizontalPadding;

        /// <summary>
        /// When true, OnPaint skips PaintBackground, but arrows and dots are still drawn.
        /// </summary>
        private readonly bool skipBackground;

        private readonly Lc1K.Mc1u diagramEditor;

        /// <summary>
        /// Set only by UpdatePopupShape. GetArrowOffset, PaintBackground and OnPaint read it to
        /// place and draw the arrow.
        /// </summary>
        protected PopupShape popupShape;
    }
}
