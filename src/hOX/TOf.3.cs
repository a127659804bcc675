/*
 * Draws button chrome, icons and a peaked border line onto a render target. FqMi fills a
 * control-options object from the button's context, size, state and flags, paints the background
 * through sqMB, then passes the same options to OqM3 to place and paint the image. Icons of type
 * orK9.drKR go through nqMS, which swaps in colour transforms for one draw and then puts the
 * icon's previous transforms back. Other images are drawn directly at a fixed opacity. JqM5 and
 * IqMy remap fill and stroke colours for buttons that are selected and enabled, using the YqDd
 * lookup.
 */
using System;
using Quaratia.Platform;
using Quaratia.Platform.Drawing;

namespace hOX
{
	public abstract partial class TOf
	{
		/// <summary>
		/// With outsideBorderOnly, fills a strip along the bottom edge and returns. Otherwise
		/// strokes two segments: from (r.Left, Bottom - 3) to (r.wc7U(), Bottom), then on to
		/// (r.Right, Bottom - 3). With brushBorder, the same shape is drawn against r.Top with +3
		/// offsets.
		/// </summary>
		static void HqMR(object renderTarget, DrxM.prxs r, ControlContext controlContext, bool brushFill = true, bool brushBorder = false, bool borderHighlight = false, bool outsideBorderOnly = false)
		{
			ShapeGeometry.ShapePath borderPen = new ShapeGeometry.ShapePath(outsideBorderOnly ? 0 : 1, BoxModel.BorderBox);
			if (outsideBorderOnly)
			{
				// For r.Bottom = 20 the strip starts at Y 17 and is 4 high, spanning Y 17 to 21
				// across the full width.
				DrxM.prxs border = new DrxM.prxs(new irxv.srxh(r.Left, r.Bottom - 3), new xrnm.wrnp(r.Width, 4));
				borderPen.Triangle(border, 180, TurnDirection.None);
				(renderTarget as lrbk.FrbA).kFQ9(!brushFill ? new FrKM.ErKs(Uqam().MediumUiColor) : (!borderHighlight ? new FrKM.ErKs(Uqam().DataGridCellTextColor) : new FrKM.ErKs(Uqam().PrimaryUiAccentColor)), borderPen);
				return;
			}
			irxv.srxh topLeft = new irxv.srxh(r.wc7U(), r.Bottom);
			irxv.srxh topRight = new irxv.srxh(r.Left, topLeft.Y - 3);
			irxv.srxh topleft2 = new irxv.srxh(r.Right, topLeft.Y - 3);
			// Uses the same priority as the fill branch, with each colour passed through
			// cnQc(1.5).
			Rendering.Stroke clr = (!brushFill) ? Uqam().CanvasGridColor.cnQc(1.5) : (!borderHighlight) ? Uqam().DataGridCellTextColor.cnQc(1.5) : Uqam().TextBoxActiveBorderColor.cnQc(1.5);
			borderPen.LineTo(topRight, topLeft);
			borderPen.LineTo(topLeft, topleft2);
			// The top shape is stroked before the bottom one, so where they overlap the bottom
			// path paints over it.
			if (brushBorder)
			{
				ShapeGeometry.ShapePath tabBorder = new ShapeGeometry.ShapePath(1, BoxModel.BorderBox);
				irxv.srxh tabTopLeft = new irxv.srxh(topLeft.X, r.Top);
				irxv.srxh tabTopRight = new irxv.srxh(r.Left, tabTopLeft.Y + 3);
				irxv.srxh tabTopLeft2 = new irxv.srxh(r.Right, tabTopLeft.Y + 3);
				tabBorder.LineTo(tabTopRight, tabTopLeft);
				tabBorder.LineTo(tabTopLeft, tabTopLeft2);
				(renderTarget as lrbk.FrbA).yF5q(clr, tabBorder);
			}
			var target = renderTarget as lrbk.FrbA;
			target.yF5q(clr, borderPen);
		}

		/// <summary>
		/// Text is left empty, so only the background and the image are painted.
		/// </summary>
		public void FqMi(lrbk.FrbA renderTarget, ButtonRenderState renderState, bool borderVisible, bool paintBorderFirst, BrbP.Jrb4 image, irxv.srxh offset, DrxM.prxs r, ControlSize controlSize, ControlContext controlContext, double gapSpace, bool pressed, Func<PrKP.xrK4, PrKP.xrK4> transformColor = null, Func<Rendering.Stroke, Rendering.Stroke> transformUiColor = null, bool disabledCompoundButton = false, XrKJ.WrKo? tabBackgroundColor = null, double radius = 2)
		{
			// A positive gap (the drop-down part on the right) makes this a split button, as in the
			// readable twin; the image is centred in the width left after the gap is removed.
			var controlType = gapSpace > 0 ? ControlType.SplitButton : ControlType.Button;
			var controlOptions = new g7i.Q7X();
			controlOptions.PqsL(controlContext);
			controlOptions.nqsK(controlSize);
			controlOptions.Pqsx(controlType);
			controlOptions.State = l50.i5Q.gq3g(renderState);
			controlOptions.Jqsb(true);
			controlOptions.Iqsw(r);
			controlOptions.Text = "";
			controlOptions.gqsC(!borderVisible);
			controlOptions.oqx7(paintBorderFirst);
			controlOptions.wqx2(disabledCompoundButton);
			controlOptions.jqxY(pressed);
			// The background is painted first so that the image in OqM3 lands on top of it.
			sqMB(renderTarget, controlOptions, true, radius, null, tabBackgroundColor);
			OqM3(gapSpace, renderState, r, renderTarget, image, offset, controlOptions, transformColor, transformUiColor);
		}

