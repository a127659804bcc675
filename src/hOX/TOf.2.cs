/*
 * Numeric text fields and custom control painting. Each parse helper returns a success flag with
 * the value, or (false, -1.0) on failure, and its formatter turns the value back into text, with
 * "" for an indeterminate value. The drawing methods take the canvas as an object, cast it to
 * lrbk.FrbA, and read colors from Uqam(). WqMc picks a painter from the control type. The group
 * and split-button painters get their border strokes from xqM1, which uses eqMu to dim disabled
 * colors to alpha 0.2.
 */
using System;
using Quaratia.Platform;

namespace hOX
{
	public abstract partial class TOf
	{
		public static (bool parseSuccess, double value) Aqw0(object text, double scale)
		{
			if (hUM.aUs.D2qK(text))
			{
				return (parseSuccess: false, value: -1.0);
			}
			try
			{
				// The text equal to DqDm[0] maps straight to 0.0 without parsing, which matches
				// VqwC writing DqDm[0] for zero. Any other text is converted with the scale by
				// snWH. A FormatException from it is caught and turns into the failure tuple.
				double num = (((string)text != DqDm[0]) ? orKY.DrKi.snWH(text, scale) : 0.0);
				// Only values that IsBetween 0.0 and TqDQ (with its flag true) succeed. Anything
				// else falls through to (false, -1.0).
				if (global::MathUtilities.MathExtensions.IsBetween(num, 0.0, TqDQ, true))
				{
					return (parseSuccess: true, value: num);
				}
			}
			catch (FormatException)
			{
			}
			return (parseSuccess: false, value: -1.0);
		}

		public static string VqwC(Trex.GreV<double> value, double scale)
		{
			if (!value.Indeterminate)
			{
				// Zero is written as DqDm[0] rather than formatted, so Aqw0 reads it back as
				// exactly 0.0.
				if (value.Value != 0.0)
				{
					return orKY.DrKi.WnWa(value.Value, scale);
				}
				return DqDm[0];
			}
			return "";
		}

		public static string iqwt(Trex.GreV<double> value, double scale)
		{
			return VqwC(value, scale);
		}

		/// <summary>
		/// Differs from Aqw0 in two ways: there is no special text for zero, and the lower bound is
		/// hqDU instead of 0.0.
		/// </summary>
		public static (bool parseSuccess, double value) qqMr(object text, double scale)
		{
			if (hUM.aUs.D2qK(text))
			{
				return (parseSuccess: false, value: -1.0);
			}
			try
			{
				double num = orKY.DrKi.snWH(text, scale);
				if (global::MathUtilities.MathExtensions.IsBetween(num, hqDU, TqDQ, true))
				{
					return (parseSuccess: true, value: num);
				}
			}
			catch (FormatException)
			{
			}
			return (parseSuccess: false, value: -1.0);
		}

		/// <summary>
		/// Unlike VqwC, zero is formatted by WnWa like any other value.
		/// </summary>
		public static string rqMj(Trex.GreV<double> value, double scale)
		{
			if (!value.Indeterminate)
			{
				return orKY.DrKi.WnWa(value.Value, scale);
			}
			return "";
		}

		/// <summary>
		/// Null or empty text counts as success and leaves target unchanged. Otherwise the text
		/// goes through double.Parse with the current culture, is normalized to degrees and stored
		/// with znyc. A FormatException returns false and also leaves target unchanged.
		/// </summary>
		public static bool BqM7(Trex.GreV<double> target, object text)
		{
			if (string.IsNullOrEmpty((string)text))
			{
				return true;
			}
			try
			{
				target.znyc(global::MathUtilities.MathExtensions.NormalizeDegrees(double.Parse((string)text)));
				return true;
			}
			catch (FormatException)
			{
			}
			return false;
		}

		public static string WqMG(Trex.GreV<double> value)
		{
			if (!value.Indeterminate)
			{
				double num = value.Value;
				return num.ToString();
			}
			return "";
		}

		public static void vqMO(object canvas, irxv.srxh start, double endX, bool useAccentColor = true)
		{
			// A horizontal run: the end point reuses start.Y. NqM2 below is the vertical twin and
			// keeps start.X.
			WqMg(canvas, start, new irxv.srxh(endX, start.Y), useAccentColor);
		}

