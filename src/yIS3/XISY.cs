/*
 * Writes parts of an HTML export's model as JSON: dynamic panels, layers, tree nodes, vector
 * shapes, screenshots, text placeholders, panel states and cases. Each method takes untyped
 * objects and casts them to the model and writer types it needs. Nested collections are written
 * inside scopes taken from the writer and disposed in finally blocks, so a scope is closed even
 * when a nested write throws. yISm hands each panel state to pIS0, which writes the state's
 * children through pISe (each child goes to VISE), its interaction map through xISS and its custom
 * event cases through kISW. Reference links are built from the context's Ids map with ".html"
 * appended.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using JsonWriter = UVpG.nVp3;
using WidgetBase = eI6b.FI6j;
using ExportContext = OutputGeneration.HtmlOutputGenerator;
using PanelStateItem = oyUQ.gyUo;
using ModelObject = wORE.RORG;
using GuidKeyedOwner = MasterEvents.MasterRootObject;
using InteractionEvent = COnD.eOn7;
using InteractionScope = JOzB.eOzi;
using PropertyObject = CO4U.gO41;
using PNameSlot = zVPW.PVPe<Quaratia.Constants.PName>;
using PageNameProvider = gAg0.QAge;
using StyleValue = UO8i.zO8b;
using StyleState = Quaratia.Platform.ObjectPersistanceContext.IxStyleState;
using Sequences = eVaz.mVap;
using StyleFunctions = VOPp.oOP2;
using StringFunctions = EVXj.StringExtensions;
using EventFunctions = cOvH.nOv9;
using ShapeFunctions = global::Quaratia.Platform.PlatformEnumExtensions;
using Tolerance = global::Utilities.Numerics.NumericExtensions;

namespace yIS3
{
	public static partial class XISY
	{
		/// <summary>
		/// Pin settings are written only for fixed panels. Center maps to "middle", Far to "right"
		/// or "bottom", and every other alignment, None included, to "left" or "top". With None,
		/// the margin is the panel's own location rather than its pin margin; for example, an
		/// unpinned panel at X=120 gets anchor "left" and margin 120.
		/// </summary>
		private static void yISm(object writerObject, object context, object panelObject)
		{
			var writer = (JsonWriter)writerObject;
			var panel = (DynamicPanel)panelObject;
			if (panel.IsFixed)
			{
				writer.DVp7("fixedHorizontalAnchor", (panel.HorizontalPinAlignment == PinAlignment.Center) ? "middle" : ((panel.HorizontalPinAlignment == PinAlignment.Far) ? "right" : "left"), false, false);
				if (panel.HorizontalPinAlignment == PinAlignment.None)
				{
					var location = ((WidgetBase)panelObject).Location;
					writer.MVpR("fixedMarginHorizontal", (double)location.X, false);
				}
				else
				{
					writer.MVpR("fixedMarginHorizontal", panel.HorizontalPinMargin, false);
				}
				writer.DVp7("fixedVerticalAnchor", (panel.VerticalPinAlignment == PinAlignment.Center) ? "middle" : ((panel.VerticalPinAlignment == PinAlignment.Far) ? "bottom" : "top"), false, false);
				if (panel.VerticalPinAlignment == PinAlignment.None)
				{
					var location = ((WidgetBase)panelObject).Location;
					writer.MVpR("fixedMarginVertical", (double)location.Y, false);
				}
				else
				{
					writer.MVpR("fixedMarginVertical", panel.VerticalPinMargin, false);
				}
				writer.BVp6("keepInFront", panel.KeepPinnedInFront, false);
			}
			// percentWidth is written as 1 only when set and is left out otherwise.
			if (panel.IsPercentWidth)
			{
				writer.BVpD("percentWidth", 1, false);
			}
			writer.DVp7("fixedHorizontal", PanelFunctions.gy7u(panel.Scrollbars), false, false);
			writer.BVp6("fitToContent", panel.FitToContent, false);
			writer.BVp6("propagate", panel.Propagate, false);
			// The "diagrams" array gets one entry per panel state; pIS0 opens that entry's object
			// itself, so no object is opened here.
			writer.vLDT("diagrams", false);
			var states = writer.tVpX();
			try
			{
				foreach (var state in panel.PanelStates)
				{
					pIS0(state, writerObject, context);
				}
			}
			finally
			{
				states.Dispose();
			}
		}

		/// <summary>
		/// The layer's objects go into the "diagram" array, and propagate is written only after the
		/// array scope is disposed, so it lands beside the array rather than inside it.
		/// </summary>
		private static void UISh(object writerObject, object context, object layerObject)
		{
			var writer = (JsonWriter)writerObject;
			var layer = (Layer)layerObject;
			writer.vLDT("diagram", false);
			var children = writer.tVpX();
			try
			{
				foreach (var child in layer.DiagramObjects)
				{
					VISE(child, writerObject, context);
				}
			}
			finally
			{
				children.Dispose();
			}
			writer.BVp6("propagate", layer.Propagate, false);
		}

		private static void CISo(object writerObject, object nodeObject)
		{
			var writer = (JsonWriter)writerObject;
			var node = (TreeNodeObject)nodeObject;
			writer.vVp5("objectId", node.VectorShape.bORZ(), false);
			// isExpanded is written only when the Sequences check on ChildNodes passes; otherwise
			// only objectId appears.
			if (Sequences.yV7Q<TreeNodeObject>(node.ChildNodes))
			{
				writer.BVp6("isExpanded", node.IsExpanded, false);
			}
		}

		private static void JISQ(object writerObject, object contextObject, object shapeObject)
		{
			var writer = (JsonWriter)writerObject;
			var context = (ExportContext)contextObject;
			var shape = (VectorShape)shapeObject;
			// When rypD reports the line end points invalid, only the false flag is written and
			// the polygon lists are skipped.
			bool valid = shape.rypD(true);
			writer.BVp6("lineEndPoints_valid", valid, false);
			if (valid)
			{
				// One name is made per entry of Q1xj; a count of 3 gives polygon0, polygon1 and
				// polygon2. The same names are used both in the "polygons" list and as keys under
				// "source".
				string[] array = new string[shape.Q1xj.Count];
				for (int num = 0; num < array.Length; num++)
				{
					array[num] = $"polygon{num}";
				}
				writer.vLDT("polygons", false);
				var polygons = writer.tVpX();
				try
				{
					foreach (string item in array)
					{
						writer.tLDj(item, false);
					}
				}
				finally
				{
					polygons.Dispose();
				}
				writer.vLDT("source", false);
				var source = writer.aVpW();
				try
				{
					foreach (string item2 in array)
					{
						writer.vLDT(item2, false);
						var polygonEvents = writer.aVpW();
						try
						{
							// Each polygon name gets its own nested object holding the style
							// properties the context returns for that name; a null result leaves
							// the object empty.
							var events = context.StylePropertiesFor((WidgetBase)shapeObject, item2);
							if (events != null)
							{
								NISf(writerObject, contextObject, events);
							}
						}
						finally
						{
							polygonEvents.Dispose();
						}
					}
					// The shape's own style properties are written straight into the "source"
					// object after all per-polygon entries, not into any polygon's object.
					var shapeEvents = context.StylePropertiesFor((WidgetBase)shapeObject);
					if (shapeEvents != null)
					{
						NISf(writerObject, contextObject, shapeEvents);
					}
				}
				finally
				{
					source.Dispose();
				}
			}
			if (ShapeFunctions.i1Ph(shape.Shape))
			{
				var textBounds = ((TextRectObject)shapeObject).LLPd();
				// Dividing the text bounds' corners by the widget size gives fractions of the
				// shape. With size 200x100 and a top-left corner of (20,0), topLeft is (0.1,0), so
				// only textPathOffsetLeft (0.1) is written, provided the bottom-right corner
				// divides to (1,1).
				var topLeft = textBounds.rFN8() / ((WidgetBase)shapeObject).Size;
				var bottomRight = textBounds.WFNp() / ((WidgetBase)shapeObject).Size;
				// Offsets equal to the default (0 for top and left, 1 for bottom and right, within
				// 1E-05) are left out.
				if (!Tolerance.IsZero(topLeft.Y, 1E-05))
				{
					writer.MVpR("textPathOffsetTop", (double)topLeft.Y, false);
				}
				if (!Tolerance.IsOne(bottomRight.Y, 1E-05))
				{
					writer.MVpR("textPathOffsetBottom", (double)bottomRight.Y, false);
				}
				if (!Tolerance.IsZero(topLeft.X, 1E-05))
				{
					writer.MVpR("textPathOffsetLeft", (double)topLeft.X, false);
				}
				if (!Tolerance.IsOne(bottomRight.X, 1E-05))
				{
					writer.MVpR("textPathOffsetRight", (double)bottomRight.X, false);
				}
			}
			// The link is written only when the reference id is set and the context has an id for
			// it; otherwise the method returns without writing the key.
			if (shape.ReferencePageOrFolderId == Guid.Empty)
			{
				return;
			}
			if (!context.Ids.ContainsKey(shape.ReferencePageOrFolderId))
			{
				return;
			}
			writer.DVp7("referenceShapeLocation", string.Concat((string)context.Ids[shape.ReferencePageOrFolderId], ".html"), false, false);
		}

		private static void NISf(object writerObject, object contextObject, IEnumerable<ValueTuple<object, InteractionEvent, string, string>> events)
		{
			var writer = (JsonWriter)writerObject;
			var context = (ExportContext)contextObject;
			foreach (var (target, interactionEvent, value, prefix) in events)
			{
				// A key is the optional prefix plus "-", then RISw of the target, "-" and the
				// adaptive view id. With prefix "polygon0" the key starts "polygon0-". When fOvT
				// is true the view id is empty, so the key ends in "-".
				string eventId = EventFunctions.fOvT(interactionEvent) ? "" : context.AdaptiveViewId(interactionEvent.Id);
				string prefixPart = StringFunctions.IsNullOrEmpty(prefix) ? "" : string.Concat(prefix, "-");
				string key = string.Concat(prefixPart, RISw(target), "-", eventId);
				writer.DVp7(key, value, false, false);
			}
		}

		private static void zISv(object writerObject, object contextObject, object screenshotObject)
		{
			var writer = (JsonWriter)writerObject;
			var context = (ExportContext)contextObject;
			var screenshot = (Screenshot)screenshotObject;
			// Each of the three guards returns without writing anything, so the key is written
			// only when the package id, its info and its context id all exist.
			if (screenshot.ReferredPackageId == Guid.Empty)
			{
				return;
			}
			if (screenshot.ReferredPackageInfo == null)
			{
				return;
			}
			if (!context.Ids.ContainsKey(screenshot.ReferredPackageId))
			{
				return;
			}
			string reference = string.Concat((string)context.Ids[screenshot.ReferredPackageId], ".html");
			writer.DVp7("referenceShapeLocation", reference, false, false);
		}

		private static void gISn(object writerObject, object textObject)
		{
			var writer = (JsonWriter)writerObject;
			var text = (PlainTextObject)textObject;
			// The hint style is looked up before the SupportsHint check, so the lookup runs even
			// when the method then returns.
			var hintStyle = Sequences.WV7Y<StyleValue>(((WidgetBase)textObject).lIPp(StyleState.Hint));
			if (!text.SupportsHint)
			{
				return;
			}
			// A hint style that passes dO5j is enough to write the key, so placeholderText can be
			// written even when the text itself is empty.
			if (StringFunctions.IsNotNullOrEmpty(text.PlaceholderText) || StyleFunctions.dO5j(hintStyle))
			{
				writer.DVp7("placeholderText", text.PlaceholderText, false, false);
			}
		}

		public static void pISe(this IEnumerable<WidgetBase> items, object writerObject, object context, bool skipEmpty = true)
		{
			var writer = (JsonWriter)writerObject;
			writer.vLDT("children", false);
			var children = writer.tVpX();
			try
			{
				// With skipEmpty (the default), items whose IsEmpty is true are dropped. The
				// filter is applied while the items are enumerated inside the open scope.
				IEnumerable<WidgetBase> selected = skipEmpty ? Sequences.CVkx<WidgetBase>(items, item => !item.IsEmpty()) : items;
				foreach (WidgetBase item in selected)
				{
					VISE(item, writerObject, context);
				}
			}
			finally
			{
				children.Dispose();
			}
		}

		public static void pIS0(this object stateObject, object writerObject, object contextObject)
		{
			var writer = (JsonWriter)writerObject;
			var state = (PanelStateItem)stateObject;
			var val = writer.aVpW();
			try
			{
				// Each state object holds id, panelDiagramName, type, children, interactionMap and
				// customEventStartingCaseMap, in that order.
				writer.vVp5("id", state.Diagram.bORZ(), false);
				writer.DVp7("panelDiagramName", state.Diagram.Name, false, false);
				writer.DVp7("type", state.Diagram.TypeName, false, false);
				pISe(state.DiagramObjects, writerObject, contextObject, true);
				writer.vLDT("interactionMap", false);
				xISS(state.nyOu(), writerObject, contextObject, InteractionScope.GOzY);
				writer.vLDT("customEventStartingCaseMap", false);
				var val2 = writer.aVpW();
				try
				{
					foreach (var current in state.PyOP())
					{
						// Case keys use the GUID in "D" form when PFrl returns a GuidKeyedOwner,
						// and the context's adaptive view id otherwise. A null key skips the case
						// entirely, so no name is left without a value.
						string item = (((ModelObject)stateObject).PFrl() is GuidKeyedOwner) ? current.Key.ToString("D") : ((ExportContext)contextObject).AdaptiveViewId(current.Key);
						if (item != null)
						{
							writer.vLDT(item, false);
							kISW(current.Value, writerObject, contextObject, null, false, null);
						}
					}
				}
				finally
				{
					val2.Dispose();
				}
			}
			finally
			{
				val.Dispose();
			}
		}

		/// <summary>
		/// Each case is written as one object. Its id is included only when writeId is true.
		/// </summary>
		public static void kISW(this object caseObject, object writerObject, object context, PNameSlot pageName = null, bool writeId = false, PageNameProvider pageNameProvider = null)
		{
			var writer = (JsonWriter)writerObject;
			var val = writer.aVpW();
			try
			{
				if (writeId)
				{
					writer.vVp5("id", ((PropertyObject)caseObject).Id, false);
				}
				// MISX may replace pageName through ref, and MISu then gets the updated value, so
				// these two calls must stay in this order.
				MISX(caseObject, writerObject, context, pageNameProvider, ref pageName);
				MISu(StyleFunctions.qO5t(((PropertyObject)caseObject).Props), writerObject, context, pageName);
			}
			finally
			{
				val.Dispose();
			}
		}
	}
}
