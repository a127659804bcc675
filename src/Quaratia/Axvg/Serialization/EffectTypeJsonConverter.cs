/*
 * Reads polymorphic effect JSON: the integer type field picks a concrete Effect subclass, which
 * the serializer then fills from the same JSON; CanConvert claims Effect and all its subtypes.
 */
using System;
using Quaratia.Axvg.Extensions;
using Quaratia.Axvg.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaratia.Axvg.Serialization
{
    public class EffectTypeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
        
        /// <summary>
        /// Key of the kind field: the Type property name passed through LowercaseFirst.
        /// </summary>
        private readonly string EF = nameof(Effect.Type).LowercaseFirst();
        
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var item = JObject.Load(reader);
            object effect = null;
            var type = (EffectType) (int)item[EF];
            switch (type)
            {
                case EffectType.Blur:
                    effect = new Blur();
                    break;
                case EffectType.Shadow:
                    effect = new Shadow();
                    break;
            }
            // Unmatched kinds leave effect null and return null; a fresh reader over the loaded
            // JObject is needed since the incoming one is consumed.
            if (effect != null)
            {
                serializer.Populate(item.CreateReader(), effect);
            }

            return effect;
        }


        public override bool CanConvert(Type objectType)
        {
            return typeof(Effect).IsAssignableFrom(objectType);
        }
    }
}
