/*
 * These extension methods write per-state style rules for buttons, inline frames, plain text and
 * text rectangles into the StyleWriter of an HTML output generator, taking the widget and
 * generator as plain objects and casting them. The button, plain-text and text-rectangle writers
 * first resolve an adaptive view, write rules for the Normal state, then loop over those states in
 * vyls for which RIPP returns a non-null scope and write the same rules again while that scope is
 * open. Element ids for a widget's box and text parts are its widget id plus fixed suffixes. ByKq
 * writes a pair of position rules for each placed label of a vector shape and is called only from
 * uyKM.
 */
using System.Collections.Generic;
namespace zyup
{
    public static partial class Myu2
    {
        /// <summary>
        /// Writes a button's rules: one for its box element, placed by VyKE, and one for the button
        /// element itself, first for Normal and then for each matching state.
        /// </summary>
        public static void UyKU(this object widget, object context) {
        	Quaratia.DocumentModel.Objects.SelectionButton button = default;
        	button = (Quaratia.DocumentModel.Objects.SelectionButton)widget;
        	Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceObject = default;
        	referenceObject = ((OutputGeneration.HtmlOutputGenerator)context).CurrentReference;
        	// The reference object's current view wins; when there is no reference object, or its
        	// view is null, the generator's current adaptive view is used instead.
        	COnD.eOn7 currentAdaptive = (object)referenceObject != null ? referenceObject.CurrentView : null;
        	if ((object)currentAdaptive == null) {
        	 currentAdaptive = ((OutputGeneration.HtmlOutputGenerator)context).CurrentAdaptiveView;
        	}
        	// A default view counts as no view, so null is passed on to RIPP whenever nothing more
        	// specific than the default applies.
        	if (currentAdaptive != null && currentAdaptive.Default)
        	 currentAdaptive = null;
        	string origInstanceID = ((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId(button);
        	string styleId = ((OutputGeneration.HtmlOutputGenerator)context).StateSetId;
        	jyKL(button, context, false, false);
        	// The position is read once inside this scope and reused for every state, so state
        	// rules keep the Normal position of the button element.
        	using (button.ny8T(false, false)) {
        		global::Geometry.Rect locationPt = button.xI4u();
        		// The same suffix names the box element in UyKA and uyKM, so the box id for a
        		// widget is the same whichever writer produced it.
        		var boxFieldId = origInstanceID + lLQ0.ELQe.ULf1(323768);
        		global::Geometry.Rect boxLocation;
        		// The box rule is written with opacity 1.0 and the button rule with
        		// button.Opacity, so the button's opacity is applied only once.
        		VyKE(button, context, origInstanceID, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, out boxLocation);
        		((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(boxFieldId, boxLocation, 0.0, 1.0, styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
        		((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(origInstanceID, locationPt, 0.0, button.Opacity, styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
        		// The predicate calls RIPP only to test for a non-null result; the body then calls
        		// it again for the scope it actually uses, so RIPP runs twice per visited state.
        		foreach (Quaratia.Platform.ObjectPersistanceContext.IxStyleState state in eVaz.mVap.CVkx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(vyls, new LVaf.gVah<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, bool>((Quaratia.Platform.ObjectPersistanceContext.IxStyleState candidate) => {
        			return button.RIPP(candidate, currentAdaptive, true, false) != null;
        		}))) {
        		 // VyKE and Opacity are evaluated while the returned scope is open, and the scope
        		 // is disposed before the next state is visited.
        		 using (button.RIPP(state, currentAdaptive, true, false)) {
        		  VyKE(button, context, origInstanceID, state, out boxLocation);
        		  ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(boxFieldId, boxLocation, 0.0, 1.0, styleId, state, null);
        		  ((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(origInstanceID, locationPt, 0.0, button.Opacity, styleId, state, null);
        		 }
        		}
        	}
        }
        /// <summary>
        /// Writes one rule for an inline frame with no per-state loop; the rule id joins the Fyuz
        /// form of the widget id and the style set id with a fixed separator, scroll bars are
        /// always AsNeeded and the border follows ShowBorder.
        /// </summary>
        public static void jyKO(this object frame, object context) {
        	string link_style_id = null, frame_instance_id = null;
        	frame_instance_id = Fyuz(((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId((eI6b.FI6j)frame));
        	link_style_id = ((OutputGeneration.HtmlOutputGenerator)context).StateSetId;
        	((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ey0M(frame_instance_id + lLQ0.ELQe.ULf1(1512) + link_style_id, Sy0I.Fy0V.dy0o(frame).mA4m(), 0, 1, null, null, null, false, Quaratia.DocumentModel.Objects.FrameScrollBars.AsNeeded, ((Quaratia.DocumentModel.Objects.InlineFrame)frame).ShowBorder, false);
        }
        /// <summary>
        /// Writes plain-text rules; showField decides whether the text goes out as one text rule or
        /// as DyKp output plus a sized box rule.
        /// </summary>
        public static void UyKA(this object widget, object context) {
        	Quaratia.DocumentModel.Objects.PlainTextObject pto = (Quaratia.DocumentModel.Objects.PlainTextObject)widget;
        	Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceObject = ((OutputGeneration.HtmlOutputGenerator)context).CurrentReference;
        	COnD.eOn7 currentAdaptive = (object)referenceObject == null ? null : referenceObject.CurrentView;
        	if ((object)currentAdaptive == null) {
        	 currentAdaptive = ((OutputGeneration.HtmlOutputGenerator)context).CurrentAdaptiveView;
        	}
        	if (currentAdaptive != null && currentAdaptive.Default)
        	 currentAdaptive = null;
        	// Hiding needs all three conditions: oIP5 false for the resolved view, no reference
        	// object, and a page with no states. Only the DyKp call is skipped when hidden; the
        	// box rule is still written.
        	bool isHidden = !pto.oIP5(currentAdaptive) && referenceObject == null && !((OutputGeneration.HtmlOutputGenerator)context).PageHasStates;
        	string instanceId = ((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId(pto);
        	var boxFieldId = instanceId + lLQ0.ELQe.ULf1(323768);
        	var textFieldId = instanceId + lLQ0.ELQe.ULf1(329802);
        	string styleId = ((OutputGeneration.HtmlOutputGenerator)context).StateSetId;
        	// With showField false, Ay0s writes the text element rule; with it true, the box
        	// rule's rect is the dIPB offset plus the Normal size.
        	bool showField = pto.ULPs(false);
        	double rotation = pto.Rotation;
        	// Captured before the loop, so every state's Xy0t call and box rule use the Normal
        	// rect size.
        	global::Geometry.Rect locationPt = pto.Rect;
        	((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Xy0t(pto, Fyuz(instanceId), (OutputGeneration.HtmlOutputGenerator)context, showField, locationPt.mA4m(), styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal);
        	if (!showField)
        	{
        		((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Ay0s(textFieldId, pto.xI4u(), pto, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, styleId);
        	}
        	else
        	{
        		if (!isHidden)
        			DyKp(pto, context, instanceId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal);
        		((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(boxFieldId, pto.dIPB(((OutputGeneration.HtmlOutputGenerator)context).OutputStates, true, false) + locationPt.Size, 0.0, pto.Opacity, styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
        	}
        	((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(instanceId, Sy0I.Fy0V.dy0o(pto), rotation, pto.Opacity, styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
        	// Same state filter as for buttons: only states in vyls with a non-null RIPP scope for
        	// this view are visited.
        	foreach (Quaratia.Platform.ObjectPersistanceContext.IxStyleState state in eVaz.mVap.CVkx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(vyls, new LVaf.gVah<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, bool>((Quaratia.Platform.ObjectPersistanceContext.IxStyleState candidate) => {
        		return pto.RIPP(candidate, currentAdaptive, true, false) != null;
        	})))
        	{
        		// All rules for a state are written while its scope is open; the element rule
        		// reuses the rotation read before the loop.
        		using (pto.RIPP(state, currentAdaptive, true, false))
        		{
        			((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Xy0t(pto, Fyuz(instanceId), (OutputGeneration.HtmlOutputGenerator)context, showField, locationPt.mA4m(), styleId, state);
        			if (!showField)
        			{
        				((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Ay0s(textFieldId, pto.xI4u(), pto, state, styleId);
        			}
        			else
        			{
        				if (!isHidden)
        					DyKp(pto, context, instanceId, state);
        				((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(boxFieldId, pto.dIPB(((OutputGeneration.HtmlOutputGenerator)context).OutputStates, true, false) + locationPt.Size, 0.0, pto.Opacity, styleId, state, null);
        			}
        			((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(instanceId, Sy0I.Fy0V.dy0o(pto), rotation, pto.Opacity, styleId, state, null);
        		}
        	}
        }
        /// <summary>
        /// Writes text-rectangle rules, extending the plain-text pattern with placed labels for
        /// vector shapes and a final rule for vertical alignment and padding.
        /// </summary>
        public static void uyKM(this object widget, object context) {
        	Quaratia.DocumentModel.Objects.TextRectObject shape = default;
        	shape = (Quaratia.DocumentModel.Objects.TextRectObject)widget;
        	Quaratia.DocumentModel.Objects.ReferenceDiagramObject referenceObject = default;
        	referenceObject = ((OutputGeneration.HtmlOutputGenerator)context).CurrentReference;
        	// Same view resolution as the other writers: reference view, then the generator's
        	// view, then null if the view is the default.
        	COnD.eOn7 currentAdaptive = null;
        	if ((object)referenceObject != null) {
        		currentAdaptive = referenceObject.CurrentView;
        	}
        	if ((object)currentAdaptive == null) {
        		currentAdaptive = ((OutputGeneration.HtmlOutputGenerator)context).CurrentAdaptiveView;
        	}
        	if (currentAdaptive != null)
        	 if (currentAdaptive.Default)
        	  currentAdaptive = null;
        	// Unlike the plain-text case, hiding also requires that UsedNames holds exactly one entry.
        	// With zero or several entries, the shape is treated as visible.
        	bool isHidden = !shape.oIP5(currentAdaptive) && referenceObject == null && eVaz.mVap.Count<string>((ICollection<string>)((OutputGeneration.HtmlOutputGenerator)context).UsedNames) == 1;
        	string instanceId = ((OutputGeneration.HtmlOutputGenerator)context).GetOrCreateWidgetId(shape);
        	var boxFieldId = instanceId + lLQ0.ELQe.ULf1(323768);
        	var textFieldId = instanceId + lLQ0.ELQe.ULf1(329802);
        	string styleId = ((OutputGeneration.HtmlOutputGenerator)context).StateSetId;
        	Quaratia.DocumentModel.Objects.VectorShape labelPlacementOwnerShape = default;
        	// Null when the shape is not a VectorShape, which turns off placed labels and the
        	// rotated-path case and makes the padding come from sI5V.
        	labelPlacementOwnerShape = shape as Quaratia.DocumentModel.Objects.VectorShape;
        	bool hasPlacedLabels = labelPlacementOwnerShape != null && labelPlacementOwnerShape.rypD(false);
        	// Placed labels force the field branch even when ULPs reports false.
        	bool showField = hasPlacedLabels || shape.ULPs(false, (OutputGeneration.HtmlOutputGenerator)context);
        	double rotation = default;
        	rotation = shape.Rotation;
        	global::Geometry.Rect locationPt = default;
        	locationPt = shape.Rect;
        	// True only for a vector shape whose Shape passes J1Po and whose rotation is not zero
        	// degrees.
        	bool isRotatedPath = labelPlacementOwnerShape != null && global::Quaratia.Platform.PlatformEnumExtensions.J1Po(labelPlacementOwnerShape.Shape) && !global::Utilities.Numerics.NumericExtensions.Is0Degrees(rotation);
        	// Starts from BVK6 and is passed by ref only to lyKo; nothing later in this method
        	// reads it.
        	global::Geometry.Matrix labelTransform = global::Geometry.Matrix.BVK6();
        	List<FA45.EA4P> labelPlacements = new List<FA45.EA4P>();
        	// Stays 1.0 unless showField and hasPlacedLabels both hold; it scales only the Normal
        	// element rule, while state rules use plain Opacity.
        	double opacityFactor = 1.0;
        	if (!showField) {
        		((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Ay0s(textFieldId, shape.xI4u(), shape, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, styleId);
        	} else {
        		// BorderFill is saved before the label calls and put back afterwards, so any value
        		// assigned to it in between does not stay on the shape.
        		gAlY.qAlB borderFill = null;
        		if ((object)labelPlacementOwnerShape != null) {
        			borderFill = labelPlacementOwnerShape.BorderFill;
        		}
        		opacityFactor = hasPlacedLabels ? lyKm(labelPlacementOwnerShape) : 1.0;
        		if (!isHidden) {
        			DyKp(shape, context, instanceId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal);
        		}
        		((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(boxFieldId, shape.dIPB(((OutputGeneration.HtmlOutputGenerator)context).OutputStates, true, false) + locationPt.Size, 0.0, shape.Opacity, styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
        		if (hasPlacedLabels) {
        			labelPlacementOwnerShape.wypn();
        			// Starts as the shape's own Q1xj list; lyKo may replace it through ref, and
        			// oyKQ later receives both the original and the adjusted lists.
        			labelPlacements = labelPlacementOwnerShape.Q1xj;
        			if (isRotatedPath) {
        				lyKo(rotation, locationPt, ref labelTransform, ref labelPlacements);
        			}
        			if (!isHidden) {
        				List<global::Geometry.Rect> labelPoints = null;
        				// A null output is allowed: ByKq then computes text positions itself, and
        				// the oyKQ remapping is skipped.
        				cyK2(labelPlacementOwnerShape, context, instanceId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, out labelPoints);
        				if (isRotatedPath && labelPoints != null) {
        					labelPoints = oyKQ(labelPlacementOwnerShape.Q1xj, labelPlacements, labelPoints);
        				}
        				ByKq(labelPlacementOwnerShape, context, instanceId, styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, labelPlacements, labelPoints);
        			}
        			labelPlacementOwnerShape.BorderFill = borderFill;
        		}
        	}
        	((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(instanceId, Sy0I.Fy0V.dy0o(shape), rotation, shape.Opacity * opacityFactor, styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal, null);
        	// Label placements and labelTransform are computed once for Normal and reused
        	// unchanged for every state.
        	foreach (Quaratia.Platform.ObjectPersistanceContext.IxStyleState state in eVaz.mVap.CVkx<Quaratia.Platform.ObjectPersistanceContext.IxStyleState>(vyls, new LVaf.gVah<Quaratia.Platform.ObjectPersistanceContext.IxStyleState, bool>((Quaratia.Platform.ObjectPersistanceContext.IxStyleState candidate) => {
        		return shape.RIPP(candidate, currentAdaptive, true, false) != null;
        	})))
        	{
        		using (shape.RIPP(state, currentAdaptive, true, false))
        		{
        			if (!showField) {
        				((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Ay0s(textFieldId, shape.xI4u(), shape, state, styleId);
        			} else {
        				if (!isHidden) {
        					DyKp(shape, context, instanceId, state);
        				}
        				((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(boxFieldId, shape.dIPB(((OutputGeneration.HtmlOutputGenerator)context).OutputStates, true, false) + locationPt.Size, 0.0, shape.Opacity, styleId, state, null);
        				if (hasPlacedLabels) {
        					List<global::Geometry.Rect> statePoints = null;
        					// When hidden, statePoints stays null, yet ByKq is still called for
        					// the state; it then places text through Pypl rather than by given
        					// rects.
        					if (!isHidden) {
        						cyK2(labelPlacementOwnerShape, context, instanceId, state, out statePoints);
        					}
        					if (isRotatedPath && statePoints != null) {
        						statePoints = oyKQ(labelPlacementOwnerShape.Q1xj, labelPlacements, statePoints);
        					}
        					ByKq(labelPlacementOwnerShape, context, instanceId, styleId, state, labelPlacements, statePoints);
        				}
        			}
        			((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(instanceId, Sy0I.Fy0V.dy0o(shape), rotation, shape.Opacity, styleId, state, null);
        		}
        	}
        	// Called after every state rule is written, with its last flag true, unlike the button
        	// call, which passes false for both flags.
        	jyKL(shape, context, false, true);
        	BAW8.BoundingBox padding = labelPlacementOwnerShape == null ? shape.sI5V() : labelPlacementOwnerShape.fyzo();
        	Dictionary<string, string> textStyles = new Dictionary<string, string>();
        	// Three-way choice on vertical alignment: Center and Far each get their own value, and
        	// any other alignment falls to the remaining value.
        	if (!global::Quaratia.Platform.PlatformEnumExtensions.Center(shape.VerticalAlignment))
        	 if (!global::Quaratia.Platform.PlatformEnumExtensions.Far(shape.VerticalAlignment))
        	  textStyles[lLQ0.ELQe.ULf1(323922)] = lLQ0.ELQe.ULf1(323946);
        	 else
        	  textStyles[lLQ0.ELQe.ULf1(323922)] = lLQ0.ELQe.ULf1(323970);
        	else
        	 textStyles[lLQ0.ELQe.ULf1(323922)] = lLQ0.ELQe.ULf1(184886);
        	// Formats the four padding values invariantly in top, right, bottom, left order, so
        	// decimals don't depend on the current culture.
        	textStyles[lLQ0.ELQe.ULf1(323990)] = EVXj.StringExtensions.FormatInvariant(lLQ0.ELQe.ULf1(324008), new object[] { padding.Top, padding.Right, padding.Bottom, padding.Left });
        	((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.ky0U(instanceId, false, ((OutputGeneration.HtmlOutputGenerator)context).StateSetId, textStyles);
        }
        /// <summary>
        /// For each placement, writes a rule for the label element and a rule for its text element;
        /// points, when given, needs at least as many entries as placements.
        /// </summary>
        static void ByKq(object shape, object context, object instanceId, object styleId, Quaratia.Platform.ObjectPersistanceContext.IxStyleState state, List<FA45.EA4P> placements, List<global::Geometry.Rect> points) {
        	int index = 0;
        	string[] labelIds = new string[placements.Count];
        	// NaN marks the offset as unused, because it is read only when points is null.
        	global::Geometry.Rect offset = points != null ? global::Geometry.Rect.NaN : ((eI6b.FI6j)shape).dIPB(((OutputGeneration.HtmlOutputGenerator)context).OutputStates, false, true);
        	foreach (FA45.EA4P placement in placements)
        	{
        		// Label ids are the instance id plus the formatted index, so labels are numbered
        		// 0, 1, 2 in placement order; the text element adds the box suffix.
        		labelIds[index] = (string)instanceId + string.Format(lLQ0.ELQe.ULf1(290896), index);
        		// Label position is made relative to the shape's Location, keeping the placement's
        		// rotation.
        		FA45.EA4P labelPlacement = new FA45.EA4P(placement.UA8i() - ((eI6b.FI6j)shape).Location, placement.Rotation);
        		// An empty size keeps text on the label position; otherwise it comes from Pypl on
        		// the offset label position when points is null, or from points[index] relative to
        		// Location.
        		FA45.EA4P textPlacement = placement.Size.IsEmpty() ? labelPlacement : (points == null ? new FA45.EA4P(((Quaratia.DocumentModel.Objects.VectorShape)shape).Pypl(labelPlacement.UA8i() + offset, placement.Rotation), placement.Rotation) : new FA45.EA4P(points[index] - ((eI6b.FI6j)shape).Location, placement.Rotation));
        		// The difference is rotated by minus the label rotation so the text offset is
        		// expressed in the label's own frame; when text and label positions match, the
        		// offset is zero and both rules use the same position.
        		global::Quaratia.Geometry.Vector2D textOffset = eAZd.PAZt.Rotate(textPlacement.rFN8() - labelPlacement.rFN8(), -placement.Rotation);
        		((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(labelIds[index], labelPlacement.UA8i(), placement.Rotation, ((eI6b.FI6j)shape).Opacity, (string)styleId, state, null);
        		((OutputGeneration.HtmlOutputGenerator)context).StyleWriter.Cy0y(labelIds[index] + lLQ0.ELQe.ULf1(323768), textPlacement.UA8i().YA50(textOffset), 0.0, ((eI6b.FI6j)shape).Opacity, (string)styleId, state, null);
        		// The index drives both the label id and the lookup into points, so it must
        		// advance once per placement.
        		++index;
        	}
        }
    }
}