		public static void NqM2(object canvas, irxv.srxh start, double endY, bool useAccentColor = true)
		{
			WqMg(canvas, start, new irxv.srxh(start.X, endY), useAccentColor);
		}

		private static void WqMg(object canvas, irxv.srxh start, irxv.srxh end, bool useAccentColor)
		{
			// The accent color is the default. Passing false draws the line in the warning color
			// instead.
			XrKJ.WrKo color = useAccentColor ? Uqam().PrimaryUiAccentColor : Uqam().WarningColor;
			Rendering.Stroke pen = new Rendering.Stroke(color, 2.0);
			((lrbk.FrbA)canvas).dF52(pen, start, end);
			// The marker is an ellipse at the start point, drawn after the line. It is filled with
			// the background color first and then outlined with the same pen, so the line under it
			// is hidden and the outline stays on top.
			ShapeGeometry.ShapePath marker = new ShapeGeometry.ShapePath(default(NrVy.prKz?), BoxModel.BorderBox);
			marker.Ellipse((zrxP.Erx4)EqDb.BcIY(start));
			((lrbk.FrbA)canvas).kFQ9(Uqam().PrimaryBackgroundColor.mnQn(), marker);
			((lrbk.FrbA)canvas).yF5q(pen, marker);
		}

		public double rqHJ()
		{
			// Default stroke width for vqMq when no thickness is given.
			return 1.0;
		}

		public void vqMq(lrbk.FrbA canvas, Qw3.kwG element, XrKJ.WrKo color, bool vertical = false, int inset = 0, double? thickness = null)
		{
			Rendering.Stroke zrKc = new Rendering.Stroke(color, thickness ?? rqHJ());
			// Vertical mode draws at x = floor(Width / 2), from inset down to the bottom minus
			// inset.
			if (vertical)
			{
				double num = global::MathUtilities.MathExtensions.Floor(element.Width / 2.0);
				canvas.dF52(zrKc, num, inset, num, element.CYQ8().Bottom - inset);
				return;
			}
			// A text element whose Text passes Y2qf gets its text drawn centered, with a line on
			// each side that stops 15 units from the text. In this case inset is not used.
			if (element is eCr.MCy mCy && hUM.aUs.Y2qf(mCy.Text))
			{
				TextFormatting.TextFormat frKF = TextFormatting.TextFormat.Default;
				frKF.HorizontalAlignment = AxStringAlignment.Center;
				frKF.VerticalAlignment = mCy.VerticalAlignment;
				frKF.Trimming = mCy.Trimming;
				FrKM.ErKs erKs = new FrKM.ErKs((!mCy.yYLP()) ? Uqam().DisabledTextColor : mCy.CYLN());
				canvas.FFQe(mCy.Text, mCy.Font, (PrKP.xrK4)erKs, mCy.CYQ8(), frKF);
				// The text is measured with a 10000 maximum width, so the gap follows its width on
				// a single line.
				xrnm.wrnp textSize = B7o.O78.yq59(mCy.Text, mCy.Font, Quaratia.Platform.RichTextServices.LineHeightOptions.Default, 10000.0, true);
				double num2 = global::MathUtilities.MathExtensions.Floor(element.Height / 2.0);
				// Example: Width 200 and text width 40 give a left line from 0 to 100 - 20 - 15 =
				// 65 and a right line from 135 to the right edge.
				canvas.dF52(zrKc, 0.0, num2, element.Width / 2.0 - textSize.Width / 2.0 - 15.0, num2);
				canvas.dF52(zrKc, element.Width / 2.0 + textSize.Width / 2.0 + 15.0, num2, element.CYQ8().Right, num2);
				return;
			}
			double num3 = global::MathUtilities.MathExtensions.Floor(element.Height / 2.0);
			// Plain separator: a horizontal line at floor(Height / 2), shortened by inset at both
			// ends.
			canvas.dF52(zrKc, inset, num3, element.CYQ8().Right - inset, num3);
		}