		void OqM3(double gapSpace, ButtonRenderState renderState, DrxM.prxs r, lrbk.FrbA renderTarget, BrbP.Jrb4 image, irxv.srxh offset, g7i.Q7X controlOptions, Func<PrKP.xrK4, PrKP.xrK4> transformColor, Func<Rendering.Stroke, Rendering.Stroke> transformUiColor)
		{
			if (image == null)
				return;
			// Example: with r 40 wide and gapSpace 12, the image is centred in a 28-wide area,
			// then shifted by BcjK and the caller's offset.
			var imageBounds = (lrVk.hrVA.Center(image.Size, r - new xrnm.wrnp(gapSpace, 0)) + irxv.srxh.BcjK + offset).bc7r();
			if (image is orK9.drKR icn)
			{
				// Stays NaN unless the button is disabled (0.2) or hovered in a toolbar (0.8).
				// Disabled wins over hover.
				double opacity = double.NaN;
				if (l50.i5Q.Disabled(renderState))
					opacity = 0.2;
				else if (controlOptions.FqsQ() == ControlContext.Toolbar && l50.i5Q.MouseOver(renderState))
					opacity = 0.8;
				// When dqxq() is true the icon is drawn with no transforms. Otherwise a caller
				// transform that is null is replaced by JqM5 or IqMy, which receive null and fall
				// back to SqdA.
				if (controlOptions.dqxq())
					nqMS(renderTarget, icn, imageBounds, opacity, renderState, null, null);
				else
					nqMS(renderTarget, icn, imageBounds, opacity, renderState, transformColor ?? (color => JqM5(color, renderState, transformColor)), transformUiColor ?? (color => IqMy(color, renderState, transformUiColor)));
			}
			else if (l50.i5Q.Disabled(renderState))
				renderTarget.YFQM(image, imageBounds, 0.2);
			else if (controlOptions.FqsQ() == ControlContext.Toolbar && l50.i5Q.MouseOver(renderState) && !l50.i5Q.Selected(renderState))
				renderTarget.YFQM(image, imageBounds, 0.8);
			else
				renderTarget.YFQM(image, imageBounds);
		}

		/// <summary>
		/// Hover dims in any context, with no toolbar check. Icons that are not orK9.drKR are
		/// ignored.
		/// </summary>
		public static void XqMF(object renderTarget, object icon, DrxM.prxs r, ButtonRenderState renderState = ButtonRenderState.Default)
		{
			double opacity = double.NaN;
			if (icon is orK9.drKR icn)
			{
				if (l50.i5Q.Disabled(renderState))
					opacity = 0.2;
				else if (l50.i5Q.MouseOver(renderState))
					opacity = 0.8;
				nqMS(renderTarget, icn, r, opacity, renderState, color => JqM5(color, renderState, null), color => IqMy(color, renderState, null));
			}
		}

		static void nqMS(
			object renderTarget,
			object icon,
			DrxM.prxs bounds,
			double opacity,
			ButtonRenderState renderState,
			Func<PrKP.xrK4, PrKP.xrK4> transformColor,
			Func<Rendering.Stroke, Rendering.Stroke> transformUiColor)
		{
			// If only one transform is non-null, the other slot is set to null for the draw and
			// restored afterwards.
			bool hasTransforms = transformColor != null || transformUiColor != null;
			Func<PrKP.xrK4, PrKP.xrK4> previousColor = (icon as orK9.drKR).lnMe();
			Func<Rendering.Stroke, Rendering.Stroke> previousUiColor = (icon as orK9.drKR).mnMl();
			if (hasTransforms)
			{
				(icon as orK9.drKR).HnM1(transformColor);
				(icon as orK9.drKR).tnMR(transformUiColor);
			}
			// The icon is drawn inside a scope opened at bounds.Location with the chosen opacity,
			// and sized to bounds.Size.
			using (lrVk.hrVA.vnvb(renderTarget, bounds.Location, opacity, double.NaN))
				(icon as orK9.drKR).lnMY(renderTarget as lrbk.FrbA, new xrnm.wrnp?(bounds.Size));
			// Restoring the saved transforms keeps this draw's colour mapping from sticking to the
			// icon for later draws.
			if (hasTransforms)
			{
				(icon as orK9.drKR).HnM1(previousColor);
				(icon as orK9.drKR).tnMR(previousUiColor);
			}
		}

		public static PrKP.xrK4 JqM5(object color, ButtonRenderState renderState, Func<PrKP.xrK4, PrKP.xrK4> transform)
		{
			// A solid colour on a selected, enabled button that has an entry in YqDd is replaced
			// by the mapped colour. After that the caller's transform is tried, and SqdA is the
			// last fallback.
			if (color is FrKM.ErKs solid && l50.i5Q.Selected(renderState) && !l50.i5Q.Disabled(renderState) && YqDd().ContainsKey(solid.Color))
				return YqDd()[solid.Color].mnQn();
			if (transform != null)
				return transform((PrKP.xrK4)color);
			return Uqam().SqdA(((PrKP.xrK4)color).Color).mnQn();
		}

		static Rendering.Stroke IqMy(object color, ButtonRenderState renderState, Func<Rendering.Stroke, Rendering.Stroke> transform)
		{
			// Mirrors JqM5 for strokes: the solid brush is taken from SnaC(), and the result is
			// built with cnQc(1).
			if ((color as Rendering.Stroke).SnaC() is FrKM.ErKs solid && l50.i5Q.Selected(renderState) && !l50.i5Q.Disabled(renderState) && YqDd().ContainsKey(solid.Color))
				return YqDd()[solid.Color].cnQc(1);
			if (transform != null)
				return transform(color as Rendering.Stroke);
			return Uqam().SqdA((color as Rendering.Stroke).Color).cnQc(1);
		}
	}
}
