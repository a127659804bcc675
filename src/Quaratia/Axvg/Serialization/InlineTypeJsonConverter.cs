/*
 * Reads polymorphic inline JSON. ReadJson loads the whole object and reads an integer
 * discriminator from the property named by _typeHint. It creates the matching Inline subclass and
 * lets the serializer fill it in. Writing is not handled.
 */
using Quaratia.Axvg.Extensions;
using Quaratia.Axvg.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;

namespace Quaratia.Axvg.Serialization
{
    public class InlineTypeJsonConverter : JsonConverter
    {
        /// <summary>
        /// Set once by the constructor from the name of Inline.Type through LowercaseFirst, so the
        /// expected key follows that property's name.
        /// </summary>
        private readonly string _typeHint;

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotSupportedException();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var jObject = JObject.Load(reader);
            var inlineType = (InlineType)(int)jObject[_typeHint];

            object value = null;
            switch (inlineType)
            {
                case InlineType.Run:
                    value = new Run();
                    break;
                case InlineType.Span:
                    value = new Span();
                    break;
            }

            if (value != null)
            {
                // JObject.Load has already consumed the original reader, so Populate reads from a
                // new reader over the buffered object. Any type other than Run or Span skips this
                // step and null is returned.
                serializer.Populate(jObject.CreateReader(), value);
            }

            return value;
        }

        public override bool CanConvert(Type objectType)
        {
            return typeof(Inline).IsAssignableFrom(objectType);
        }

        public InlineTypeJsonConverter()
        {
            _typeHint = nameof(Inline.Type).LowercaseFirst();
        }
    }
}
