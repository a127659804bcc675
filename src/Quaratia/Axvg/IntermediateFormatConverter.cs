/*
 * Converts a Graphics.Root scene tree into diagram objects in a pJE.tJh diagram by walking scenes
 * recursively. Layers become Layer groups or merged boolean vectors, artboards become layers or
 * dynamic panels, and shapes become vector shapes, image boxes, panels or mask layers; symbol
 * instances are expanded from their masters. Four stacks hold the context of the walk: the layer
 * receiving children, the symbol master with its instance rect, the artboard and the dynamic
 * panel. GetRect reads these stacks to turn each source rect into diagram coordinates, so every
 * push must be matched by a pop around the recursive Add. Style values are copied through TrySet,
 * which skips any value that is null or throws, and decoded images are cached so each distinct
 * image becomes one ImageFill.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Quaratia.Axvg.Extensions;
using Quaratia.Constants;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;
using Vector = global::Geometry.Vector2D;
using AppFill = global::GxQJ.NxQk;
using AppColor = global::hxuX.Dxup;
using RgbaColor = global::nxAg.NxAU;
using ImageFill = global::BmV.ImageAsset;
using ImageAlignment = global::kxTj.XxTC;
using DynamicPanelState = global::Quaratia.Diagram.Interface.PanelState;
using LoopPoint = global::CxA6.lxAZ;
using LineEnds = global::VxT4.pxTL;
using Matrix = global::Geometry.AffineTransform;

namespace Quaratia.Axvg
{
	public partial class IntermediateFormatConverter
	{
		/// <summary>
		/// Source document; its ImageMap resolves hashed image references and its Masters supplies
		/// the scenes of symbol instances.
		/// </summary>
		private readonly Graphics.Root root;
		private readonly IntermediateFormatConverterOptions options;
		/// <summary>
		/// Layers being filled; the top one receives each converted child through AddDiagramObject,
		/// and when the stack is empty no layer gets the child.
		/// </summary>
		private readonly Stack<Layer> layers;
		/// <summary>
		/// Symbol masters being expanded, each paired with the rect of the instance being placed;
		/// GetRect scales child rects using the top entry.
		/// </summary>
		private readonly Stack<(Graphics.SymbolMaster Master, Graphics.Rect SymbolLayerRect)> masters;
		/// <summary>
		/// Artboards being converted; GetRect offsets by the top one only when artboards are
		/// imported as layers.
		/// </summary>
		private readonly Stack<Graphics.Artboard> artboards;
		/// <summary>
		/// Dynamic panels being filled; GetRect makes child rects relative to the top panel's
		/// location.
		/// </summary>
		private readonly Stack<DynamicPanel> dynamicPanels;
		/// <summary>
		/// Image cache holding two kinds of key: the content hash from GetImageFill(string) and the
		/// ImageMap key from GetCachedImageFill, so repeated images reuse one ImageFill.
		/// </summary>
		private readonly Dictionary<string, ImageFill> imageFills;

		private bool IsInsideLayer => layers.Count > 0;

		private bool IsInsideMaster => masters.Count > 0;

		private bool IsInsideArtboard => artboards.Count > 0;

		private bool IsInsideDynamicPanel => dynamicPanels.Count > 0;

		public IntermediateFormatConverter(Graphics.Root root, IntermediateFormatConverterOptions options)
		{
			layers = new Stack<Layer>();
			masters = new Stack<(Graphics.SymbolMaster Master, Graphics.Rect SymbolLayerRect)>();
			artboards = new Stack<Graphics.Artboard>();
			dynamicPanels = new Stack<DynamicPanel>();
			imageFills = new Dictionary<string, ImageFill>();
			this.root = root;
			this.options = options;
		}

		/// <summary>
		/// Converts the whole root scene, then moves every top-level object right and down by
		/// however far the diagram bounds extend below zero. Example: bounds at X = -20, Y = 10
		/// give a move of (20, 0).
		/// </summary>
		public void Add(pJE.tJh diagram)
		{
			Add(root, diagram);

			if (diagram.Bounds.X < 0 || diagram.Bounds.Y < 0)
			{
				var x = diagram.Bounds.X < 0 ? Math.Abs(diagram.Bounds.X) : 0;
				var y = diagram.Bounds.Y < 0 ? Math.Abs(diagram.Bounds.Y) : 0;

				foreach (var diagramObject in diagram.DiagramObjects)
				{
					diagramObject.Move(new Vector(x, y), null, false, false, true);
				}
			}
		}

		private void Add(Graphics.Root root, pJE.tJh diagram)
		{
			Add(root.Scene, diagram);
		}

		/// <summary>
		/// A null scene is ignored, so callers can pass optional scenes such as a MaskedScene
		/// without checking them first.
		/// </summary>
		private void Add(Graphics.Scene scene, pJE.tJh diagram)
		{
			if (scene == null) return;

			var items = scene.Items;

			for (var i = 0; i < items.Length; i++)
			{
				var sceneItem = items[i];
				Add(sceneItem, diagram);
			}
		}

		/// <summary>
		/// Dispatches one scene item by runtime type; other item types are skipped. A null result
		/// means the converter produced nothing or has already placed its output, as symbol
		/// instances and masked boolean groups do, so naming and layer insertion happen only for a
		/// returned object.
		/// </summary>
		private void Add(Graphics.SceneItem sceneItem, pJE.tJh diagram)
		{
			DiagramObject? diagramObject;
			if (sceneItem is Graphics.Layer layer)
				diagramObject = Add(layer, diagram, true);
			else if (sceneItem is Graphics.Shape shape)
				diagramObject = Add(shape, diagram);
			else if (sceneItem is Graphics.Artboard artboard)
				diagramObject = Add(artboard, diagram);
			else
				return;

			if (diagramObject == null)
				return;

			// This runs after the converter, so it overwrites any name set there by ApplyStyle or
			// ApplyLayerStyle.
			if (sceneItem.IsNameDynamic)
			{
				diagramObject.Name = "";
			}
			else
			{
				diagramObject.Name = sceneItem.Name;
			}

			AddDiagramObject(diagramObject);
		}

		/// <summary>
		/// Outside any layer the object appears only in the diagram's own object list, which the
		/// converters fill; inside one it is also appended to the innermost layer, with -1 passed
		/// as the position.
		/// </summary>
		private void AddDiagramObject(DiagramObject diagramObject)
		{
			if (IsInsideLayer)
			{
				layers.Peek().Add(diagramObject, -1);
			}
		}

		/// <summary>
		/// A group made only of boolean-operation vectors collapses into one VectorShape. If that
		/// layer is also a mask, the shape is added here, its masked items follow as siblings, and
		/// null is returned so the caller does not add it again. Otherwise a Layer is created and
		/// filled from the scene, and the finished group is then flipped, rotated and configured.
		/// </summary>
		private DiagramObject? Add(Graphics.Layer layer, pJE.tJh diagram, bool addToDiagram = true)
		{
			if (IsBooleanGroup(layer))
			{
				var booleanGroup = ConvertBooleanGroup(layer, diagram);
				if (!layer.IsMask)
					return booleanGroup;

				AddDiagramObject(booleanGroup!);
				Add(layer.MaskedScene, diagram);
				return null;
			}

			var axLayer = new Layer(diagram.Vmsi());

			// addToDiagram is false only for mask layers, whose caller adds them to the diagram
			// itself.
			if (addToDiagram)
				diagram.DiagramObjects.Add(axLayer);

			// The push and pop must bracket the recursive Add; without the pop, later siblings
			// would be placed inside this layer.
			layers.Push(axLayer);

			Add(layer.Scene, diagram);

			layers.Pop();

			// Flip and rotation run after the pop, so GetRect(layer) is resolved in the enclosing
			// context, and both act on the converted children rather than on the group object.
			ApplyLayerFlipToChildren(axLayer, layer);

			// Every descendant is rotated about this layer's centre; nested layers have already
			// rotated their own descendants, so the rotations of nested layers add up.
			Rotate(axLayer, GetRect(layer).Center, layer.Rotation);

			TrySet(() => layer.Visible, visible => axLayer.Visible = visible);
			TrySet(() => layer.IsLocked, isLocked => axLayer.IsLocked = isLocked);

			ApplyResizingConstraints(axLayer, layer);

			return axLayer;
		}

		/// <summary>
		/// True only for a non-empty scene whose items are all vector shapes and each have a
		/// boolean operation other than None; an empty layer stays an ordinary group.
		/// </summary>
		private bool IsBooleanGroup(Graphics.Layer layer)
		{
			if (!layer.Scene.Items.Any())
				return false;

			if (!layer.Scene.Items.All(item => item is Graphics.VectorShape))
				return false;

			var shapes = layer.Scene.Items.OfType<Graphics.VectorShape>();
			return shapes.All(s => s.BooleanOperation != Graphics.BooleanOperation.None);
		}

		/// <summary>
		/// Merges the group's vectors into one shape, then takes rotation, name, visibility and
		/// effects from the layer and mirrors the shape by the layer's flips. Returns null when
		/// CombineVectors does, and then adds nothing.
		/// </summary>
		private DiagramObject? ConvertBooleanGroup(Graphics.Layer layer, pJE.tJh diagram)
		{
			var vectors = layer.Scene.Items.OfType<Graphics.VectorShape>().ToList();
			var vectorShape = CombineVectors(vectors, diagram);

			if (vectorShape == null)
				return null;

			ApplyLayerTransform(vectorShape, layer);
			ApplyLayerFlipToVector(vectorShape, layer);

			diagram.DiagramObjects.Add(vectorShape);

			return vectorShape;
		}

		/// <summary>
		/// Folds the vectors' outlines from left to right. The first converted vector seeds the
		/// loops and its own operation is ignored; each later vector is merged using its own
		/// operation. Vectors that fail to convert are skipped. Example: [A, B(Subtract), C(Union)]
		/// gives YmLj(A, B), then emLo of that with C.
		/// </summary>
		private VectorShape? CombineVectors(List<Graphics.VectorShape> vectors, pJE.tJh diagram)
		{
			if (vectors == null || !vectors.Any())
				return null;

			List<List<LoopPoint>>? loops = null;
			foreach (var vector in vectors)
			{
				var axVector = ConvertVector(vector, diagram);
				if (axVector == null)
					continue;

				// ApplyTransformations places the temporary shape at its context-adjusted rect and
				// rotation, so Wypw returns outlines in one shared space where loops from
				// different vectors can be combined.
				var rotatedRect = new SxqS.SxqM(ApplyTransformations(axVector, vector, diagram), axVector.Rotation);
				var currentLoops = axVector.Wypw(rotatedRect).ToList();

				if (loops != null)
				{
					switch (vector.BooleanOperation)
					{
						// Union and None both go to emLo, Subtract to YmLj, Intersect to
						// Intersection and Difference to Smz0.
						case Graphics.BooleanOperation.None:
						case Graphics.BooleanOperation.Union:
							loops = rx7U.Jx7X.emLo(loops, currentLoops);
							break;
						case Graphics.BooleanOperation.Subtract:
							loops = rx7U.Jx7X.YmLj(loops, currentLoops);
							break;
						case Graphics.BooleanOperation.Intersect:
							loops = rx7U.Jx7X.Intersection(loops, currentLoops);
							break;
						case Graphics.BooleanOperation.Difference:
							loops = rx7U.Jx7X.Smz0(loops, currentLoops);
							break;
					}
				}
				else
				{
					loops = currentLoops;
				}
			}

			// The result is a new vector shape sized from the combined loops; style comes only
			// from the first vector, and the new shape's rect is used for gradients.
			var diagramObject = new VectorShape(diagram.Vmsi(), Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true);

			diagramObject.SetLocSizeAndControlPoints(loops, false);

			var firstVector = vectors.FirstOrDefault();
			if (firstVector != null)
			{
				ApplyStyle(diagramObject, firstVector, diagramObject.Rect, diagram);
			}

			return diagramObject;
		}

		/// <summary>
		/// The artboard stays pushed for the whole conversion so that, when artboards become
		/// layers, GetRect offsets every child by the artboard's location.
		/// </summary>
		private DiagramObject? Add(Graphics.Artboard artboard, pJE.tJh diagram)
		{
			artboards.Push(artboard);

			DiagramObject? result;
			if (options.ImportArtboardsAsLayers)
				result = ConvertArtboardToLayer(artboard, diagram);
			else
				result = ConvertArtboardToDynamicPanel(artboard, diagram);

			artboards.Pop();
			return result;
		}

		/// <summary>
		/// The panel takes the artboard's rect. The background fill goes on panel state 0, and the
		/// artboard's items are converted into that state's own diagram rather than into the outer
		/// one.
		/// </summary>
		private DynamicPanel ConvertArtboardToDynamicPanel(Graphics.Artboard artboard, pJE.tJh diagram)
		{
			var dynamicPanel = new DynamicPanel(diagram.Vmsi());

			var dynamicPanelState = dynamicPanel.GetPanelState(0);

			diagram.DiagramObjects.Add(dynamicPanel);

			var rect = IntermediateFormatExtensions.ToPlatformRect(artboard.Rect);

			dynamicPanel.SetRect(rect, true);

			// The fill is computed against the panel rect with zero rotation; if the fill is
			// missing or cannot be converted, the state's fill is left unchanged.
			TrySet(() => GetFill(artboard.BackgroundFill, null, new SxqS.SxqM(rect, 0d), null), fill => dynamicPanelState.f0aU().SetProp(PName.FILL, fill));

			Add(artboard.Scene, dynamicPanelState.Diagram);

			return dynamicPanel;
		}

		/// <summary>
		/// Rebuilds the artboard as a synthetic layer with a background rect placed first, beneath
		/// the artboard's items. Without a BackgroundShape, the rect is made at (0, 0) with the
		/// artboard's size and fill, pinned to all four edges and free to resize. The location can
		/// be relative because GetRect adds the artboard's location while the artboard is on the
		/// stack.
		/// </summary>
		private DiagramObject? ConvertArtboardToLayer(Graphics.Artboard item, pJE.tJh diagram)
		{
			var shape = item.BackgroundShape ?? new Graphics.RectShape
			{
				Rect = new Graphics.Rect
				{
					Location = new Graphics.Point(0, 0),
					Size = item.Rect.Size
				},
				Type = Graphics.ShapeType.Rect,
				ItemType = Graphics.SceneItemType.Shape,
				BackgroundFills = new Graphics.Fill[] { item.BackgroundFill },
				Opacity = 1,
				Visible = true,
				ResizingConstraints = new Graphics.ResizingConstraints
				{
					HasFixedLeft = true,
					HasFixedRight = true,
					HasFixedTop = true,
					HasFixedBottom = true,
					HasFixedWidth = false,
					HasFixedHeight = false,
				},
			};

			// Id and name get a suffix marking the shape as the artboard's background; an existing
			// BackgroundShape is changed in place.
			shape.Id = item.Id + "::Description";
			shape.Name = item.Name + " ::Description";

			var items = new List<Graphics.SceneItem> { shape };
			items.AddRange(item.Scene.Items);

			var artboardLayer = new Graphics.Layer
			{
				Name = item.Name,
				Rect = item.Rect,
				ItemType = Graphics.SceneItemType.Layer,
				Scene = new Graphics.Scene
				{
					Items = items.ToArray()
				},
				Visible = true,
			};

			return Add(artboardLayer, diagram, true);
		}

		/// <summary>
		/// The object is added to the diagram before it is placed, then it gets its rect, rotation
		/// and style. A null from ConvertShape means nothing was added here.
		/// </summary>
		private DiagramObject? Add(Graphics.Shape shape, pJE.tJh diagram)
		{
			var diagramObject = ConvertShape(shape, diagram);

			if (diagramObject == null)
				return null;

			diagram.DiagramObjects.Add(diagramObject);

			ApplyTransformations(diagramObject, shape, diagram);

			return diagramObject;
		}

		/// <summary>
		/// Masks are checked first, so a masked vector becomes a panel or a mask layer rather than
		/// a plain shape; shape types not handled below give null.
		/// </summary>
		private DiagramObject? ConvertShape(Graphics.Shape shape, pJE.tJh diagram)
		{
			if (shape.IsMask)
				return ConvertMask(shape, diagram);

			if (shape is Graphics.VectorShape vectorShape)
				return ConvertVector(vectorShape, diagram);
			if (shape is Graphics.SymbolShape symbolShape)
				return ConvertSymbol(symbolShape, diagram);
			if (shape is Graphics.ImageShape imageShape)
				return ConvertImage(imageShape, diagram);

			return null;
		}

		/// <summary>
		/// Builds the specific vector type, then mirrors its control points for the shape's own
		/// flips. Unlisted types, or converters that return null, give null.
		/// </summary>
		private VectorShape? ConvertVector(Graphics.VectorShape vector, pJE.tJh diagram)
		{
			VectorShape? diagramObject;
			if (vector is Graphics.EllipseShape ellipse)
				diagramObject = ConvertEllipse(ellipse, diagram);
			else if (vector is Graphics.LineShape line)
				diagramObject = ConvertLine(line, diagram);
			else if (vector is Graphics.PathShape path)
				diagramObject = ConvertPath(path, diagram);
			else if (vector is Graphics.RectShape rectShape)
				diagramObject = ConvertRect(rectShape, diagram);
			else
				return null;

			if (diagramObject == null)
				return null;

			ApplyFlip(diagramObject, vector);

			return diagramObject;
		}

		/// <summary>
		/// Rect shapes get no control points here; the rect set later by ApplyTransformations gives
		/// them position and size, and corner rounding comes from Corners.
		/// </summary>
		private VectorShape ConvertRect(Graphics.RectShape rectShape, pJE.tJh diagram)
		{
			var diagramObject = new VectorShape(diagram.Vmsi(), Quaratia.Platform.Shape.Rectangle, "", VectorLegacyType.None, true);
			SetCornerRadius(diagramObject, rectShape.Corners);
			return diagramObject;
		}

		/// <summary>
		/// An ellipse becomes the built-in ellipse shape. Its centre and radius are not read: the
		/// shape's rect, applied afterwards, places and sizes it like a rect shape.
		/// </summary>
		private VectorShape ConvertEllipse(Graphics.EllipseShape ellipse, pJE.tJh diagram)
		{
			return new VectorShape(diagram.Vmsi(), Quaratia.Platform.Shape.Ellipse, "", VectorLegacyType.None, true);
		}

		/// <summary>
		/// A line becomes an open vector outline from its first end point to its second. With two
		/// control points it is one cubic curve, the first leaving the start and the second entering
		/// the end; otherwise it is straight. Its two endings become the line ends. A line with fewer
		/// than two end points yields no shape.
		/// </summary>
		private VectorShape? ConvertLine(Graphics.LineShape line, pJE.tJh diagram)
		{
			if (line.EndPoints == null || line.EndPoints.Length < 2)
				return null;

			var diagramObject = new VectorShape(diagram.Vmsi(), Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true);

			if (line.Endings != null && line.Endings.Length >= 2)
			{
				var startDecoration = IntermediateFormatExtensions.ToPlatformLineEnding(line.Endings[0]);
				var endDecoration = IntermediateFormatExtensions.ToPlatformLineEnding(line.Endings[1]);
				diagramObject.r00O().LineEnds = new LineEnds(startDecoration, endDecoration);
			}

			var start = new Graphics.BezierData { To = line.EndPoints[0] };
			var end = new Graphics.BezierData { To = line.EndPoints[1] };
			if (line.ControlPoints != null && line.ControlPoints.Length >= 2)
			{
				start.HigherHandle = line.ControlPoints[0];
				end.LowerHandle = line.ControlPoints[1];
			}

			// The end point has no segment after it, which leaves the outline open.
			var loop = new List<LoopPoint>
			{
				IntermediateFormatExtensions.ToPlatformBezierData(start, true),
				IntermediateFormatExtensions.ToPlatformBezierData(end, false),
			};

			diagramObject.SetLocSizeAndControlPoints(new List<List<LoopPoint>> { loop }, false);

			return diagramObject;
		}

		/// <summary>
		/// An image shape becomes an image box showing the decoded image, not fitted to the image,
		/// with corner rounding from the shape.
		/// </summary>
		private DiagramObject ConvertImage(Graphics.ImageShape image, pJE.tJh diagram)
		{
			var diagramObject = CreateImageBox(diagram, GetImageFill(image));
			SetCornerRadius(diagramObject, image.Corners);
			return diagramObject;
		}

		private static ImageBox CreateImageBox(pJE.tJh diagram, ImageFill image)
		{
			var diagramObject = new ImageBox(diagram.Vmsi());
			diagramObject.Image = image;
			diagramObject.FitToImage = false;
			return diagramObject;
		}

		/// <summary>
		/// Hashed data is a key into root.ImageMap, whose value is the encoded image. If the key is
		/// not in the map, or the data is not a hash, the data itself is decoded as base64.
		/// </summary>
		private ImageFill GetImageFill(Graphics.ImageShape image)
		{
			var data = image.Data;

			if (image.IsHash && root.ImageMap.TryGetValue(data, out var externalImage))
			{
				return GetCachedImageFill(data, externalImage);
			}

			return GetImageFill(data);
		}

		/// <summary>
		/// Same lookup as for image shapes, applied to a pattern fill's image.
		/// </summary>
		private ImageFill GetImageFill(Graphics.PatternFill fill)
		{
			var data = fill.Image;

			if (fill.IsHash && root.ImageMap.TryGetValue(data, out var externalImage))
			{
				return GetCachedImageFill(data, externalImage);
			}

			return GetImageFill(data);
		}

		/// <summary>
		/// Caches by ImageMap key so repeated references skip decoding and hashing. A miss decodes
		/// and stores under the key, and GetImageFill(string) has also stored the result under its
		/// content hash.
		/// </summary>
		private ImageFill GetCachedImageFill(string key, string data)
		{
			if (imageFills.TryGetValue(key, out var cachedResult))
			{
				return cachedResult;
			}

			var result = GetImageFill(data);
			imageFills.Add(key, result);
			return result;
		}

		/// <summary>
		/// Decodes base64, hashes the bytes, and returns any existing fill with the same hash, so
		/// identical images share one ImageFill. On a hit the stream is disposed; on a miss it is
		/// handed to the new ImageFill and is not disposed here. Invalid base64 throws
		/// FormatException to the caller.
		/// </summary>
		private ImageFill GetImageFill(string data)
		{
			var bytes = System.Convert.FromBase64String(data);
			var imgStream = new MemoryStream(bytes);
			var imgHash = ImageFill.ComputeHash(imgStream);

			if (imageFills.TryGetValue(imgHash, out var imageFill))
			{
				imgStream.Dispose();
				return imageFill;
			}

			var strMime = GetMimeType(bytes);
			var newImgFill = new ImageFill(imgStream, strMime, imgHash, true);
			imageFills.Add(imgHash, newImgFill);

			return newImgFill;
		}

		/// <summary>
		/// Turns each sub-path into one loop of control points. A path whose single sub-path has no
		/// data yields no shape, and line-end decorations come from the first sub-path only.
		/// </summary>
		private VectorShape? ConvertPath(Graphics.PathShape path, pJE.tJh diagram)
		{
			if (path.Paths.Length == 1 && (path.Paths[0].Data == null || path.Paths[0].Data.Length < 1))
				return null;

			var diagramObject = new VectorShape(diagram.Vmsi(), Quaratia.Platform.Shape.Vector, "", VectorLegacyType.None, true);
			var loops = new List<List<LoopPoint>>();

			if (path.Paths.Length >= 1)
			{
				var v = path.Paths[0];
				var startDecoration = IntermediateFormatExtensions.ToPlatformLineEnding(v.StartDecoration);
				var endDecoration = IntermediateFormatExtensions.ToPlatformLineEnding(v.EndDecoration);
				diagramObject.r00O().LineEnds = new LineEnds(startDecoration, endDecoration);
			}

			foreach (var subPath in path.Paths)
			{
				var lastData = subPath.Data.Last();
				var loop = new List<LoopPoint>();

				foreach (var pathData in subPath.Data)
				{
					// Every point but the last gets a following segment; the last gets one only
					// when the sub-path is closed. Example: an open sub-path with three points
					// gives true, true, false.
					var closed = !ReferenceEquals(pathData, lastData) || subPath.Closed;

					// Items that are neither bezier nor line data are left out of the loop.
					if (pathData is Graphics.BezierData bezierData)
						loop.Add(IntermediateFormatExtensions.ToPlatformBezierData(bezierData, closed));
					else if (pathData is Graphics.LineData lineData)
						loop.Add(IntermediateFormatExtensions.ToPlatformLineData(lineData, closed));
				}

				loops.Add(loop);
			}

			diagramObject.SetLocSizeAndControlPoints(loops, false);

			return diagramObject;
		}

		/// <summary>
		/// Expands a symbol instance into a layer holding the master's scene at the instance rect.
		/// While it converts, the master and the instance rect stay pushed so GetRect scales each
		/// child into the instance. An unknown MasterId drops the instance.
		/// </summary>
		private DiagramObject? ConvertSymbol(Graphics.SymbolShape shape, pJE.tJh diagram)
		{
			if (!root.Masters.TryGetValue(shape.MasterId, out var master))
				return null;

			// Typed as SceneItem so the call below picks the scene-item overload, which names the
			// layer and inserts it into the current layer; null is then returned so the shape Add
			// does not add it again.
			Graphics.SceneItem layer = new Graphics.Layer
			{
				Scene = master.Scene,
				Rect = shape.Rect,
				Name = shape.Name,
				ItemType = Graphics.SceneItemType.Layer,
			};

			masters.Push((master, shape.Rect));
			Add(layer, diagram);
			masters.Pop();

			return null;
		}

		/// <summary>
		/// Only vector masks are converted; other mask shapes give null. Rect-like and circular
		/// masks become dynamic panels holding their masked items, and other outlines become a
		/// layer whose first item is the mask shape.
		/// </summary>
		private DiagramObject? ConvertMask(Graphics.Shape shape, pJE.tJh diagram)
		{
			if (shape is not Graphics.VectorShape vector)
				return null;

			var axVector = ConvertVector(vector, diagram);

			if (CanConvertToDynamicPanel(shape, axVector!))
				return ConvertToDynamicPanel(shape, axVector!, diagram);

			return ConvertToMaskLayer(shape, diagram);
		}

		/// <summary>
		/// A mask qualifies when it is a rectangle shape, or when VectorShapeExtensions reports a
		/// circle or a bezier rectangle.
		/// </summary>
		private static bool CanConvertToDynamicPanel(Graphics.Shape shape, VectorShape axVector)
		{
			if (axVector.Shape == Quaratia.Platform.Shape.Rectangle)
				return true;

			if (VectorShapeExtensions.IsCircle(shape))
				return true;

			return VectorShapeExtensions.IsBezierRectangle(shape);
		}

		/// <summary>
		/// The mask vector is styled only so its fill, border, width, corners, image and shadows
		/// can be copied onto panel state 0; the masked items are converted into that state's
		/// diagram. The layer and artboard stacks pass through StackExtensions.Unwind until the
		/// method exits, and the panel is pushed so GetRect makes child rects relative to it.
		/// </summary>
		private DynamicPanel ConvertToDynamicPanel(Graphics.Shape shape, VectorShape axVector, pJE.tJh diagram)
		{
			var dynamicPanel = new DynamicPanel(diagram.Vmsi());

			using var unwindLayerStack = StackExtensions.Unwind(layers);
			using var unwindArtboardStack = StackExtensions.Unwind(artboards);

			dynamicPanels.Push(dynamicPanel);

			var state = dynamicPanel.GetPanelState(0);

			// Location is zeroed while the vector is styled and then restored, so the rect that
			// GetRect computes for the panel just below uses the real location.
			var location = shape.Rect.Location;
			shape.Rect.Location = new Graphics.Point(0, 0);
			ApplyTransformations(axVector, shape, state.Diagram);
			shape.Rect.Location = location;

			var rect = GetRect(shape);
			dynamicPanel.SetRect(rect, true);

			TrySet(() => axVector.Fill.Color.Cm7N(), fill => state.f0aU().SetProp(PName.FILL, fill));
			TrySet(() => axVector.BorderFill.Color.Cm7N(), borderFill => state.f0aU().SetProp(PName.BORDER_FILL, borderFill));
			TrySet(() => axVector.BorderWidth, borderWidth => state.f0aU().SetProp(PName.BORDER_WIDTH, borderWidth));

			// A circular mask gets a corner radius of half the panel width, so a panel of width 40
			// gets radius 20.
			if (VectorShapeExtensions.IsCircle(shape))
			{
				TrySet(() => rect.Width / 2.0, radius => state.f0aU().SetProp(PName.CORNER_RADIUS, radius));
			}
			else
			{
				CopyStyleValue(PName.CORNER_RADIUS, axVector, state);
			}

			CopyStyleValues(new[] { PName.CORNER_VISIBILITY, PName.IMAGE_ALIGNMENT, PName.IMAGE_REPEAT, PName.OUTER_SHADOW, PName.INNER_SHADOW }, axVector, state);

			// The vector's background image becomes the state's IMAGE property.
			CopyStyleValue(PName.BACK_IMAGE, axVector, PName.IMAGE, state);

			Add(shape.MaskedScene, state.Diagram);

			dynamicPanels.Pop();

			return dynamicPanel;
		}

		private static void CopyStyleValue(PName pName, VectorShape from, DynamicPanelState to) =>
			CopyStyleValue(pName, from, pName, to);

		/// <summary>
		/// Reads one property from the vector's style and writes its xCyo form to the state under
		/// toName; a missing or null value is skipped through TrySet.
		/// </summary>
		private static void CopyStyleValue(PName pName, VectorShape from, PName toName, DynamicPanelState to)
		{
			TrySet(() => from.GetStyle()[pName], value => to.f0aU().SetProp(toName, value.xCyo()));
		}

		private static void CopyStyleValues(IEnumerable<PName> pNames, VectorShape from, DynamicPanelState to)
		{
			foreach (var pName in pNames) CopyStyleValue(pName, from, to);
		}

		/// <summary>
		/// Builds a layer from the mask shape followed by its masked items. IsMask is cleared on
		/// the source shape first; otherwise, converting the shape again would lead straight back
		/// to ConvertMask. addToDiagram is false because the shape Add that led here adds the
		/// returned layer to the diagram.
		/// </summary>
		private DiagramObject? ConvertToMaskLayer(Graphics.Shape shape, pJE.tJh diagram)
		{
			if (shape.MaskedScene == null)
				return null;

			var items = shape.MaskedScene.Items.ToList();
			shape.IsMask = false;
			items.Insert(0, shape);
			var layer = new Graphics.Layer
			{
				Name = shape.Name,
				Rect = shape.Rect,
				ItemType = Graphics.SceneItemType.Layer,
				Scene = new Graphics.Scene
				{
					Items = items.ToArray(),
				},
				Visible = true
			};
			return Add(layer, diagram, false);
		}

		/// <summary>
		/// A layer flipped on exactly one axis turns the other way, so its rotation is negated, and
		/// layer.Rotation is changed in place. Example: a 30° layer flipped only horizontally gives
		/// -30°.
		/// </summary>
		private void ApplyLayerTransform(DiagramObject diagramObject, Graphics.Layer layer)
		{
			if (layer.FlippedHorizontal != layer.FlippedVertical)
			{
				layer.Rotation = -layer.Rotation;
			}

			diagramObject.SetRotation(layer.Rotation, layer.Rotation);

			ApplyLayerStyle(diagramObject, layer);
		}

		private void ApplyLayerStyle(DiagramObject diagramObject, Graphics.Layer layer)
		{
			diagramObject.Name = layer.Name;

			TrySet(() => layer.Visible, visible => diagramObject.Visible = visible);

			ApplyEffects(diagramObject, layer.Effects);
		}

		/// <summary>
		/// Places the object at the context-adjusted rect, sets both shape and text rotation to the
		/// shape's rotation, applies its style, and returns the rect it used.
		/// </summary>
		private Rect ApplyTransformations(DiagramObject diagramObject, Graphics.Shape shape, pJE.tJh diagram)
		{
			var rect = GetRect(shape);
			diagramObject.j0hZ(rect, true);

			diagramObject.SetRotation(shape.Rotation, shape.Rotation);

			ApplyStyle(diagramObject, shape, rect, diagram);

			return rect;
		}

		private Rect GetRect(Graphics.Shape shape)
		{
			return GetRect(shape.Rect);
		}

		private Rect GetRect(Graphics.Layer layer)
		{
			return GetRect(layer.Rect);
		}

		/// <summary>
		/// Maps a source rect into diagram coordinates for the current context. Inside a symbol it
		/// is scaled by the instance-to-master ratio and offset by the instance's location.
		/// Otherwise, inside a dynamic panel it is made relative to the panel, and elsewhere it is
		/// converted unchanged. The symbol branch wins when both apply, and with artboards as
		/// layers the innermost artboard's location is then added.
		/// </summary>
		private Rect GetRect(Graphics.Rect shapeRect)
		{
			Rect rect;

			if (IsInsideMaster)
			{
				var (master, symbolLayerRect) = masters.Peek();
				rect = GetSymbolRect(shapeRect, symbolLayerRect, master);
				rect = rect + IntermediateFormatExtensions.ToPlatformPoint(symbolLayerRect.Location);
			}
			else if (IsInsideDynamicPanel)
			{
				var dynamicPanel = dynamicPanels.Peek();
				rect = IntermediateFormatExtensions.ToPlatformRect(shapeRect);
				rect = rect - dynamicPanel.Rect.Location;
			}
			else
			{
				rect = IntermediateFormatExtensions.ToPlatformRect(shapeRect);
			}

			if (IsInsideArtboard && options.ImportArtboardsAsLayers)
			{
				var artboard = artboards.Peek();
				rect = rect + IntermediateFormatExtensions.ToPlatformRect(artboard.Rect).Location;
			}

			return rect;
		}

		/// <summary>
		/// Copies text, border, opacity, visibility, lock, resizing, fill, dash pattern, padding
		/// and shadows. Each TrySet step stands alone, so a value that is missing or throws leaves
		/// only that property at its default.
		/// </summary>
		private void ApplyStyle(DiagramObject diagramObject, Graphics.Shape shape, Rect rect, pJE.tJh diagram)
		{
			diagramObject.Name = shape.Name;

			TrySet(() => IntermediateFormatExtensions.ToPlatformString(shape.Text, 72d), attributedString => diagramObject.AttributedString = attributedString);
			TrySet(() => IntermediateFormatExtensions.ToPlatformCasing(shape.Text), letterCase => diagramObject.r00O().SetProp(PName.LETTER_CASE, letterCase));
			TrySet(() => IntermediateFormatExtensions.ToPlatformAlignment(shape.TextAlignment), verticalAlignment => diagramObject.r00O().SetProp(PName.VERTICAL_ALIGNMENT, verticalAlignment));
			TrySet(() => IntermediateFormatExtensions.ToPlatformShadow(shape.TextShadows), textShadow => diagramObject.r00O().SetProp(PName.TEXT_SHADOW, textShadow));
			TrySet(() => GetBorderFill(shape.Strokes, new SxqS.SxqM(rect, 0d)), borderFill => diagramObject.r00O().SetProp(PName.BORDER_FILL, borderFill));
			TrySet(() => shape.StrokeThickness, borderWidth => diagramObject.BorderWidth = borderWidth);
			TrySet(() => shape.Opacity, opacity => diagramObject.r00O().SetProp(PName.OPACITY, opacity));
			TrySet(() => shape.Visible, visible => diagramObject.Visible = visible);
			TrySet(() => shape.IsLocked, isLocked => diagramObject.IsLocked = isLocked);

			ApplyResizingConstraints(diagramObject, shape);
			ApplyFill(diagramObject, shape, rect, diagram);

			TrySet(() => GetLineStyle(shape), lineStyle => diagramObject.LinePattern = lineStyle);

			SetTextPadding(diagramObject, shape.TextPadding);
			ApplyEffects(diagramObject, shape.Effects);
		}

		/// <summary>
		/// Lengths are divided by stroke thickness, so the style follows the dash shape rather than
		/// its size: [6, 3] at thickness 3 becomes [2, 1]. A single value means an equal dash and
		/// gap, so [d] becomes [d, d]. An exact match with a known pattern wins. Otherwise the
		/// first dash is compared with the first dash of Dot, ShortDash and MediumDash in turn, and
		/// anything longer is LongDash.
		/// </summary>
		private LineStyle GetLineStyle(Graphics.Shape shape)
		{
			if (shape.StrokePattern.Length < 1)
				return LineStyle.Solid;

			var pattern = shape.StrokePattern.Select(val => val / shape.StrokeThickness).ToArray();

			if (pattern.Length == 1)
			{
				var dash = pattern[0];
				pattern = new[] { dash, dash };
			}

			var matchedStyle = MatchLineStyle(pattern);
			// A match on Solid is treated as no match, because Solid is also MatchLineStyle's miss
			// value.
			if (matchedStyle != LineStyle.Solid)
				return matchedStyle;

			var firstDash = pattern[0];
			if (firstDash <= GetDashPattern(LineStyle.Dot)[0])
				return LineStyle.Dot;
			if (firstDash <= GetDashPattern(LineStyle.ShortDash)[0])
				return LineStyle.ShortDash;
			if (firstDash <= GetDashPattern(LineStyle.MediumDash)[0])
				return LineStyle.MediumDash;

			return LineStyle.LongDash;
		}

		/// <summary>
		/// Scans every known style for a pattern equal to the given one and returns Solid when none
		/// matches.
		/// </summary>
		private LineStyle MatchLineStyle(double[] pattern)
		{
			foreach (var key in EnumMethods.LineStylePatterns.Keys)
			{
				var val = GetDashPattern(key);
				if (IsMatch(pattern, val))
					return key;
			}

			return LineStyle.Solid;
		}

		/// <summary>
		/// Returns a style's dash array, either stored directly as doubles or taken from
		/// AxDashStyle's Dash and Dot values as [3, 1] and [1, 1]. Unknown styles give [-1], which
		/// cannot equal the arrays of two or more items that GetLineStyle passes in.
		/// </summary>
		private double[] GetDashPattern(LineStyle style)
		{
			if (!EnumMethods.LineStylePatterns.ContainsKey(style))
				return new[] { -1d };

			var foundPattern = EnumMethods.LineStylePatterns[style];

			if (foundPattern is double[] dashArray)
				return dashArray;

			if (foundPattern is AxDashStyle dashStyle)
			{
				switch (dashStyle)
				{
					case AxDashStyle.Dash:
						return new[] { 3d, 1d };
					case AxDashStyle.Dot:
						return new[] { 1d, 1d };
				}
			}

			return new[] { -1d };
		}

		/// <summary>
		/// Doubles are compared exactly, so [2.0000001, 1] does not match [2, 1] and falls through
		/// to the first-dash thresholds.
		/// </summary>
		private bool IsMatch(double[] pattern1, double[] pattern2)
		{
			if (pattern1.Length != pattern2.Length) return false;

			for (var i = 0; i < pattern1.Length; i++)
			{
				if (pattern1[i] != pattern2[i]) return false;
			}

			return true;
		}

		/// <summary>
		/// Each of the four settings is attempted on its own, so a null ResizingConstraints makes
		/// all four throw and be skipped.
		/// </summary>
		private void ApplyResizingConstraints(DiagramObject diagramObject, Graphics.SceneItem item)
		{
			TrySet(() => IntermediateFormatExtensions.ToHorizontalPosition(item.ResizingConstraints), pinHorizontal => diagramObject.r00O().Ami3(pinHorizontal));
			TrySet(() => IntermediateFormatExtensions.ToVerticalPosition(item.ResizingConstraints), pinVertical => diagramObject.r00O().VmiQ(pinVertical));
			TrySet(() => item.ResizingConstraints.HasFixedWidth, fixedWidth => diagramObject.r00O().umiI(fixedWidth));
			TrySet(() => item.ResizingConstraints.HasFixedHeight, fixedHeight => diagramObject.r00O().FmiC(fixedHeight));
		}

		private void ApplyFill(DiagramObject diagramObject, Graphics.Shape shape, Rect rect, pJE.tJh diagram)
		{
			var hasBackgroundImageFill = false;

			TrySet(() => GetImageFill(shape.BackgroundFills), imageFill =>
			{
				var (image, alignment, repeat) = imageFill;
				diagramObject.r00O().SetProp(PName.BACK_IMAGE, image);
				diagramObject.r00O().SetProp(PName.IMAGE_ALIGNMENT, alignment);
				diagramObject.r00O().SetProp(PName.IMAGE_REPEAT, repeat);
				hasBackgroundImageFill = image != ImageFill.Empty;
			});

			if (hasBackgroundImageFill)
			{
				diagramObject.Fill = new AppColor(RgbaColor.Lmoe());
				return;
			}

			TrySet(() => GetFill(shape.BackgroundFills, shape, new SxqS.SxqM(rect, 0d), diagram), fill => diagramObject.Fill = fill);
		}

		private Rect GetSymbolRect(Graphics.Rect rect, Graphics.Rect symbolLayerRect, Graphics.SymbolMaster master)
		{
			return ScaleToSymbol(rect, symbolLayerRect, master);
		}

		private Rect ScaleToSymbol(Graphics.Rect rect, Graphics.Rect symbolLayerRect, Graphics.SymbolMaster master)
		{
			var masterSize = IntermediateFormatExtensions.ToPlatformSize(master.Size);
			var result = IntermediateFormatExtensions.ToPlatformRect(rect);
			var sizeDelta = GetSizeDelta(rect, symbolLayerRect, masterSize);
			return result.tWM5(sizeDelta, Position.TopLeft);
		}

		private Size GetSizeDelta(Graphics.Rect rect, Graphics.Rect symbolLayerRect, Size masterSize)
		{
			var converted = IntermediateFormatExtensions.ToPlatformRect(rect);
			var symbolRect = IntermediateFormatExtensions.ToPlatformRect(symbolLayerRect);
			return GetSizeDelta(converted.Size, symbolRect.Size, masterSize);
		}

		private Size GetSizeDelta(Size size, Size symbolSize, Size masterSize)
		{
			var scale = symbolSize / masterSize;
			return -(size - size * scale);
		}

		/// <summary>
		/// Expands padding like a shorthand of one to four values: one value for all sides; two as
		/// top/bottom then right/left; three as top, right/left, bottom; four or more as top,
		/// right, bottom, left, with extra values ignored. Null or empty sets every side to zero.
		/// Example: [4, 8] gives top and bottom 4 and left and right 8.
		/// </summary>
		private void SetTextPadding(DiagramObject diagramObject, double[] padding)
		{
			var style = diagramObject.r00O();

			if (padding == null || padding.Length == 0)
			{
				style.SetProp(PName.PADDING_TOP, 0d);
				style.SetProp(PName.PADDING_RIGHT, 0d);
				style.SetProp(PName.PADDING_BOTTOM, 0d);
				style.SetProp(PName.PADDING_LEFT, 0d);
				return;
			}

			switch (padding.Length)
			{
				case 1:
					style.SetProp(PName.PADDING_TOP, padding[0]);
					style.SetProp(PName.PADDING_RIGHT, padding[0]);
					style.SetProp(PName.PADDING_BOTTOM, padding[0]);
					style.SetProp(PName.PADDING_LEFT, padding[0]);
					break;
				case 2:
					style.SetProp(PName.PADDING_TOP, padding[0]);
					style.SetProp(PName.PADDING_BOTTOM, padding[0]);
					style.SetProp(PName.PADDING_RIGHT, padding[1]);
					style.SetProp(PName.PADDING_LEFT, padding[1]);
					break;
				case 3:
					style.SetProp(PName.PADDING_TOP, padding[0]);
					style.SetProp(PName.PADDING_RIGHT, padding[1]);
					style.SetProp(PName.PADDING_LEFT, padding[1]);
					style.SetProp(PName.PADDING_BOTTOM, padding[2]);
					break;
				default:
					style.SetProp(PName.PADDING_TOP, padding[0]);
					style.SetProp(PName.PADDING_RIGHT, padding[1]);
					style.SetProp(PName.PADDING_BOTTOM, padding[2]);
					style.SetProp(PName.PADDING_LEFT, padding[3]);
					break;
			}
		}

		/// <summary>
		/// Blurs are skipped and only shadows are applied; a later shadow of the same type replaces
		/// an earlier one because both set the same property.
		/// </summary>
		private void ApplyEffects(DiagramObject diagramObject, Graphics.Effect[] effects)
		{
			if (effects == null || effects.Length == 0)
				return;

			foreach (var effect in effects)
			{
				if (effect is Graphics.Blur)
					continue;

				if (effect is Graphics.Shadow shadow)
					ApplyShadow(diagramObject, shadow);
			}
		}

		private void ApplyShadow(DiagramObject diagramObject, Graphics.Shadow effect)
		{
			switch (effect.ShadowType)
			{
				case Graphics.ShadowType.Outer:
					diagramObject.r00O().SetProp(PName.OUTER_SHADOW, IntermediateFormatExtensions.ToPlatformEffect(effect));
					break;
				case Graphics.ShadowType.Inner:
					diagramObject.r00O().SetProp(PName.INNER_SHADOW, IntermediateFormatExtensions.ToPlatformEffect(effect));
					break;
			}
		}

		/// <summary>
		/// Sets one corner radius plus the corners that show it. All zero within 1e-05, null or
		/// empty gives radius 0 with every corner visible. Otherwise the radius is the first
		/// positive entry, visibility starts at None, and positive entries turn on sides by array
		/// length; more than four entries leave it at None. Example: [0, 8, 0, 8] gives radius 8 on
		/// Top and Bottom.
		/// </summary>
		private void SetCornerRadius(DiagramObject diagramObject, double[] corners)
		{
			if (corners == null || corners.Length == 0 || corners.All(corner => MathUtil.IsZero(corner, 1e-05)))
			{
				diagramObject.CornerRadius = 0d;
				diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, Position.All);
				return;
			}

			diagramObject.CornerRadius = System.Array.Find(corners, corner => corner > 0d);
			diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, Position.None);

			switch (corners.Length)
			{
				case 1:
					diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, Position.All);
					break;
				case 2:
					if (corners[0] > 0d)
					{
						// Each set ORs one more flag into the current CornerVisibility, so flags
						// build up across the calls.
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Left);
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Right);
					}

					if (corners[1] > 0d)
					{
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Top);
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Bottom);
					}
					break;
				case 3:
					if (corners[0] > 0d)
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Left);

					if (corners[1] > 0d)
					{
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Top);
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Bottom);
					}

					if (corners[2] > 0d)
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Right);
					break;
				case 4:
					if (corners[0] > 0d)
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Left);
					if (corners[1] > 0d)
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Top);
					if (corners[2] > 0d)
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Right);
					if (corners[3] > 0d)
						diagramObject.r00O().SetProp(PName.CORNER_VISIBILITY, diagramObject.CornerVisibility | Position.Bottom);
					break;
			}
		}

		/// <summary>
		/// Only the first enabled stroke is used; no strokes, or none enabled, gives null, which
		/// TrySet skips.
		/// </summary>
		private AppFill? GetBorderFill(Graphics.Stroke[] strokes, SxqS.SxqM rect)
		{
			if (strokes == null || strokes.Length == 0)
				return null;

			var stroke = System.Array.Find(strokes, s => s.Fill.Enabled);
			if (stroke == null)
				return null;

			return GetFill(stroke.Fill, null, rect, null);
		}

		/// <summary>
		/// No fills, or none enabled, gives the RgbaColor.Lmoe colour; otherwise the first enabled
		/// fill is converted.
		/// </summary>
		private AppFill? GetFill(Graphics.Fill[] fills, Graphics.Shape? shape, SxqS.SxqM rect, pJE.tJh? diagram)
		{
			if (fills == null || fills.Length == 0 || fills.All(d => !d.Enabled))
				return new AppColor(RgbaColor.Lmoe());

			var fill = fills.First(d => d.Enabled);
			return GetFill(fill, shape, rect, diagram);
		}

		/// <summary>
		/// Returns the image, alignment and repeat mode of the first enabled pattern fill. With no
		/// fills the default tuple is returned. With fills but no enabled pattern fill, First
		/// throws and the TrySet in ApplyFill catches it, so no image property is set.
		/// </summary>
		private (ImageFill, ImageAlignment, ImageRepeat) GetImageFill(Graphics.Fill[] fills)
		{
			var result = (ImageFill.Empty, ImageAlignment.Default, ImageRepeat.None);

			if (fills == null || fills.Length == 0)
				return result;

			if (fills.First(d => d.Enabled && d.Type == Graphics.FillType.Pattern) is not Graphics.PatternFill patternFill)
				return result;

			return (GetImageFill(patternFill), IntermediateFormatExtensions.ToPlatformAlignment(patternFill.Alignment), IntermediateFormatExtensions.ToPlatformRepetitionFromPatternFillType(patternFill.PatternFillType));
		}

		/// <summary>
		/// Gradients are mapped within the given rect and solid fills convert directly; other fill
		/// types give null, which leaves the target unset.
		/// </summary>
		private AppFill? GetFill(Graphics.Fill fill, Graphics.Shape? shape, SxqS.SxqM rect, pJE.tJh? diagram)
		{
			if (fill is Graphics.GradientFill gradientFill)
				return IntermediateFormatExtensions.ToPlatformFill(gradientFill, rect);

			if (fill is Graphics.SolidFill solidFill)
				return IntermediateFormatExtensions.ToPlatformFill(solidFill);

			return null;
		}

		/// <summary>
		/// Only the first byte is examined; null or empty data, or a first byte not listed, gives
		/// no match.
		/// </summary>
		private static string GetMimeType(byte[] data)
		{
			if (TryGetMimeType(data, out var mimeType))
				return mimeType!;

			return "";
		}

		private static bool TryGetMimeType(byte[] data, out string? mimeType)
		{
			mimeType = null;

			if (data == null || data.Length == 0)
				return false;

			switch (data[0])
			{
				case 137:
					mimeType = "";
					return true;
				case 255:
					mimeType = "";
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Runs get then set, and returns false when the value is null or either delegate throws.
		/// Exceptions are swallowed, so a failure leaves the target as it was and conversion goes
		/// on.
		/// </summary>
		private static bool TrySet<T>(Func<T> get, Action<T> set)
		{
			try
			{
				var value = get();
				if (value == null)
					return false;

				set(value);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Rotates every non-layer descendant about one shared origin, recursing through child
		/// layers.
		/// </summary>
		private void Rotate(Layer layer, Vector rotationOrigin, double angle)
		{
			foreach (var diagramObject in layer.DiagramObjects)
			{
				if (diagramObject is Layer childLayer)
				{
					Rotate(childLayer, rotationOrigin, angle);
				}
				else
				{
					Rotate((object)diagramObject, rotationOrigin, angle);
				}
			}
		}

		/// <summary>
		/// Moves the item by however far CmrH moves its centre about the origin. The angle is added
		/// to both shape and text rotation, rounded to whole degrees with midpoints away from zero,
		/// then normalized. Example: 10.5 plus 0 rounds to 11.
		/// </summary>
		private static void Rotate(object diagramObject, Vector rotationOrigin, double angle)
		{
			var item = (DiagramObject)diagramObject;
			var rect = item.Rect;
			var center = rect.Center;
			var location = item.Location + (exQj.dxQC.CmrH(center, rotationOrigin, angle) - center);
			var rotation = MathUtil.NormalizeAngle(MathUtil.Round(item.Rotation + angle, 0, MidpointRounding.AwayFromZero));
			var textRotation = MathUtil.NormalizeAngle(MathUtil.Round(item.TextRotation + angle, 0, MidpointRounding.AwayFromZero));

			item.SetRotation(rotation, textRotation);
			item.q0h3(location, false, true);
		}

		/// <summary>
		/// Only vector shapes are mirrored; layers and panels pass the flip on to their children,
		/// and other objects are left unchanged.
		/// </summary>
		private void ApplyLayerFlip(DiagramObject diagramObject, Graphics.Layer layer)
		{
			if (diagramObject is Layer axLayer)
				ApplyLayerFlipToChildren(axLayer, layer);
			else if (diagramObject is DynamicPanel dynamicPanel)
				ApplyLayerFlipToPanel(dynamicPanel, layer);
			else if (diagramObject is VectorShape vectorShape)
				ApplyLayerFlipToVector(vectorShape, layer);
		}

		private void ApplyLayerFlipToChildren(Layer axLayer, Graphics.Layer layer)
		{
			foreach (var diagramObject in axLayer.DiagramObjects)
			{
				ApplyLayerFlip(diagramObject, layer);
			}
		}

		private void ApplyLayerFlipToPanel(DynamicPanel dynamicPanel, Graphics.Layer layer)
		{
			foreach (var diagramObject in dynamicPanel.DiagramObjects)
			{
				ApplyLayerFlip(diagramObject, layer);
			}
		}

		/// <summary>
		/// Mirrors about the layer's centre rather than the shape's own, so shapes in a flipped
		/// group swap sides within it.
		/// </summary>
		private void ApplyLayerFlipToVector(VectorShape vectorShape, Graphics.Layer layer)
		{
			if (layer.FlippedHorizontal)
				Flip(vectorShape, GetRect(layer), true);

			if (layer.FlippedVertical)
				Flip(vectorShape, GetRect(layer), false);
		}

		/// <summary>
		/// A shape flipped on both axes is mirrored twice, first horizontally and then vertically.
		/// </summary>
		private void ApplyFlip(VectorShape vectorShape, Graphics.Shape shape)
		{
			if (shape.FlippedHorizontal)
				Flip(vectorShape, GetRect(shape), true);

			if (shape.FlippedVertical)
				Flip(vectorShape, GetRect(shape), false);
		}

		/// <summary>
		/// Each control point is mapped through the sizing-rect matrix and mirrored across the
		/// rect's centre, then the shape is rebuilt from the new loops. When the matrix entries sum
		/// to 2 or less, the matrix is replaced by a scale to the rect's width and height. Example:
		/// a horizontal flip about centre x 50 moves x 80 to 20.
		/// </summary>
		private static void Flip(VectorShape vectorShape, Rect rect, bool horizontal)
		{
			var origin = rect.Center;
			var sizingRectMatrix = vectorShape.SizingRect.RChr();

			if (sizingRectMatrix.M11() + sizingRectMatrix.M12() + sizingRectMatrix.M21() + sizingRectMatrix.M22() + sizingRectMatrix.OffsetX() + sizingRectMatrix.OffsetY() <= 2d)
			{
				sizingRectMatrix = new Matrix(rect.Size.Width, 0d, 0d, rect.Size.Height, 0d, 0d);
			}

			Func<Vector, Vector> flip = horizontal
				? point => FlipHorizontal(origin, sizingRectMatrix * point)
				: point => FlipVertical(origin, sizingRectMatrix * point);

			var loops = vectorShape.MultipleControlPoints(0d)
				.Select(loop => loop.Select(point => point.PmDp(p => flip(p))).ToList())
				.ToList();

			vectorShape.SetLocSizeAndControlPoints(loops, false);
		}

		private static Vector FlipHorizontal(Vector origin, Vector point)
		{
			Vector vector = point - origin;
			return (new Vector(-vector.X, vector.Y)) + origin;
		}

		private static Vector FlipVertical(Vector origin, Vector point)
		{
			Vector v = point - origin;
			return (new Vector(v.X, -v.Y)) + origin;
		}
	}
}