		public void IqMY(lrbk.FrbA canvas, DrxM.prxs bounds, string label, orKY.DrKi font, double labelX, bool drawBottomBorder)
		{
			if (drawBottomBorder)
			{
				ShapeGeometry.ShapePath rrKI = new ShapeGeometry.ShapePath(default(NrVy.prKz?), BoxModel.BorderBox);
				rrKI.Snas(new NrVy.prKz(0.0, 0.0, 0.0, 1.0));
				DrxM.prxs prxs = bounds + bqV9();
				rrKI.LineTo(prxs.GFWh(), prxs.YFWe());
				// The stroke runs between Save and restore (MF5f), so any canvas state it changes
				// does not leak out.
				Brbv.Jrbh jrbh = canvas.Save();
				canvas.yF5q(Uqam().PrimaryBorderColor.cnQc(1.0), rrKI);
				canvas.MF5f(jrbh);
			}
			if (string.IsNullOrEmpty(label))
			{
				return;
			}
			xrnm.wrnp u = canvas.YFQT(label, font, 65000.0, true);
			// The label sits just above bounds, and its top is clamped at 0. Example: bounds.Y 10
			// with a label height of 16 gives y = 0.
			double num = Math.Max(bounds.Y - u.Height, 0.0);
			DrxM.prxs r = new DrxM.prxs(new irxv.srxh(labelX, num), u);
			canvas.FFQe(label, font, Uqam().PrimaryTextColor.mnQn(), r);
		}

		public void uqMn(lrbk.FrbA canvas, string text, orKY.DrKi font, GrVi.drVX fill, TextFormatting.TextFormat format, bool enabled, DrxM.prxs bounds, bool useMaxWidth = false)
		{
			// The clip to bounds is set inside a save/restore pair, so it does not affect later
			// drawing.
			Brbv.Jrbh jrbh = canvas.Save();
			canvas.gFQB(bounds, Quaratia.Platform.Drawing.CombineMode.Intersect);
			PrKP.xrK4 brush = enabled ? fill.CFQa((zrxP.Erx4)bounds, false) : Uqam().DisabledTextColor.mnQn();
			// useMaxWidth widens the layout rectangle by double.MaxValue, while the clip still
			// limits what shows to bounds.
			xrnm.wrnp extent = useMaxWidth ? new xrnm.wrnp(double.MaxValue, 0.0) : xrnm.wrnp.ncIT;
			canvas.FFQe(text, font, brush, bounds + extent, format);
			canvas.MF5f(jrbh);
		}

		public double aqHd()
		{
			return 1000.0;
		}

		public double BqHA()
		{
			return 3000.0;
		}

		public irxv.srxh zqHs()
		{
			return new irxv.srxh(0.0, 20.0);
		}

		public void WqMc(lrbk.FrbA canvas, g7i.Q7X control)
		{
			DrxM.prxs prxs = control.NqsW();
			// A zero-width or zero-height control paints nothing. A type not listed in the switch
			// throws ArgumentOutOfRangeException.
			if (prxs.Width == 0.0 || prxs.Height == 0.0)
			{
				return;
			}
			switch (control.dqss())
			{
			case ControlType.Button:
				sqMB(canvas, control, false, 2.0, null, null);
				break;
			case ControlType.ButtonGroup:
				PqM0(canvas, (P7R.V7Y)(object)control);
				break;
			case ControlType.PlusMinusButton:
				Sqag(canvas, control.NqsW(), l50.i5Q.Fqi8(control.State), ControlState.Normal);
				break;
			case ControlType.SplitButton:
			case ControlType.DropDownButton:
				zqMC(canvas, (T7L.E7t)(object)control);
				break;
			case ControlType.Checkbox:
				Eqa7(canvas, control);
				break;
			case ControlType.RadioButton:
				GqaO(canvas, control);
				break;
			case ControlType.GridHeader:
				fqMz(canvas, control, false, false, false, 3.0);
				break;
			case ControlType.TextBox:
				SqM8(canvas, control);
				break;
			case ControlType.ComboBox:
			case ControlType.DropDownList:
				hqMt(canvas, control);
				break;
			default:
				throw new ArgumentOutOfRangeException();
			}
		}

