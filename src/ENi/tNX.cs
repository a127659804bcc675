/*
 * Draws this flat popup button's image from its command's color state, and redraws it each time
 * the command raises the event subscribed in the constructor. DUi forwards a value to the command.
 */
using System;
using Quaratia.Platform;

namespace ENi
{
	public class tNX : ON3.wNG
	{
		/// <summary>
		/// flag is the base skipInvoke flag (with it set, a click only releases the command); the
		/// final true makes the base button flat.
		/// </summary>
		public tNX(BrbP.Jrb4 shape, CNI.PopupPropertyEditor command, ControlSize size = ControlSize.Regular, ControlContext context = ControlContext.Panel, string toolTip = "", bool flag = false)
			: base(shape, command, size, context, toolTip, flag, true)
		{
			Lraj.eraw.uYtZJ6();
			// This runs after the base constructor has applied the ControlSize, so Size is already
			// final. It replaces the image that the base assigned.
			UpdateImage();
			command.tFvq(new EventHandler(OnCommandChanged));
		}

		public void DUi(qreK.PropertyValue value)
		{
			RUc().sFr9(value);
		}

		private VrxX.brxf GetColorState()
		{
			return (VrxX.brxf)RUc().CFrD();
		}

		private void OnCommandChanged(object sender, EventArgs e)
		{
			UpdateImage();
		}

		private void UpdateImage()
		{
			bool isWide = eYdW() == ControlSize.RegularWide;
			xrnm.wrnp size = Size;
			lrbk.FrbA graphics;
			BrbP.Jrb4 bitmap = B7o.O78.oqyr().dFWL(size, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, out graphics, false, true);
			try
			{
				DrxM.prxs bounds = new DrxM.prxs(0.0, 0.0, size.Width, size.Height);
				// Both fill branches reuse this one border shape. Its second argument is 2 for
				// RegularWide buttons and 4 otherwise.
				ShapeGeometry.ShapePath border = ShapeGeometry.ShapePath.Rectangle(bounds, isWide ? 2 : 4, new NrVy.prKz(2.0), BoxModel.BorderBox, Position.All);
				VrxX.brxf state = GetColorState();
				// The stored color is painted only when the state is on and the command's source
				// color is not transparent. Otherwise the shape gets the empty color and a
				// warning-colored line across the inner rectangle.
				if (state.On && !((vNC.INO)RUc()).uQk().rv2().IsTransparent)
				{
					XrKJ.WrKo color = state.Color;
					graphics.kFQ9(color.mnQn(), border);
				}
				else
				{
					DrxM.prxs inner = bounds - new DrxM.prxs(-2.0, -2.0, 4.0, 4.0);
					XrKJ.WrKo emptyColor = XrKJ.WrKo.WnfR();
					graphics.kFQ9(emptyColor.mnQn(), border);
					XrKJ.WrKo warningColor = hOX.TOf.Uqam().WarningColor;
					graphics.dF52(warningColor.cnQc(1.0), inner.GFWh(), inner.lFWF());
				}
				graphics.Dispose();
				Image = null;
				Image = U75.t7F.Hq9J(bitmap);
				WYUT(false, false);
			}
			finally
			{
				// The bitmap is disposed whether or not the drawing throws.
				if (bitmap != null)
				{
					bitmap.Dispose();
				}
			}
		}
	}
}
