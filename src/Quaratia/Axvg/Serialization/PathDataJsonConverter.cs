/*
 * Reads path segment JSON into the PathData subclass chosen by an integer discriminator. The
 * object is loaded whole, the discriminator selects LineData, ArcData or BezierData, and the
 * serializer populates that new instance. Writing is not supported.
 */
using Quaratia.Axvg.Extensions;
using Quaratia.Axvg.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Quaratia.Axvg.Serialization
{
    public class PathDataJsonConverter : JsonConverter
    {
        private readonly string _typeHint;

        /// <summary>
        /// CanWrite is not overridden, so serializing any PathData through this converter throws
        /// this exception.
        /// </summary>
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);
            var inlineType = (PathDataType)(int)jObject[_typeHint];

            object value = null;
            // Any value other than Line, Arc or Bezier leaves value null. ReadJson then returns
            // null for the segment and does not read its other fields.
            switch (inlineType)
            {
                case PathDataType.Line:
                    value = new LineData();
                    break;
                case PathDataType.Arc:
                    value = new ArcData();
                    break;
                case PathDataType.Bezier:
                    value = new BezierData();
                    break;
            }

            if (value != null)
            {
                serializer.Populate(jObject.CreateReader(), value);
            }

            return value;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(PathData).IsAssignableFrom(objectType);
        }

        public PathDataJsonConverter()
        {
            _typeHint = nameof(PathData.Type).LowercaseFirst();
        }
    }
}