		public static void WqMI(object canvas, DrxM.prxs bounds, object segments, bool enabled)
		{
			// segments must be an array whose items are Qw3.kwG. An empty array draws nothing.
			int count = ((Array)segments).Length;
			if (count < 1)
			{
				return;
			}
			if (count == 1)
			{
				// With one segment, that segment's selection and enabled state (combined with
				// enabled) style the whole bounds.
				Qw3.kwG single = (Qw3.kwG)((object[])segments)[0];
				qqMe(canvas, bounds, single.FYQh(), single.yYLP() & enabled, true, false, Position.All, 4.0, null);
				return;
			}
			// With two or more, the outer border is drawn unselected first, and each segment adds
			// its own marking on top.
			qqMe(canvas, bounds, false, enabled, true, false, Position.All, 4.0, null);
			for (int i = 0; i < count; i++)
			{
				Qw3.kwG kwG = (Qw3.kwG)((object[])segments)[i];
				bool flag = i == 0;
				bool flag2 = count - 1 == i;
				bool isMiddle = !(flag | flag2);
				bool flag3 = kwG.FYQh();
				bool flag4 = kwG.yYLP() & enabled;
				DrxM.prxs prxs = kwG.xYLk();
				// A selected first or last segment gets a border rounded only on its outer side.
				// Example: with 3 segments, i = 0 rounds the left corners and i = 2 the right
				// ones.
				if (!isMiddle & flag3)
				{
					qqMe(canvas, prxs, flag3, flag4, true, false, flag ? (Position.TopLeft | Position.BottomLeft) : (Position.TopRight | Position.BottomRight), 4.0, null);
					continue;
				}
				// An unselected last segment draws nothing, because the outer border already
				// closes it.
				if (flag2)
				{
					continue;
				}
				// Any other segment is outlined if selected, or else gets a separator line between
				// two points of its bounds (lFWF to YFWe).
				Rendering.Stroke zrKc = xqM1(flag3, flag4);
				if (flag3)
				{
					((lrbk.FrbA)canvas).rF5z(zrKc, prxs);
				}
				else
				{
					((lrbk.FrbA)canvas).dF52(zrKc, prxs.lFWF(), prxs.YFWe());
				}
			}
		}

		/// <summary>
		/// The arrow part is the rightmost 12 units. Only one fill happens per call, and the main
		/// part wins when both parts are selected.
		/// </summary>
		public static void tqME(object canvas, DrxM.prxs bounds, bool mainSelected, bool arrowSelected, bool mainEnabled, bool arrowEnabled, bool drawBorder = true, Position corners = Position.All, double cornerRadius = 4.0)
		{
			if (mainSelected & mainEnabled)
			{
				ShapeGeometry.ShapePath rrKI2 = new ShapeGeometry.ShapePath(0.0, BoxModel.BorderBox);
				// The main fill rounds its left corners only when corners includes BottomLeft.
				Position mainCorners = ((corners & Position.BottomLeft) == Position.BottomLeft) ? (Position.TopLeft | Position.BottomLeft) : default(Position);
				rrKI2.RoundedRectangle((zrxP.Erx4)(bounds - new xrnm.wrnp(12.0, 0.0)), cornerRadius, mainCorners);
				((lrbk.FrbA)canvas).kFQ9(Uqam().PreviewToolbarBackgroundColor.mnQn(), rrKI2);
			}
			else if (arrowSelected & arrowEnabled)
			{
				ShapeGeometry.ShapePath rrKI3 = new ShapeGeometry.ShapePath(0.0, BoxModel.BorderBox);
				Position arrowCorners = ((corners & Position.TopRight) == Position.TopRight) ? (Position.TopRight | Position.BottomRight) : default(Position);
				// Example: Width 80 gives num 68, so the arrow fill starts at X + 68 and is 12
				// wide.
				double num = bounds.Width - 12.0;
				rrKI3.RoundedRectangle((zrxP.Erx4)new DrxM.prxs(bounds.X + num, bounds.Y, bounds.Size - new xrnm.wrnp(num, 0.0)), cornerRadius, arrowCorners);
				((lrbk.FrbA)canvas).kFQ9(Uqam().PreviewToolbarBackgroundColor.mnQn(), rrKI3);
			}
			if (!drawBorder)
			{
				return;
			}
			ShapeGeometry.ShapePath rrKI = new ShapeGeometry.ShapePath(1.0, BoxModel.BorderBox);
			rrKI.RoundedRectangle((zrxP.Erx4)bounds, cornerRadius, corners);
			((lrbk.FrbA)canvas).yF5q(xqM1(mainSelected | arrowSelected, arrowEnabled), rrKI);
		}

