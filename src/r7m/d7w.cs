namespace r7m
{
    using System;
    using Quaratia.Platform;
    using Quaratia.Platform.Controls;
    using MelsaVan.Models.Grid;

    /// <summary>
    /// Build C's resize constraints editor: a pin selector for the horizontal and vertical pins,
    /// toggles for fixed width and fixed height, and a reset button. Build B holds the same
    /// control as ubl.Cbj; the readable MediaWidget calls it ConstraintsEditor.
    /// The labels and tooltips of the fix toggles and the reset button are hidden strings whose
    /// build C ids are not known, so they are left out.
    /// </summary>
    public class d7w : GridTrackSizeList
    {
        private readonly PinSelector positionSelector;

        private readonly Eff.wfO fixWidthButton;

        private readonly Eff.wfO fixHeightButton;

        private readonly Eff.wfO resetButton;

        private bool isUpdating;

        private rVz.qVm changedHandlers;

        public d7w()
        {
            nshJ(new GridTrackSize[] { GridTrackSize.Fixed(68d, double.MinValue) });
            Oshq(new GridTrackSize[] { GridTrackSize.Fixed(68d, double.MinValue), GridTrackSize.Fit, GridTrackSize.Fit });
            cshi(17d);

            positionSelector = new PinSelector();
            positionSelector.AddChangedHandler(new EventHandler(OnPositionChanged));

            fixWidthButton = new Eff.wfO(uvO.Hv0.rvCz("fix_width"), new global::Quaratia.SizeD(0d, 0d), false, false, null);
            fixWidthButton.Toggle = true;
            fixWidthButton.fsEn(new EventHandler(OnFixButtonChanged));

            fixHeightButton = new Eff.wfO(uvO.Hv0.rvCz("fix_height"), new global::Quaratia.SizeD(0d, 0d), false, false, null);
            fixHeightButton.Toggle = true;
            fixHeightButton.fsEn(new EventHandler(OnFixButtonChanged));

            GridTrackSizeList fixPanel = new GridTrackSizeList();
            fixPanel.nshJ(new GridTrackSize[] { GridTrackSize.Fit, GridTrackSize.Fit });
            fixPanel.Oshq(new GridTrackSize[] { GridTrackSize.Fit });
            fixPanel.NshR(4d);
            fixPanel.AddControls(new GnV.JnP[] { fixWidthButton, fixHeightButton });

            Tto.JnPProvider fixHost = new Tto.JnPProvider(LayoutAlignment.FitCenter, LayoutAlignment.Fill, new global::Quaratia.RectD(0d, 5d, 0d, 6d));
            fixHost.Content = fixPanel;

            resetButton = new Eff.wfO(uvO.Hv0.rvCz("reset"), new global::Quaratia.SizeD(0d, 0d), false, false, null);
            resetButton.SetActive(false);
            resetButton.osDP(new EventHandler<C20.a2t>(OnResetClicked));

            Tto.JnPProvider resetHost = new Tto.JnPProvider(LayoutAlignment.Fit, LayoutAlignment.Far, new global::Quaratia.RectD(14d, 0d, 0d, 0d));
            resetHost.Content = resetButton;

            AddControls(new GnV.JnP[] { positionSelector, fixHost, resetHost });
        }

        /// <summary>
        /// Only the parts the selected objects support are shown: the pin selector for Pin, each
        /// fix toggle for its fixed size.
        /// </summary>
        public Capabilities Capabilities
        {
            set
            {
                positionSelector.Visible = value.HasFlag(Capabilities.Pin);
                fixWidthButton.Visible = value.HasFlag(Capabilities.FixedWidth);
                fixHeightButton.Visible = value.HasFlag(Capabilities.FixedHeight);
            }
        }

        public bool xtmE()
        {
            return fixWidthButton.VsE0();
        }

        public void ztmI(bool value)
        {
            // Outside writes are dropped during an internal update so they cannot interfere with
            // conflict resolution.
            if (isUpdating)
            {
                return;
            }
            fixWidthButton.KsEv(value);
        }

        public bool OtmK()
        {
            return fixHeightButton.VsE0();
        }

        public void TtmQ(bool value)
        {
            if (isUpdating)
            {
                return;
            }
            fixHeightButton.KsEv(value);
        }

        public Position otmZ()
        {
            return positionSelector.Horizontal;
        }

        public void ntmC(Position value)
        {
            if (isUpdating)
            {
                return;
            }
            positionSelector.Horizontal = value;
            UpdateResetButton();
        }

        public Position GtmD()
        {
            return positionSelector.Vertical;
        }

        public void Ftm7(Position value)
        {
            if (isUpdating)
            {
                return;
            }
            positionSelector.Vertical = value;
            UpdateResetButton();
        }

        public void Ntm8(EventHandler value)
        {
            if (changedHandlers == null)
            {
                changedHandlers = new rVz.qVm();
            }
            changedHandlers.Add(value, true);
        }

        private void OnPositionChanged(object sender, EventArgs e)
        {
            // Changes raised while the editor adjusts its own controls are ignored, so listeners
            // get one notification per user change.
            if (isUpdating)
            {
                return;
            }
            isUpdating = true;
            try
            {
                // true means the selector changed, so the selector's value is kept in a conflict.
                UpdateStates(true);
                if (changedHandlers != null)
                {
                    changedHandlers.Raise(this, EventArgs.Empty);
                }
            }
            finally
            {
                isUpdating = false;
            }
        }

        private void OnFixButtonChanged(object sender, EventArgs e)
        {
            if (isUpdating)
            {
                return;
            }
            isUpdating = true;
            try
            {
                // false means a toggle changed, so the toggle's value is kept in a conflict.
                UpdateStates(false);
                if (changedHandlers != null)
                {
                    changedHandlers.Raise(this, EventArgs.Empty);
                }
            }
            finally
            {
                isUpdating = false;
            }
        }

        /// <summary>
        /// Resolves conflicts between the pins and the fix toggles. The control the user just
        /// changed wins: a selector change clears the conflicting fix toggle, and a toggle change
        /// moves the selector back to Left or Top.
        /// </summary>
        private void UpdateStates(bool selectorChanged)
        {
            // A horizontal pin to both sides cannot coexist with a fixed width.
            if (((Enum)otmZ()).HasFlag(Position.FillHorizontal) && xtmE())
            {
                if (selectorChanged)
                {
                    fixWidthButton.ysEm(false);
                }
                else
                {
                    positionSelector.Horizontal = Position.Left;
                }
            }

            // Same rule on the vertical axis, paired with fixed height.
            if (((Enum)GtmD()).HasFlag(Position.FillVertical) && OtmK())
            {
                if (selectorChanged)
                {
                    fixHeightButton.ysEm(false);
                }
                else
                {
                    positionSelector.Vertical = Position.Top;
                }
            }

            // With fixed width on, the horizontal choice is locked. With fixed height on, the
            // vertical choice is locked.
            positionSelector.SetHorizontalEnabled(!xtmE());
            positionSelector.SetVerticalEnabled(!OtmK());
            UpdateResetButton();
        }

        /// <summary>
        /// Reset is enabled only while some value differs from the default: either toggle is on,
        /// or either pin is set.
        /// </summary>
        private void UpdateResetButton()
        {
            resetButton.SetActive(xtmE() || OtmK() || otmZ() != default(Position) || GtmD() != default(Position));
        }

        private void OnResetClicked(object sender, C20.a2t e)
        {
            // Resets the selector and turns both toggles off.
            positionSelector.Reset();
            fixWidthButton.KsEv(false);
            fixHeightButton.KsEv(false);
        }

        /// <summary>
        /// The pin selector: a three by three grid whose side toggles pin the left, top, right and
        /// bottom edges. Both toggles of an axis on pin to both sides (stretch). A value the
        /// toggles cannot show (a center pin) is kept until the user changes that axis.
        /// </summary>
        private sealed class PinSelector : GridTrackSizeList
        {
            private readonly Eff.wfO left;

            private readonly Eff.wfO top;

            private readonly Eff.wfO right;

            private readonly Eff.wfO bottom;

            private Position horizontal;

            private Position vertical;

            private rVz.qVm changedHandlers;

            public PinSelector()
            {
                nshJ(new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.OneProportion, GridTrackSize.OneProportion });
                Oshq(new GridTrackSize[] { GridTrackSize.OneProportion, GridTrackSize.OneProportion, GridTrackSize.OneProportion });
                left = CreateSide(uvO.Hv0.align_widgets_left);
                top = CreateSide(uvO.Hv0.align_widgets_top);
                right = CreateSide(uvO.Hv0.align_widgets_right);
                bottom = CreateSide(uvO.Hv0.align_widgets_bottom);
                AddControls(new GnV.JnP[] { new GnV.JnP(), top, new GnV.JnP(), left, new GnV.JnP(), right, new GnV.JnP(), bottom, new GnV.JnP() });
            }

            private Eff.wfO CreateSide(ox7b.IImage image)
            {
                Eff.wfO side = new Eff.wfO(image, new global::Quaratia.SizeD(0d, 0d), false, false, null);
                side.Toggle = true;
                side.fsEn(new EventHandler(OnSideChanged));
                return side;
            }

            public Position Horizontal
            {
                get
                {
                    return horizontal;
                }
                set
                {
                    horizontal = value;
                    left.ysEm(((Enum)value).HasFlag(Position.Left));
                    right.ysEm(((Enum)value).HasFlag(Position.Right));
                }
            }

            public Position Vertical
            {
                get
                {
                    return vertical;
                }
                set
                {
                    vertical = value;
                    top.ysEm(((Enum)value).HasFlag(Position.Top));
                    bottom.ysEm(((Enum)value).HasFlag(Position.Bottom));
                }
            }

            /// <summary>With fixed width on, the horizontal pins cannot be changed.</summary>
            public void SetHorizontalEnabled(bool value)
            {
                left.SetActive(value);
                right.SetActive(value);
            }

            /// <summary>With fixed height on, the vertical pins cannot be changed.</summary>
            public void SetVerticalEnabled(bool value)
            {
                top.SetActive(value);
                bottom.SetActive(value);
            }

            public void AddChangedHandler(EventHandler value)
            {
                if (changedHandlers == null)
                {
                    changedHandlers = new rVz.qVm();
                }
                changedHandlers.Add(value, true);
            }

            /// <summary>Both pins back to none; listeners hear of it when a pin was set.</summary>
            public void Reset()
            {
                bool changed = horizontal != default(Position) || vertical != default(Position);
                Horizontal = default(Position);
                Vertical = default(Position);
                if (changed)
                {
                    OnChanged();
                }
            }

            private void OnSideChanged(object sender, EventArgs e)
            {
                if (sender == left || sender == right)
                {
                    horizontal = (left.VsE0() ? Position.Left : Position.None) | (right.VsE0() ? Position.Right : Position.None);
                }
                else
                {
                    vertical = (top.VsE0() ? Position.Top : Position.None) | (bottom.VsE0() ? Position.Bottom : Position.None);
                }
                OnChanged();
            }

            private void OnChanged()
            {
                if (changedHandlers != null)
                {
                    changedHandlers.Raise(this, EventArgs.Empty);
                }
            }
        }
    }
}
