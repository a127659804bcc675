/*
 * Writes HTML output for container-like diagram elements through an HtmlOutputGenerator: tree node
 * child groups, layers and dynamic panels, plus helpers for panel state styles and repeater border
 * size. Each writer follows the same pattern: get a widget id, open an element on the generator's
 * RepeaterContext with nySm or UySd, write its style through StyleWriter, write children with vyKH
 * or ryK9, then close the element with aySh. The open and close calls must stay balanced, because
 * children are written between them. The generator and the elements arrive typed as object and are
 * cast to concrete types, so an argument of the wrong type throws InvalidCastException.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace zyup
{
	public static partial class Myu2
	{
		/// <summary>
		/// Writes the child container of a tree node. It returns without output when the node has
		/// no children. Otherwise it opens one container whose id is the node's widget id plus a
		/// fixed suffix, passes IsExpanded both to UySd and to Ay0w, writes the container style
		/// with an empty rect, writes each child in order with vyKH, and closes the container with
		/// a single aySh.
		/// </summary>
		static void qyKK(object platformObject, object nodeObject)
		{
			OutputGeneration.HtmlOutputGenerator platform = (OutputGeneration.HtmlOutputGenerator)platformObject;
			TreeNodeObject node = (TreeNodeObject)nodeObject;
			if (!node.HasChildNodes)
			{
				return;
			}
			string id = platform.GetOrCreateWidgetId((eI6b.FI6j)nodeObject) + lLQ0.ELQe.ULf1(331044);
			platform.RepeaterContext.UySd(id, id, ((eI6b.FI6j)nodeObject).Name, node.IsExpanded);
			// styles starts as null and is passed by ref, so Ay0w decides whether a map is created
			// or filled; ey0M then receives whatever it holds, which may still be null.
			Dictionary<string, string> styles = null;
			platform.StyleWriter.Ay0w(node.IsExpanded, ref styles);
			platform.StyleWriter.ey0M(id, global::Geometry.Rect.Empty, 0d, 1d, null, styles, null, false, default(FrameScrollBars), false, false);
			foreach (TreeNodeObject child in node.ChildNodes)
			{
				vyKH(child, platformObject);
			}
			platform.RepeaterContext.aySh();
		}

		/// <summary>
		/// Writes a layer element and then every diagram object on it. The aqf instance holds the
		/// layer so that the delegates built from closure.jer and closure.jes can reach it inside
		/// the two scopes.
		/// </summary>
		static void HyKl(this object layerObject, object platformObject)
		{
			OutputGeneration.HtmlOutputGenerator platform = (OutputGeneration.HtmlOutputGenerator)platformObject;
			aqf closure = new aqf();
			closure.layer = (Layer)layerObject;
			string id = platform.GetOrCreateWidgetId(closure.layer);
			FyKn(closure.layer);
			// The offset is 1 by 1 when u1RL accepts the layer's box model and zero otherwise; it
			// is added to the layer bounds together with dI4l().
			global::Geometry.Size2D offset;
			if (!global::Quaratia.Platform.PlatformEnumExtensions.u1RL(closure.layer.rFrX().BoxModel))
			{
				offset = global::Geometry.Size2D.Zero;
			}
			else
			{
				offset = new global::Geometry.Size2D(1d, 1d);
			}
			global::Geometry.Rect bounds = global::Geometry.Rect.Empty;
			// uyRM() and dI4l() are evaluated while the scope built from closure.jer and YI49() is
			// active, and that scope is disposed as soon as the bounds are known.
			using (YVS5.dVSP scope = YVS5.dVSP.lVSp<bool>(new bVak.tVal<bool>(closure.jer), closure.layer.YI49(), true))
			{
				bounds = closure.layer.uyRM() + offset + closure.layer.dI4l();
			}
			// Formatting with ToInvariantString keeps the decimal separator independent of the
			// current culture; the map travels to nySm as the layer's position.
			Dictionary<string, string> position = new Dictionary<string, string>
			{
				[lLQ0.ELQe.ULf1(331066)] = EVXj.StringExtensions.ToInvariantString(bounds.Left),
				[lLQ0.ELQe.ULf1(331088)] = EVXj.StringExtensions.ToInvariantString(bounds.Top),
				[lLQ0.ELQe.ULf1(329936)] = EVXj.StringExtensions.ToInvariantString(bounds.Width),
				[lLQ0.ELQe.ULf1(329910)] = EVXj.StringExtensions.ToInvariantString(bounds.Height)
			};
			// When Fy0p returns false, the Disabled, Selected and Error flags all reach HtmlStyle
			// as false, so no state-specific styling is produced.
			bool includeStates = platform.StyleWriter.Fy0p();
			platform.RepeaterContext.nySm(id, platform.HtmlStyle(closure.layer, includeStates ? closure.layer.Disabled : false, includeStates ? closure.layer.Selected : false, includeStates ? closure.layer.Error : false, Array.Empty<string>()), closure.layer.Name, closure.layer.ToolTip, JylU(closure.layer), TyKt(platformObject, closure.layer.SelectedStyleGroup), false, position);
			// The layer's own style gets an empty rect and no attribute map, because its position
			// was already given to nySm.
			platform.StyleWriter.ey0M(id, global::Geometry.Rect.Empty, 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
			// The children are written inside a second scope built from closure.jes; the element
			// opened by nySm is closed only after that scope ends.
			using (YVS5.dVSP scope = YVS5.dVSP.lVSp<bool>(new bVak.tVal<bool>(closure.jes), closure.layer.YI49(), true))
			{
				foreach (eI6b.FI6j diagramObject in closure.layer.DiagramObjects)
				{
					vyKH(diagramObject, platformObject);
				}
			}
			platform.RepeaterContext.aySh();
		}

		/// <summary>
		/// Writes a dynamic panel: an outer element, a positioning style chosen by panel mode, and
		/// for each panel state a state element that wraps a content element holding that state's
		/// diagram.
		/// </summary>
		static void TyKa(this object panelObject, object platformObject)
		{
			OutputGeneration.HtmlOutputGenerator platform = (OutputGeneration.HtmlOutputGenerator)platformObject;
			ReferenceDiagramObject reference = platform.CurrentReference;
			// A view marked Default is replaced by null, so RIPP and each state's ByUJ see the
			// same null view as when there is no current reference.
			COnD.eOn7 view = reference is null ? null : reference.CurrentView;
			if (view != null && view.Default)
			{
				view = null;
			}
			// noOverride is true only when no repeater item id is current.
			bool noOverride = !platform.CurrentRepeaterItemId.HasValue;
			eI6b.FI6j element = (eI6b.FI6j)panelObject;
			// styleScope covers all of the panel's output and is disposed after the final aySh.
			using (IDisposable styleScope = element.RIPP(default(Quaratia.Platform.ObjectPersistanceContext.IxStyleState), view, noOverride, false))
			{
				string id = platform.GetOrCreateWidgetId(element);
				FyKn(panelObject);
				bool includeStates = platform.StyleWriter.Fy0p();
				platform.RepeaterContext.nySm(id, platform.HtmlStyle(element, includeStates ? element.Disabled : false, includeStates ? element.Selected : false, includeStates ? element.Error : false, Array.Empty<string>()), element.Name, element.ToolTip, JylU(panelObject), TyKt(platformObject, element.SelectedStyleGroup), false, null);

				Dictionary<string, string> attributes = new Dictionary<string, string>();
				// Any drag start, drag or drag drop handler yields the same attribute value as
				// having both horizontal and vertical swipe handlers. Swipes are checked only when
				// there is no drag handler. For example, a left swipe alone gives the horizontal
				// value, left plus up gives the combined value, and a panel with no such handler
				// gets no entry.
				bool hasDrag = eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(element.QL6A().RyVN(Quaratia.Constants.IxEventType.OnDragStart))
					|| eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(element.QL6A().RyVN(Quaratia.Constants.IxEventType.OnDrag))
					|| eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(element.QL6A().RyVN(Quaratia.Constants.IxEventType.OnDragDrop));
				if (hasDrag)
				{
					attributes.Add(lLQ0.ELQe.ULf1(331108), lLQ0.ELQe.ULf1(277840));
				}
				else
				{
					bool swipeHorizontal = eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(element.QL6A().RyVN(Quaratia.Constants.IxEventType.OnSwipeLeft))
						|| eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(element.QL6A().RyVN(Quaratia.Constants.IxEventType.OnSwipeRight));
					bool swipeVertical = eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(element.QL6A().RyVN(Quaratia.Constants.IxEventType.OnSwipeUp))
						|| eVaz.mVap.yV7Q<Quaratia.DocumentModel.Interaction.IxCase>(element.QL6A().RyVN(Quaratia.Constants.IxEventType.OnSwipeDown));
					if (swipeHorizontal & swipeVertical)
					{
						attributes.Add(lLQ0.ELQe.ULf1(331108), lLQ0.ELQe.ULf1(277840));
					}
					else if (swipeHorizontal)
					{
						attributes.Add(lLQ0.ELQe.ULf1(331108), lLQ0.ELQe.ULf1(331136));
					}
					else if (swipeVertical)
					{
						attributes.Add(lLQ0.ELQe.ULf1(331108), lLQ0.ELQe.ULf1(331150));
					}
				}

				// The modes are checked in order: fixed wins over fit-to-content, and xy0E
				// receives !FitToContent. Only the last case takes its rect from dy0o.
				DynamicPanel panel = (DynamicPanel)panelObject;
				if (panel.IsFixed)
				{
					platform.StyleWriter.xy0E(id, panel, true, element.YI49(), !panel.FitToContent, 0d, attributes);
				}
				else if (panel.FitToContent)
				{
					platform.StyleWriter.Uy03(id, element.xI4u().Location, element.YI49(), attributes);
				}
				else
				{
					platform.StyleWriter.Ay0w(element.YI49(), ref attributes);
					platform.StyleWriter.ey0M(id, Sy0I.Fy0V.dy0o(panelObject), 0d, 1d, null, attributes, null, false, default(FrameScrollBars), false, false);
				}

				int index = 0;
				// index counts states from 0, and each state id is the panel id, a fixed separator
				// and that index. The first state differs from the others: index == 0 is passed to
				// ky0G and Ay0w, and WyKk adds extra style text only for the other indices.
				foreach (cyM2.syMJ state in panel.PanelStates)
				{
					using (IDisposable viewScope = state.ByUJ(view))
					{
						string stateId = id + lLQ0.ELQe.ULf1(329764) + index.ToString();
						global::Geometry.Rect stateBounds;
						// In fit-to-content mode the bounds come from GetFitSize for this state
						// index plus the panel padding. Otherwise they come from the element's
						// Rect through mA4m plus the same padding.
						if (panel.FitToContent)
						{
							global::Geometry.Size2D size = panel.GetFitSize(index, true, false, false, false, false, false) + panel.DYNAMIC_PANEL_PADDING;
							stateBounds = size.ToRect();
							Dictionary<string, string> stateAttributes = new Dictionary<string, string>();
							YyK7(platformObject, state.nyOu(), false, stateId, stateAttributes);
							// A shaped outline sets the same key that the scrollbar branch sets,
							// using the value that branch gives to directions without scrollbars.
							if (panel.HasShapedOutline(state))
							{
								stateAttributes[lLQ0.ELQe.ULf1(323902)] = lLQ0.ELQe.ULf1(325166);
							}
							platform.StyleWriter.ky0G(stateId, stateBounds, index == 0, stateAttributes);
						}
						else
						{
							Dictionary<string, string> stateAttributes = new Dictionary<string, string>();
							// When the panel has any scrollbars, two entries are set first. Then
							// each direction that lacks scrollbars gets two keys that share one
							// value.
							if (!PanelFunctions.None(panel.Scrollbars))
							{
								stateAttributes[lLQ0.ELQe.ULf1(323902)] = lLQ0.ELQe.ULf1(212680);
								stateAttributes[lLQ0.ELQe.ULf1(331164)] = lLQ0.ELQe.ULf1(331220);
							}
							if (!PanelFunctions.Horizontal(panel.Scrollbars))
							{
								stateAttributes[lLQ0.ELQe.ULf1(331234)] = stateAttributes[lLQ0.ELQe.ULf1(331258)] = lLQ0.ELQe.ULf1(325166);
							}
							if (!PanelFunctions.Vertical(panel.Scrollbars))
							{
								stateAttributes[lLQ0.ELQe.ULf1(331290)] = stateAttributes[lLQ0.ELQe.ULf1(331314)] = lLQ0.ELQe.ULf1(325166);
							}
							YyK7(platformObject, state.nyOu(), false, stateId, stateAttributes);
							global::Geometry.Rect rect = element.Rect;
							stateBounds = rect.mA4m() + panel.DYNAMIC_PANEL_PADDING;
							platform.StyleWriter.Ay0w(index == 0, ref stateAttributes);
							platform.StyleWriter.ey0M(stateId, stateBounds, 0d, 1d, null, stateAttributes, null, false, default(FrameScrollBars), false, false);
						}

						// When EyWr returns true, the element id is appended after a separator, so
						// each state element, and likewise each content element, gets its own
						// class name.
						string cssClass = lLQ0.ELQe.ULf1(331346);
						if (platform.StyleWriter.EyWr())
						{
							cssClass = cssClass + lLQ0.ELQe.ULf1(3272) + stateId;
						}
						int stateIndex = index;
						global::Geometry.Size2D stateSize = platform.StyleWriter.Fy0p() ? stateBounds.Size : global::Geometry.Size2D.Unset;
						Dictionary<string, string> stateStyle = WyKk(stateIndex, stateSize);
						platform.RepeaterContext.nySm(stateId, cssClass, state.Name, null, true, null, false, stateStyle);

						string contentId = stateId + lLQ0.ELQe.ULf1(331372);
						cssClass = lLQ0.ELQe.ULf1(331392);
						if (platform.StyleWriter.EyWr())
						{
							cssClass = cssClass + lLQ0.ELQe.ULf1(3272) + contentId;
						}
						platform.RepeaterContext.nySm(contentId, cssClass, null, null, true, null, false, null);
						platform.StyleWriter.ey0M(contentId, new global::Geometry.Rect(0d, 0d, 1d, 1d), 0d, 1d, null, null, null, false, default(FrameScrollBars), false, false);
						platform.StyleWriter.Ky0Y(contentId, state.nyOu());
						ryK9(state.Diagram, platformObject);
						// The first aySh closes the content element and the second closes the
						// state element; the outer panel element is closed after the loop.
						platform.RepeaterContext.aySh();
						platform.RepeaterContext.aySh();
						index = index + 1;
					}
				}
				platform.RepeaterContext.aySh();
			}
		}

		/// <summary>
		/// Builds a map with one entry whose value is style text. A fixed fragment is added for
		/// every state except the first, and the width and height are formatted into a fixed
		/// template when the size is set. With index 0 and an unset size, the value is an empty
		/// string.
		/// </summary>
		static Dictionary<string, string> WyKk(int index, global::Geometry.Size2D size)
		{
			string style = "";
			if (index != 0)
			{
				style = style + lLQ0.ELQe.ULf1(331434);
			}
			if (!size.IsUnset)
			{
				style = style + string.Format(lLQ0.ELQe.ULf1(331476), size.Width, size.Height);
			}
			Dictionary<string, string> result = new Dictionary<string, string>();
			result.Add(lLQ0.ELQe.ULf1(272372), style);
			return result;
		}

		/// <summary>
		/// Writes a state's style through sy0W and then adds border and fill declarations to
		/// attributes. Each list of value pairs is projected into keys and values with delegates
		/// that are built once and cached in static fields of aqa through ??=, then merged in by
		/// GV6c. id must be a string.
		/// </summary>
		static void YyK7(object platformObject, object sourceObject, bool flag, object id, Dictionary<string, string> attributes)
		{
			OutputGeneration.HtmlOutputGenerator platform = (OutputGeneration.HtmlOutputGenerator)platformObject;
			FAyf.kAyo<OOzw.gOzE> source = (FAyf.kAyo<OOzw.gOzE>)sourceObject;
			platform.StyleWriter.sy0W<OOzw.gOzE>(platform, source, flag, false, true, (string)id, attributes, out _);

			IEnumerable<ValueTypes.ValuePair<string, string>> borderStyles = Sy0I.Fy0V.ey0B(source.OAyz().Value, Quaratia.Platform.LineStyle.Solid, source.OA1r().Value, source.nA1V().Value, source.FA1N().Value, source.rA1y().Value, platform.BoxModel, 1d);
			LVaf.gVah<ValueTypes.ValuePair<string, string>, string> borderKey = aqa.jdl ??= new LVaf.gVah<ValueTypes.ValuePair<string, string>, string>(aqa.jdj.jdv);
			LVaf.gVah<ValueTypes.ValuePair<string, string>, string> borderValue = aqa.jdm ??= new LVaf.gVah<ValueTypes.ValuePair<string, string>, string>(aqa.jdj.jdw);
			eVaz.mVap.GV6c<string, string>(attributes, eVaz.mVap.AVRZ<ValueTypes.ValuePair<string, string>, string, string>(borderStyles, borderKey, borderValue));

			IEnumerable<ValueTypes.ValuePair<string, string>> fillStyles = Sy0I.Fy0V.fy0j(source.CA1U().Value, null, 1d);
			LVaf.gVah<ValueTypes.ValuePair<string, string>, string> fillKey = aqa.jdn ??= new LVaf.gVah<ValueTypes.ValuePair<string, string>, string>(aqa.jdj.jdx);
			LVaf.gVah<ValueTypes.ValuePair<string, string>, string> fillValue = aqa.jdo ??= new LVaf.gVah<ValueTypes.ValuePair<string, string>, string>(aqa.jdj.jdy);
			eVaz.mVap.GV6c<string, string>(attributes, eVaz.mVap.AVRZ<ValueTypes.ValuePair<string, string>, string, string>(fillStyles, fillKey, fillValue));
		}

		/// <summary>
		/// Returns the border thickness of a repeater. It stays zero unless the box model value is
		/// 0, the border style is not None and the color is not transparent. Each of the first two
		/// visibility checks adds BorderWidth to the width, and each of the last two adds it to the
		/// height. For example, width 2 with all four checks true gives 4 by 4, and only the first
		/// check true gives 2 by 0.
		/// </summary>
		static global::Geometry.Size2D vyKD(object repeaterObject)
		{
			global::Geometry.Size2D size = global::Geometry.Size2D.Zero;
			if (((wORE.RORG)repeaterObject).rFrX().BoxModel != 0)
			{
				return size;
			}
			Repeater repeater = (Repeater)repeaterObject;
			if (repeater.BorderStyle == Quaratia.Platform.LineStyle.None || repeater.BorderColor.IsTransparent)
			{
				return size;
			}
			var visibility = ((eI6b.FI6j)repeaterObject).BorderVisibility;
			if (global::Quaratia.Platform.PlatformEnumExtensions.M163(visibility))
			{
				size.Width = size.Width + repeater.BorderWidth;
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.w16t(visibility))
			{
				size.Width = size.Width + repeater.BorderWidth;
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.A16E(visibility))
			{
				size.Height = size.Height + repeater.BorderWidth;
			}
			if (global::Quaratia.Platform.PlatformEnumExtensions.K16m(visibility))
			{
				size.Height = size.Height + repeater.BorderWidth;
			}
			return size;
		}
	}
}