		public static void qqMe(object canvas, DrxM.prxs bounds, bool isSelected, bool isEnabled, bool drawBorder, bool fill, Position corners = Position.All, double cornerRadius = 4.0, XrKJ.WrKo? fillColor = null)
		{
			ShapeGeometry.ShapePath rrKI = new ShapeGeometry.ShapePath(1.0, BoxModel.BorderBox);
			rrKI.RoundedRectangle((zrxP.Erx4)bounds, cornerRadius, corners);
			if (fill)
			{
				// An explicit fillColor is used unless InZG holds for it, and it is dimmed by eqMu
				// when disabled. Without one, only a selected, enabled control is filled.
				if (fillColor.HasValue && !fillColor.Value.InZG())
				{
					XrKJ.WrKo color = isEnabled ? fillColor.Value : eqMu(fillColor.Value);
					((lrbk.FrbA)canvas).kFQ9(color.mnQn(), rrKI);
				}
				else if (isEnabled & isSelected)
				{
					((lrbk.FrbA)canvas).kFQ9(Uqam().PreviewToolbarBackgroundColor.mnQn(), rrKI);
				}
			}
			if (drawBorder)
			{
				((lrbk.FrbA)canvas).yF5q(xqM1(isSelected, isEnabled), rrKI);
			}
		}

		private static Rendering.Stroke xqM1(bool isSelected, bool isEnabled)
		{
			// Selected and enabled uses the toolbar text color, and every other state uses the
			// border color. Disabled colors also go through eqMu.
			XrKJ.WrKo wrKo = (isSelected & isEnabled) ? Uqam().PreviewToolbarTextColor : Uqam().PreviewToolbarBorderColor;
			if (!isEnabled)
			{
				wrKo = eqMu(wrKo);
			}
			return wrKo.cnQc(1.0);
		}

		public static XrKJ.WrKo eqMu(XrKJ.WrKo color)
		{
			return color.WithAlpha(0.2);
		}

		public void qqMl(lrbk.FrbA canvas, ButtonRenderState state, bool drawBackground, BrbP.Jrb4 arrowGlyph, irxv.srxh glyphOffset, DrxM.prxs bounds, ControlSize size, ControlContext context, double arrowWidth, bool toggled, bool highlighted)
		{
			// A temporary split-button control is built from the arguments so that the shared
			// painters can be reused.
			T7L.E7t splitButton = new T7L.E7t();
			splitButton.PqsL(context);
			splitButton.nqsK(size);
			splitButton.Pqsx(ControlType.SplitButton);
			splitButton.State = l50.i5Q.gq3g(state);
			splitButton.Jqsb(true);
			splitButton.Iqsw(bounds);
			splitButton.Text = "";
			splitButton.tq9l(toggled);
			// Tq9e is true only when Dq32 and MouseOver both hold for state and the button is not
			// toggled.
			splitButton.Tq9e((l50.i5Q.Dq32(state) && l50.i5Q.MouseOver(state)) ? (!toggled) : false);
			splitButton.Sq93(highlighted);
			if (drawBackground)
			{
				WqMc(canvas, splitButton);
			}
			else if ((state & ButtonRenderState.Capture) != 0)
			{
				ShapeGeometry.ShapePath rrKI = new ShapeGeometry.ShapePath(default(NrVy.prKz?), BoxModel.BorderBox);
				rrKI.Snas(new NrVy.prKz(1.0));
				rrKI.RoundedRectangle((zrxP.Erx4)bounds, 0.0, Position.All);
				canvas.yF5q(Uqam().AccentButtonColor.cnQc(1.0), rrKI);
				canvas.dF52(Uqam().AccentButtonColor.cnQc(1.0), bounds.lFWF() - new irxv.srxh(arrowWidth, 0.0), bounds.YFWe() - new irxv.srxh(arrowWidth, 0.0));
			}
			OqM3(arrowWidth, state, bounds, canvas, arrowGlyph, glyphOffset, splitButton, null, null);
			if (!drawBackground)
			{
				// Without a background, HqMR also paints the arrow area, which is arrowWidth wide
				// at the right edge.
				HqMR(canvas, new DrxM.prxs(bounds.lFWF() - new irxv.srxh(arrowWidth, 0.0), new xrnm.wrnp(arrowWidth, bounds.Height)), splitButton.FqsQ(), true, false, false, false);
			}
		}
	}
}
