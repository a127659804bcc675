/*
 * Renders a text-rectangle shape through the context's k0es and k0eT objects, either as
 * pre-rendered images or, when no image is needed, as live text through RenderLiveText.
 * RenderTextRect chooses the path, writes a frame under the current style, then repeats each frame
 * for every state in S0nl, and finally picks which state's images start visible. When the shape
 * uses compound rectangles, each rectangle gets its own item frame and text overlay.
 * UnrotateCompoundRectangles and OffsetCompoundBounds move those rectangles and their image bounds
 * when the shape is rotated. The shape's Disabled flag is cleared for the render and put back at
 * the end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Ecx
{
	public static partial class Rcs
	{
		private static void RenderTextRect(this object shapeObject, object context, bool forceSelected = false)
		{
			var shape = (TextRectObject)shapeObject;
			var viewToRender = ((cBB.QBo)context).k0er()?.CurrentView;
			// A view marked Default is treated like no view at all, so it is passed as null to
			// every O0MG call below.
			if (viewToRender != null && viewToRender.Default) viewToRender = null;
			w0SU(shape);
			var disabled = shape.Disabled;
			// Disabled is cleared so the style scopes below do not pick up disabled styling; the
			// real value travels in the local disabled and is passed explicitly to F05K, L05h and
			// the initial-state choice.
			shape.Disabled = false;
			var vectorShape = shape as VectorShape;
			var rotation = shape.Rotation;
			var rotationMatrix = global::Geometry.AffineTransform.Identity();
			// Compound rendering is used only for a vector shape whose style generates a compound
			// and whose Text is null or empty, and it always forces the image path.
			var useCompound = vectorShape != null && vectorShape.GenerateCompoundForStyle(!((cBB.QBo)context).W0cw()) && string.IsNullOrEmpty(vectorShape.Text);
			var useImage = useCompound || shape.NeedsImage(!((cBB.QBo)context).W0cw(), (cBB.QBo)context);
			var unrotated = vectorShape != null && G2e.a2K.IvaA(vectorShape.Shape) && !global::Shared.Numerics.NumberExtensions.IsAngle0(rotation);
			var elementId = ((cBB.QBo)context).a054(shape);
			((cBB.QBo)context).F05K(elementId, shape, disabled);
			using (shape.O0MG(default(IxStyleState), viewToRender, !((cBB.QBo)context).Y0e9().HasValue, true))
			using (var document = c9g.xvJe(shape, context))
			{
				var celpr = shape.GetRectInOwner();
				// When Y0e9 has a value, the rectangle is read again under the Normal state, so
				// celpr is the Normal-state rectangle rather than the current one.
				if (((cBB.QBo)context).Y0e9().HasValue)
					using (shape.O0MG(IxStyleState.Normal, viewToRender, true, true))
						celpr = shape.GetRectInOwner();
				var elementIdAlwaysDefault = elementId + "_text";
				var hasToolTip = "";
				// Despite its name, hasToolTip holds HTML text: the first a0v1 entry's Target,
				// only inside a repeater when yCae holds and the click link is not dynamic;
				// otherwise it stays an empty string.
				if (((cBB.QBo)context).IsInRepeater && shape.yCae())
				{
					var linkAction = shape.SingleClickLinkAction;
					if (linkAction == null || !linkAction.IsDynamicLink)
					{
						var target = shape.a0v1().First().TTXJ("Target");
						if (!string.IsNullOrEmpty(target))
							hasToolTip = HtmlExport.HtmlTextFormatter.ToHtmlText(target, true);
					}
				}
				string[] celrs = null;
				List<string> itemImages = null;
				Dictionary<string, string> celd = null;
				var celre = vectorShape?.AllCompoundRectangles;
				if (useImage)
				{
					var cbou = shape.u0hj(((cBB.QBo)context).h0eV(), true, false);
					// BorderFill is saved because ApplyBorderOpacity may replace it; it is put
					// back after the compound frames are written.
					GxQJ.NxQk border = vectorShape?.BorderFill;
					var opacity = useCompound ? ApplyBorderOpacity(vectorShape) : 1.0;
					string elementTextId;
					using (shape.O0MG(default(IxStyleState), viewToRender, !((cBB.QBo)context).Y0e9().HasValue, false))
					{
						((cBB.QBo)context).k0es().N02F(elementIdAlwaysDefault, cbou + shape.Rect.Size, 0, 1, null, document != null ? new Dictionary<string, string>() { { "label-font-filters", "auto-dpi" } } : null, null, false, default(FrameScrollBars), false, false);
						elementTextId = D0nu(shape, context, elementId, IxStyleState.Normal);
					}
					if (useCompound)
					{
						celd = new Dictionary<string, string>();
						celd["width"] = global::MelsaVan.StringExtensions.ToCultureString(celpr.Height);
						celd["height"] = global::MelsaVan.StringExtensions.ToCultureString(celpr.Width);
						celd["z-index"] = "4";
						int i1 = 0;
						List<gxqi.Qxqy> cbouts;
						using (shape.O0MG(IxStyleState.Normal, viewToRender, true, false))
							itemImages = O0nJ(vectorShape, context, elementId, IxStyleState.Normal, out cbouts);
						// celre keeps one entry per compound rectangle even after unrotation, so
						// celrs, cbouts and celre share indexes.
						celrs = new string[vectorShape.AllCompoundRectangles.Count];
						if (unrotated)
						{
							// Example: with rotation 30, a rectangle at rotation 30 is moved
							// around the shape centre and ends with rotation 0.
							UnrotateCompoundRectangles(rotation, celpr, ref rotationMatrix, ref celre);
							cbouts = OffsetCompoundBounds(vectorShape.AllCompoundRectangles, celre, cbouts);
						}
						foreach (var ster in celre)
						{
							// Item ids run elementId_item0, elementId_item1 and so on, each with a
							// matching "_text" overlay id.
							celrs[i1] = elementId + string.Format("_item{0}", i1);
							var sterA = new SxqS.SxqM(cbouts[i1], ster.Rotation);
							// sterD is the gap between the two wChI points, rotated by the
							// negative of the rectangle's rotation, which is used to place the
							// text overlay relative to the item.
							var sterD = exQj.dxQC.Rotate(sterA.wChI() - ster.wChI(), -ster.Rotation);
							var ucstId0 = document != null ? new Dictionary<string, string>() { { "label-font-filters", "auto-dpi" } } : null;
							((cBB.QBo)context).k0es().N02F(celrs[i1], ster.pWTJ() - vectorShape.Location, ster.Rotation, 1, null, ucstId0, null, false, default(FrameScrollBars), false, false);
							((cBB.QBo)context).k0es().N02F(celrs[i1] + "_text", sterA.pWTJ().FWM7(sterD), 0, 1, null, ucstId0, null, false, default(FrameScrollBars), false, false);
							i1++;
						}
						// Only when IvaA is false does the border element get the fill-none and
						// no-events-fill attributes.
						if (!G2e.a2K.IvaA(vectorShape.Shape))
						{
							var ucstdr = new Dictionary<string, string>();
							ucstdr.Add("fill-none", "all");
							ucstdr.Add("no-events-fill", "all");
							((cBB.QBo)context).k0es().s028(elementId + "_border", ucstdr);
						}
						((cBB.QBo)context).k0es().N02F(elementId, celpr, rotation, shape.Opacity * opacity, shape, null, null, false, default(FrameScrollBars), false, true);
						vectorShape.BorderFill = border;
					}
					else
						((cBB.QBo)context).k0es().N02F(elementId, celpr, rotation, shape.Opacity, shape, null, null, false, default(FrameScrollBars), false, true);
					// oba stays true only if S0n3 holds both in the current style and in the
					// Normal style.
					bool oba = S0n3(shape);
					using (shape.O0MG(IxStyleState.Normal, viewToRender, true, false))
					{
						oba = oba && S0n3(shape);
						((cBB.QBo)context).k0eT().p0cz(elementId, (useCompound ? "unclassed " : "") + ((cBB.QBo)context).L05h(shape, disabled, shape.Selected, shape.Error), shape.Name, shape.ToolTip, oba, GetSelectionGroupName(context, shape.SelectedStyleGroup), false, AddRawTooltip(celpr, ((cBB.QBo)context).k0es().E0fQ(), true, celd));
					}
					string imageHover = null, imageDisabled = null, imageError = null;
					List<string> celrHover = null, celrDisabled = null;
					// Each extra state repeats the frames with M02o and renders its own images;
					// only the Selected, Disabled and Error results are kept.
					foreach (var ucsted in S0nl)
					{
						using (shape.O0MG(ucsted, viewToRender, true, false))
						using (shape.c0hC(0))
						{
							var celb = vectorShape?.BorderFill;
							var stateOpacity = useCompound ? ApplyBorderOpacity(vectorShape) : 1.0;
							var styleId = D0nu(shape, context, elementId, ucsted);
							switch (ucsted)
							{
								case IxStyleState.Selected: imageHover = styleId; break;
								case IxStyleState.Disabled: imageDisabled = styleId; break;
								case IxStyleState.Error: imageError = styleId; break;
							}
							((cBB.QBo)context).k0es().M02o(elementIdAlwaysDefault, shape.u0hj(((cBB.QBo)context).h0eV(), true, false) + shape.Rect.Size, 0, 1, "", ucsted, null);
							if (useCompound)
							{
								List<gxqi.Qxqy> stateBounds;
								var stateImages = O0nJ(vectorShape, context, elementId, ucsted, out stateBounds);
								switch (ucsted)
								{
									case IxStyleState.Selected: celrHover = stateImages; break;
									case IxStyleState.Disabled: celrDisabled = stateImages; break;
								}
								if (unrotated) stateBounds = OffsetCompoundBounds(vectorShape.AllCompoundRectangles, celre, stateBounds);
								var i1 = 0;
								foreach (var ster in celre)
								{
									var sterA = new SxqS.SxqM(stateBounds[i1], ster.Rotation);
									var sterD = exQj.dxQC.Rotate(sterA.wChI() - ster.wChI(), -ster.Rotation);
									((cBB.QBo)context).k0es().M02o(celrs[i1], ster.pWTJ() - vectorShape.Location, ster.Rotation, 1, "", ucsted, null);
									((cBB.QBo)context).k0es().M02o(celrs[i1] + "_text", sterA.pWTJ().FWM7(sterD), 0, 1, "", ucsted, null);
									++i1;
								}
								((cBB.QBo)context).k0es().M02o(elementId, celpr, shape.Rotation, shape.Opacity * stateOpacity, "", ucsted, null);
								// Restores the border that ApplyBorderOpacity may have replaced
								// for this state.
								vectorShape.BorderFill = celb;
							}
							else
								((cBB.QBo)context).k0es().M02o(elementId, celpr, shape.Rotation, shape.Opacity, "", ucsted, null);
						}
					}
					var string3 = elementTextId;
					var celrK = itemImages;
					// Disabled wins over selected (or forceSelected), which wins over error; a
					// missing state image falls back to the Normal one. Error has no compound
					// image list, so items keep the Normal images then.
					if (disabled)
					{
						string3 = imageDisabled ?? elementTextId;
						celrK = celrDisabled ?? itemImages;
					}
					else if (forceSelected || shape.Selected)
					{
						string3 = imageHover ?? elementTextId;
						celrK = celrHover ?? itemImages;
					}
					else if (shape.Error)
						string3 = imageError ?? elementTextId;
					if (useCompound)
					{
						((cBB.QBo)context).k0eT().D0Ns(elementIdAlwaysDefault, string3, hasToolTip, wxDc.FxDB.bJku(322260) + (((cBB.QBo)context).k0es().E0fI() ? elementIdAlwaysDefault : ""));
						var vo = (VectorShape)shape;
						var i1 = 0;
						foreach (var ster in vo.AllCompoundRectangles)
						{
							var terN = new Dictionary<string, string>();
							// Rectangles with an empty size get no csp attributes, which also
							// keeps ToCompoundLocal from dividing by a zero width or height.
							if (!ster.Size.IsEmpty())
							{
								// The four SizingRect points are mapped into this rectangle's
								// local space, scaled so the rectangle spans one unit in each
								// direction.
								var s1 = ToCompoundLocal(vo.SizingRect.wChI(), ster);
								var s2 = ToCompoundLocal(vo.SizingRect.dCh9(), ster);
								var s3 = ToCompoundLocal(vo.SizingRect.LChf(), ster);
								var s4 = ToCompoundLocal(vo.SizingRect.QChL(), ster);
								terN["csp-sn1-x"] = global::MelsaVan.StringExtensions.ToCultureString(s1.X);
								terN["csp-sn1-y"] = global::MelsaVan.StringExtensions.ToCultureString(s1.Y);
								terN["csp-sn2-x"] = global::MelsaVan.StringExtensions.ToCultureString(s2.X);
								terN["csp-sn2-y"] = global::MelsaVan.StringExtensions.ToCultureString(s2.Y);
								terN["csp-sn3-x"] = global::MelsaVan.StringExtensions.ToCultureString(s3.X);
								terN["csp-sn3-y"] = global::MelsaVan.StringExtensions.ToCultureString(s3.Y);
								terN["csp-sn4-x"] = global::MelsaVan.StringExtensions.ToCultureString(s4.X);
								terN["csp-sn4-y"] = global::MelsaVan.StringExtensions.ToCultureString(s4.Y);
							}
							((cBB.QBo)context).k0eT().p0cz(celrs[i1], "animation_suppress" + (((cBB.QBo)context).k0es().E0fI() ? " " + celrs[i1] : ""), shape.Name, shape.ToolTip, true, GetSelectionGroupName(context, shape.SelectedStyleGroup), false, terN);
							((cBB.QBo)context).k0eT().D0Ns(celrs[i1] + "_text", celrK[i1], hasToolTip, "image_overlay " + (((cBB.QBo)context).k0es().E0fI() ? celrs[i1] + "_text" : ""));
							((cBB.QBo)context).k0eT().h0Nw();
							++i1;
						}
					}
					else
					{
						((cBB.QBo)context).k0eT().D0Ns(elementIdAlwaysDefault, string3, hasToolTip, "image_overlay " + (((cBB.QBo)context).k0es().E0fI() ? elementIdAlwaysDefault : ""));
					}
				}
				else
					RenderLiveText(shape, context, celpr, elementId, rotation, disabled, viewToRender);
				// J0SY and the closing h0Nw run on both the image path and the live-text path.
				J0SY(shape, context, true);
				((cBB.QBo)context).k0eT().h0Nw();
			}
			shape.Disabled = disabled;
		}
		/// <summary>
		/// Evaluates BorderFill into an opacity and a resolved border; only when the opacity is not
		/// 1 within 0.00001 is BorderFill replaced. Example: opacity 0.5 replaces the border and
		/// the caller renders the frame at shape.Opacity times 0.5.
		/// </summary>
		private static double ApplyBorderOpacity(object shape)
		{
			GxQJ.NxQk border;
			var opacity = ((YJv.oJ2)shape).BorderFill.Evaluate(out border);
			if (!global::Shared.Numerics.NumberExtensions.IsOne(opacity, 0.00001)) ((YJv.oJ2)shape).BorderFill = border;
			return opacity;
		}
		/// <summary>
		/// Writes the shape as live text: a "_text" element and the main frame under Normal style,
		/// the same pair again for each state in S0nl, and last the text element's class list.
		/// </summary>
		private static void RenderLiveText(object shapeObject, object context, gxqi.Qxqy rect, string elementId, double rotation, bool disabled, object view)
		{
			var shape = (YJv.oJ2)shapeObject;
			var viewToRender = (Jm8.Pma)view;
			var nssfd = elementId + "_text";
			var hasToolTip = S0n3(shape);
			using (shape.O0MG(IxStyleState.Normal, viewToRender, true, false))
			{
				hasToolTip = hasToolTip && S0n3(shape);
				((cBB.QBo)context).k0es().T025(nssfd, rect, shape, IxStyleState.Normal, "");
				((cBB.QBo)context).k0es().N02F(elementId, rect, rotation, shape.Opacity, shape, null, null, false, default(FrameScrollBars), false, true);
				((cBB.QBo)context).k0eT().p0cz(elementId, ((cBB.QBo)context).L05h(shape, disabled, shape.Selected, shape.Error), shape.Name, shape.ToolTip, hasToolTip, GetSelectionGroupName(context, shape.SelectedStyleGroup), false, AddRawTooltip(rect, ((cBB.QBo)context).k0es().E0fQ(), true));
				foreach (var sete in S0nl)
					using (shape.O0MG(sete, viewToRender, true, false))
					{
						((cBB.QBo)context).k0es().T025(nssfd, rect, shape, sete, "");
						((cBB.QBo)context).k0es().M02o(elementId, rect, shape.Rotation, shape.Opacity, "", sete, null);
					}
			}
			// Example: a disabled, selected shape with E0fI false gets the class list "disabled
			// selected".
			var celdrs = new List<string>();
			if (((cBB.QBo)context).k0es().E0fI())
				celdrs.Add(nssfd);
			if (disabled)
				celdrs.Add("disabled");
			if (shape.Selected)
				celdrs.Add("selected");
			if (shape.Error)
				celdrs.Add("error");
			((cBB.QBo)context).k0eT().p0cz(nssfd, string.Join(" ", celdrs), null, null, true, null, true, AddRawTooltip(rect, ((cBB.QBo)context).k0es().E0fQ(), false));
		}
		private static void UnrotateCompoundRectangles(double angle, gxqi.Qxqy bounds, ref global::Geometry.AffineTransform matrix, ref List<SxqS.SxqM> rectangles)
		{
			var radians = global::Shared.Numerics.NumberExtensions.ToRadians(angle);
			// The matrix is built from the bounds centre with the sine negated, rotating by minus
			// the angle about that centre.
			matrix = global::Geometry.Vector2D.CreateRotation(bounds.Center, -Math.Sin(radians), Math.Cos(radians));
			// The input list is copied first because the ref parameter is replaced with a new
			// list.
			var sa = new List<SxqS.SxqM>(rectangles);
			rectangles = new List<SxqS.SxqM>();
			foreach (var sakr in sa)
			{
				var sakrm = matrix * sakr.Center;
				// Each rectangle is shifted by how far its centre moved and its own rotation is
				// reduced by the angle.
				rectangles.Add(new SxqS.SxqM(sakr.RCh7() + (sakrm - sakr.Center), sakr.Rotation - angle));
			}
		}
		private static List<gxqi.Qxqy> OffsetCompoundBounds(List<SxqS.SxqM> original, List<SxqS.SxqM> moved, List<gxqi.Qxqy> bounds)
		{
			var result = new List<gxqi.Qxqy>();
			// The loop runs over moved.Count, so original and bounds need at least as many entries
			// as moved.
			for (var e = 0; e < moved.Count; e++)
			{
				result.Add(bounds[e] + (moved[e].Center - original[e].Center));
			}
			return result;
		}
		/// <summary>
		/// Adds a raw-tooltip entry to the given dictionary, or to a new one when null, and returns
		/// it; nothing is added when enabled is false. Example: a 100 by 40 rect at left 10, top 5
		/// with position gives "width=100,height=40,left=10,top=5".
		/// </summary>
		private static Dictionary<string, string> AddRawTooltip(gxqi.Qxqy rect, bool enabled, bool withPosition, Dictionary<string, string> attributes = null)
		{
			if (attributes == null) attributes = new Dictionary<string, string>();
			if (enabled)
			{
				var tooltip = string.Format("width={0},height={1}", rect.Width, rect.Height);
				if (withPosition)
					tooltip += string.Format(",left={0},top={1}", rect.Left, rect.Top);
				attributes["raw-tooltip"] = tooltip;
			}
			return attributes;
		}
		private static global::Geometry.Vector2D ToCompoundLocal(global::Geometry.Vector2D point, object rectangle)
		{
			// The point is made relative to the rectangle centre, turned through the matrix built
			// from aChq and kChT, then divided by the rectangle size.
			var va2a = point - ((SxqS.SxqM)rectangle).Center;
			var va2r = default(global::Geometry.AffineTransform);
			va2r.SetM22(((SxqS.SxqM)rectangle).aChq());
			va2r.SetM21(-((SxqS.SxqM)rectangle).kChT());
			va2r.SetM11(((SxqS.SxqM)rectangle).aChq());
			va2r.SetM12(((SxqS.SxqM)rectangle).kChT());
			var va2 = va2r * va2a;
			return new global::Geometry.Vector2D(va2.X / ((SxqS.SxqM)rectangle).Size.Width, va2.Y / ((SxqS.SxqM)rectangle).Size.Height);
		}
	}
}
