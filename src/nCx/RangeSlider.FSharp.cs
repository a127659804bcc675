/*
 * Holds two controls. RangeSlider paints a rounded track with a fill on top of it. When not
 * animating, the fill's width follows Value and a centred percentage label is drawn. When
 * animating, the fill is a narrow segment moved by timer ticks, and the ticks start and stop with
 * the Animating flag and with visibility. RadioButtonSet keeps one selected button among those it
 * is given or finds by walking its content tree, and it raises SelectedButtonChanged whenever the
 * selection moves.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace nCx
{
    public class RangeSlider : Qw3.kwG
    {
        /// <summary>
        /// Built in the constructor with OnAnimatorTick as its handler; Dispose unhooks that
        /// handler, so the two must stay paired.
        /// </summary>
        private readonly I2H.M2U animator;
        /// <summary>
        /// Cycles through 0 up to but not including 100, and LoadingRect reads it as a percentage
        /// of the track.
        /// </summary>
        private double headPosition;
        /// <summary>
        /// Read as a fraction: the fill is Value times the width and the label is Value times 100,
        /// rounded. Nothing clamps it to 0..1.
        /// </summary>
        private double value;
        private bool animating;

        public RangeSlider()
        {
            animator = B7o.O78.pq5x(10d, true, new EventHandler(OnAnimatorTick), "RangeSlider", false);
        }

        private void OnAnimatorTick(object sender, EventArgs e)
        {
            // The modulo wraps the head back to the start, so 99 becomes 100 % 100 = 0 rather than
            // running past the right edge.
            headPosition = (headPosition + 1d) % 100d;
            WYUT(false, false);
        }

        public double Value
        {
            get { return value; }
            set
            {
                this.value = value;
                WYUT(false, false);
            }
        }

        public bool Animating
        {
            get { return animating; }
            set
            {
                // Only the flag decides whether a later OnVisibleChanged restarts the animator, so
                // it is stored before starting or stopping.
                animating = value;
                if (value)
                {
                    animator.Start();
                }
                else
                {
                    animator.Stop();
                }
            }
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            if (Visible)
            {
                if (Animating)
                {
                    animator.Start();
                }
            }
            else
            {
                // Hiding stops ticks but keeps Animating, so showing the control again resumes the
                // animation.
                animator.Stop();
            }
        }

        /// <summary>
        /// Leaves Animating true, so a later change to visible starts the ticks again.
        /// </summary>
        public void Stop()
        {
            animator.Stop();
        }

        public override void OnPaint(N7s.v7P painter)
        {
            var canvas = painter.OqSN();
            var clip = new ShapeGeometry.ShapePath(default(NrVy.prKz?), Quaratia.Platform.BoxModel.BorderBox);
            clip.RoundedRectangle((zrxP.Erx4)CYQ8(), hOX.TOf.Current.XqVc() / 2d, Quaratia.Platform.Position.All);
            // The rounded clip is intersected before any fill, which confines both fills,
            // including an animated segment past the right edge, to the rounded shape.
            canvas.gFQB(clip, Quaratia.Platform.Drawing.CombineMode.Intersect);

            var loadingRect = LoadingRect();
            // The track is painted first so the fill lands on top of it.
            canvas.FFQD(hOX.TOf.Uqam().SliderTrackColor.mnQn(), CYQ8());
            canvas.FFQD(hOX.TOf.Uqam().SliderColor.mnQn(), loadingRect);

            if (!Animating)
            {
                var font = hOX.TOf.Current.EqHg();
                // Math.Round uses banker's rounding, so Value 0.375 gives 37.5, which rounds to
                // 38, shown as "38%".
                var text = string.Format("{0}%", Math.Round(Value * 100d, 0));
                var hint = cYUn(text, font, 10000d, true);
                // Centres the label: a width of 200 and a text width of 40 give x = 80.
                var x = (CYQ8().Width - hint.Width) / 2d;
                var location = new irxv.srxh(x, (CYQ8().Height - hint.Height) / 2d + 0.5);
                var frame = new DrxM.prxs(location, hint);

                painter.OqSN().FFQe(text, font, hOX.TOf.Uqam().PrimaryTextColor.mnQn(), frame);
            }
        }

        private DrxM.prxs LoadingRect()
        {
            if (!Animating)
            {
                return new DrxM.prxs(0d, 0d, Value * CYQ8().Width, CYQ8().Height);
            }

            var loadingHeadPosition = headPosition / 100d;
            // The segment is always 10% of the width. With headPosition 95 and Right and Width
            // both 200, x is 190 and the width is 20.
            return new DrxM.prxs(loadingHeadPosition * CYQ8().Right, 0d, CYQ8().Width * 0.1, CYQ8().Height);
        }

        public override void Dispose()
        {
            // Stopping and unhooking before disposing means no tick runs against a disposed
            // control.
            animator.Stop();
            animator.bFxY(new EventHandler(OnAnimatorTick));
            animator.Dispose();
            base.Dispose();
        }
    }
}

namespace lCS
{
    public class RadioButtonSet : sO9.UIBase, IEnumerable<wOW.HO2>
    {
        /// <summary>
        /// SelectedButtonChanged adds and removes subscribers through this WeakEvent instead of a
        /// plain delegate field.
        /// </summary>
        private readonly WeakEvents.WeakEvent<B5z.g5l> changed = new WeakEvents.WeakEvent<B5z.g5l>();
        private wOW.HO2 selectedButton;

        public readonly List<wOW.HO2> Buttons = new List<wOW.HO2>();

        public event EventHandler<B5z.g5l> SelectedButtonChanged
        {
            add { changed.Add(value, true); }
            remove { changed.Remove(value); }
        }

        private void OnSelectedButtonChanged(B5z.g5l e)
        {
            changed.Raise(this, e);
        }

        public wOW.HO2 SelectedButton
        {
            get { return selectedButton; }
            set
            {
                // Re-selecting the current button neither deselects it nor raises the event.
                if (selectedButton == value)
                {
                    return;
                }

                if (selectedButton != null)
                {
                    // Only the old button is cleared here. Clearing it re-enters
                    // OnButtonSelectedChanged, which ignores unselected senders.
                    selectedButton.Selected = false;
                }

                selectedButton = value;
                // Also raised when value is null.
                OnSelectedButtonChanged(new B5z.g5l(value));
            }
        }

        public int SelectedIndex
        {
            // Returns -1 when nothing is selected or the selection is not in Buttons.
            get { return Buttons.IndexOf(SelectedButton); }
        }

        public void AddRange(params wOW.HO2[] radioButtons)
        {
            AddRange((IEnumerable<wOW.HO2>)radioButtons);
        }

        public void AddRange(IEnumerable<wOW.HO2> radioButtons)
        {
            if (radioButtons != null)
            {
                using (cYUy(true))
                {
                    foreach (var button in radioButtons)
                    {
                        AddButton(button);
                    }
                }
            }
        }

        public void AddButton(wOW.HO2 button)
        {
            // Subscribes before the duplicate check. An already selected button takes over the
            // selection even if it is already listed.
            button.eqvX(new EventHandler(OnButtonSelectedChanged));

            if (button.Selected)
            {
                SelectedButton = button;
            }

            if (Buttons.Contains(button))
            {
                return;
            }

            Buttons.Add(button);
        }

        private void OnButtonSelectedChanged(object sender, EventArgs e)
        {
            var button = (wOW.HO2)sender;

            if (button.Selected)
            {
                SelectedButton = button;
            }
        }

        /// <summary>
        /// Collects every button in the new content tree and adds it. The OnContentChanged
        /// subscription made here is removed in wF7Q.
        /// </summary>
        protected override void HF75(B5z.g5l a)
        {
            var tree = a.GqF3();
            var buttons = GetButtons(tree);

            FHt.jHD.IsEmpty(buttons);
            foreach (var button in buttons)
            {
                AddButton(button);
            }

            LYL7(tree.tYLj());
            tree.tYhy(new EventHandler(OnContentChanged));
            base.HF75(a);
        }

        protected override void wF7Q(B5z.g5l a)
        {
            a.GqF3().lYhJ(new EventHandler(OnContentChanged));
            base.wF7Q(a);
        }

        private void OnContentChanged(object sender, EventArgs e)
        {
            LYL7(Content.tYLj());
        }

        private IEnumerable<wOW.HO2> GetButtons(Qw3.kwG element)
        {
            var result = new List<wOW.HO2>();
            CollectButtons(element, result);
            return result;
        }

        private void CollectButtons(Qw3.kwG element, List<wOW.HO2> result)
        {
            // Recursion stops at a button, so anything nested inside a button is never searched.
            var button = element as wOW.HO2;
            if (button != null)
            {
                result.Add(button);
                return;
            }

            foreach (var child in element.FYQI())
            {
                CollectButtons(child, result);
            }
        }

        /// <summary>
        /// Walks FYQI() children, not Buttons, and a child that is not a wOW.HO2 throws
        /// InvalidCastException.
        /// </summary>
        public IEnumerator<wOW.HO2> GetEnumerator()
        {
            foreach (var child in FYQI())
            {
                yield return (wOW.HO2)child;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Together with IEnumerable, this makes collection-initializer syntax work. It goes
        /// through lYUx and does not update Buttons.
        /// </summary>
        public void Add(wOW.HO2 button)
        {
            lYUx(button, true);
        }
    }
}
