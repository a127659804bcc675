/*
 * Keeps one opacity value from 0 to 255 and shows it in three widgets laid out left to right: a
 * small swatch, a transparency strip and a percentage slider. A change from the strip or the
 * slider goes through OpacityValue, which clamps the value, writes it back to both widgets and
 * raises OpacityValueChanged. Clicking the swatch sets the value to 0. The updating flag, switched
 * through SetUpdating by a reentrancy guard, makes both change handlers ignore the writes that the
 * setter itself makes.
 */
#region Imports

using System;
using System.Collections.Generic;

using Quaratia.Platform;
using Quaratia.Platform.ThemedControls;
using Quaratia.Platform.Drawing;
using Size = global::Geometry.Size2D;


#endregion


namespace Quaratia.Shell.UIComponents
{
    /// <summary>Toolbar that allows manipulation of the opacity/transparency of an object</summary>
    /// <remarks>
    ///   It allows a user to alter the opacity from various sources: a transparency strip,
    ///   a percentage field, or a swatch that makes the color fully transparent.
    /// </remarks>
    public class TransparencyPanel : HorizontalStackPanel, IOpacityProvider
    {
        private readonly ColorPicker_Editor colorPicker;
        private readonly AllCanvasBoundSlider opacitySlider;
        private readonly TransparencyCanvasControl opacityCanvas;
        private readonly ColorCanvasControl colorCanvas;
        private readonly global::pIyO.SimpleWeakEvent opacityValueChangedHandlers = new global::pIyO.SimpleWeakEvent();

        /// <summary>
        /// True while OpacityValue is pushing values to the child widgets; both ValueChanged
        /// handlers return early when it is set.
        /// </summary>
        private bool updating;
        /// <summary>
        /// Alpha level in 0..255, not a percentage; OpacityColor uses it directly as the alpha.
        /// </summary>
        private int opacity;

        /// <summary>
        ///   Creates a new <see cref="TransparencyPanel"/> instance.
        /// </summary>
        public TransparencyPanel(ColorPicker_Editor colorPicker)
            :base(true, 0, true, children: null)
        {
            Vertical = false;
            Spacing = 6;
            AutoSize = true;
            this.colorPicker = colorPicker;

            colorCanvas = new ColorCanvasControl
            { 
                Color = Color.Empty,
                Size = new Size(14,14)
            };
            colorCanvas.AddClick(new EventHandler<MouseEventArgs>(ColorCanvasControl_Click));

            opacityCanvas = new TransparencyCanvasControl
            {
                Width = 136,
                Height = 14
            };
            opacityCanvas.ValueChanged += opacityTrackBar_ValueChanged;
            opacityCanvas.Color = Color.White;

            opacitySlider = new AllCanvasBoundSlider(allowFractionalSlideIncrements: true)
            {
                IsPercentage = true,
                MinValue =  0,
                MaxValue = 100,
                AutoSize = false,
                Text = "100",
                labelText = "Opacity:",
                Width = 41,
                ControlSize = ControlSize.Regular
            };
            opacitySlider.ValueChanged +=new EventHandler(opacityTextField_ValueChanged);

            this.Children = new IWidget[]
            {
                new Parcel(LayoutAlignment.Center, LayoutAlignment.Start, default(Thickness)) { Content = colorCanvas },
                new Parcel(LayoutAlignment.Center, LayoutAlignment.Start, default(Thickness)) { Content = opacityCanvas },
                opacitySlider
            };
        }

        /// <summary>
        /// Goes through the normal setter, so the slider, the strip and any listeners all update to
        /// fully transparent.
        /// </summary>
        private void ColorCanvasControl_Click(object sender, MouseEventArgs e)
        {
            OpacityValue = 0;
        }


        public int OpacityValue
        {
            get { return opacity; }

            set
            {
                using (ReentrancyGuard.Enter(SetUpdating, updating))
                {
                    // Out-of-range input is clamped rather than rejected: 300 becomes 255 and -5
                    // becomes 0.
                    opacity = value.ClampInt(0, 255);
                    // Converts alpha to a whole percent: 128 gives 50.196, which rounds to 50; 255
                    // gives 100.
                    opacitySlider.Value = (int)Math.Round((opacity / 255.0) * 100, MidpointRounding.AwayFromZero);
                    // The strip receives the raw 0..255 value, not the percentage.
                    opacityCanvas.Value = opacity;

                    // Raised on every set, even when the value did not change.
                    OnOpacityValueChanged(EventArgs.Empty);
                }
            }
        }

        public Color OpacityColor
        {
            // Combines the picker's current color with the stored alpha; a color passed to the
            // setter plays no part here.
            get { return colorPicker.Color.WithAlpha(opacity); }

            set
            {
                // Only recolors the strip; the stored opacity is left as it is.
                opacityCanvas.Color = value;
            }
        }

        public event EventHandler OpacityValueChanged
        {
            // Handlers are kept in a global::pIyO.SimpleWeakEvent and raised through it rather than through a plain
            // delegate field.
            add { opacityValueChangedHandlers.Add(value, true); }
            remove { opacityValueChangedHandlers.Remove(value); }
        }

        private void OnOpacityValueChanged(EventArgs e)
        {
           
                opacityValueChangedHandlers.Raise(this, e);
            
        }

        private void opacityTextField_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
                return;

            // Converts the percent back to alpha, truncated by the cast: 50 gives 127.5, which is
            // stored as 127.
            OpacityValue = (int)(opacitySlider.Value / 100.0 * 255.0);
        }

        private void opacityTrackBar_ValueChanged(object sender, EventArgs e)
        {
            if (updating)
                return;

            // The strip's value is already treated as an alpha level; it is only cast to int here,
            // and the setter then clamps it.
            OpacityValue = (int)opacityCanvas.Value;
        }

        /// <summary>
        /// Callback handed to ReentrancyGuard.Enter for switching the updating flag.
        /// </summary>
        private void SetUpdating(bool value)
        {
            updating = value;
        }
    }
}
