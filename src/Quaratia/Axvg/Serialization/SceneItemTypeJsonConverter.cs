/*
 * Reads scene graph JSON in two steps. An item-type discriminator chooses between Layer, Artboard
 * and shapes, and for shapes a second shape-type discriminator chooses the concrete class. The
 * chosen empty instance is then populated from the buffered JSON object. Both discriminator keys
 * are fixed in the constructor from property names, and writing is not supported.
 */
using Quaratia.Axvg.Extensions;
using Quaratia.Axvg.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Quaratia.Axvg.Serialization
{
    public class SceneItemTypeJsonConverter : JsonConverter
    {
        private readonly string _typeHint;
        private readonly string _shapeTypeHint;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);
            var sceneItemType = (SceneItemType)(int)jObject[_typeHint];

            // The shape discriminator is read only when the item type is Shape, so layers and
            // artboards need no shape-type property. For example, an item typed Shape with shape
            // type Ellipse yields an EllipseShape.
            object ParseShape()
            {
                var shapeType = (ShapeType)(int)jObject[_shapeTypeHint];
                switch (shapeType)
                {
                    case ShapeType.Rect:
                        return new RectShape();
                    case ShapeType.Ellipse:
                        return new EllipseShape();
                    case ShapeType.Path:
                        return new PathShape();
                    case ShapeType.Line:
                        return new LineShape();
                    case ShapeType.Image:
                        return new ImageShape();
                    case ShapeType.Symbol:
                        return new SymbolShape();
                    default:
                        // Default to null in case a new shape type is available from a new schema and the previous converter was used.
                        return null;
                }
            }

            object value = null;
            switch (sceneItemType)
            {
                case SceneItemType.Layer:
                    value = new Layer();
                    break;
                case SceneItemType.Shape:
                    value = ParseShape();
                    break;
                case SceneItemType.Artboard:
                    value = new Artboard();
                    break;
            }

            if (value != null)
            {
                // Populate fills the instance that was already created, reading from a new reader
                // over the buffered object because JObject.Load consumed the original reader.
                serializer.Populate(jObject.CreateReader(), value);
            }

            return value;
        }

        public override bool CanConvert(Type objectType)
        {
            // This is an exact type match. A member declared as a concrete subclass such as Layer
            // or RectShape is not routed here.
            return objectType == typeof(SceneItem) || objectType == typeof(Shape);
        }

        public SceneItemTypeJsonConverter()
        {
            _typeHint = nameof(SceneItem.ItemType).LowercaseFirst();
            _shapeTypeHint = nameof(Shape.Type).LowercaseFirst();
        }
    }
}
