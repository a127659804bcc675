using System;
using System.Drawing;

using Quaratia;
using Quaratia.Constants;
using Quaratia.Managers;
using Quaratia.Managers.Rendering;
using Quaratia.Platform;
using Quaratia.Resources;
using Quaratia.Util;

using AxMath;
using FPMath;

using Quaratia.Platform.RichTextServices;

using Wrappers.Toggles;

namespace Wrappers
{
	using RectD = global::Geometry.Rect;
	/// <summary>
	/// Checkbox whose image is a color swatch, rebuilt from the toggle state on construction and on
	/// every value change.
	/// </summary>
	public class CheckBox : LabeledWidget
	{
		/// <summary>
		/// The widget is kept as the control; GetState and UpdateSwitch cast it to ColorToggle, so
		/// it must be one.
		/// </summary>
		public CheckBox(Surface owner, ToggleWidget widget, ControlSize size = ControlSize.Regular, ControlContext cxt = ControlContext.Panel, string id = "", bool unscalable = false)
			: base(owner, widget, size, cxt, id, unscalable, true)
		{
			// build associated switch
			UpdateSwitch();

			// redraw the switch whenever the value changes
			widget.OnChanged += Widget_Changed;
		}

        public void SetLabelColor(RGBA color)
        {
            this.control.SetLabelOverrideColor(color);
        }

		private ToggleState GetState()
		{
			// The value read from the control is cast to ToggleState, so GetValue must return one.
			return (ToggleState)this.control.GetValue();
		}

		private void Widget_Changed(object sender, EventArgs e)
		{
			UpdateSwitch();
		}
	
		private void UpdateSwitch()
		{
			bool wide = ControlSize == ControlSize.RegularWide;

			// get the size of the widget
			SizeD size = Size;

			// drawing context of the switch image
			DrawingContext ctx;

            // create the switch using the best image renderer
            using (Surface bitmap = RendererManager.BestImageRenderer.CreateBitmap(
            size, LineHeightOptions.Default, out ctx, false, true))
			{
				// position of switch
				RectD bounds = new RectD(0d, 0d, size.Width, size.Height);
				// Wide boxes get a corner value of 2 and other sizes 4, with a 2-unit border
				// inside the full image bounds.
				BoxRect box = BoxRect.Create(bounds, wide ? 2 : 4, new Thickness(2d), BoxModel.BorderBox, Position.All);

				ToggleState state = GetState();

				// color of switch when on
				if (state.On && !((ColorToggle)(object)this.control).GetSwatch().GetColor().IsTransparent)
				{
					ctx.FillRect(state.Color.ToRgba(), box);
				}
				else
				{
					// blank box crossed by a diagonal line
					RectD inner = bounds - new RectD(-2d, -2d, 4d, 4d);
					ctx.FillRect(ColorValue.White.ToRgba(), box);
					ctx.DrawLine(SkinColors.Instance.WarningColor.WithOpacity(1d), inner.TopLeft, inner.BottomRight);
				}
				// The context is disposed before the bitmap is turned into an image, so drawing is
				// finished first.
				ctx.Dispose();

				// Clearing Image first makes the next assignment a change even if the new image
				// compares equal.
				Image = null;
				Image = ImageFactory.CreateImage(bitmap);

				// redo layout, because the image changed, and we need to trigger label layout
				SizeChangedRelayout(false, false);
            }
		}
	}
}
