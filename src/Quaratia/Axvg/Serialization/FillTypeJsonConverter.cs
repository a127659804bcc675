/*
 * Reads polymorphic fill objects from JSON. ReadJson loads the whole object, picks a concrete fill
 * class from its numeric fill-kind field (and, for gradients, from a second gradient-kind field
 * through GetGradientFill), then has the serializer populate that new instance from the same JSON.
 */
using System;
using Quaratia.Axvg.Extensions;
using Quaratia.Axvg.Graphics;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Quaratia.Axvg.Serialization
{
    public class FillTypeJsonConverter : JsonConverter
    {
        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// JSON key whose integer value selects the fill class in ReadJson.
        /// </summary>
        private readonly string FT = nameof(Fill.Type).LowercaseFirst();
        /// <summary>
        /// This key is derived from GradientFill.GradientType (the gradient kind), not from
        /// Fill.Type, so it differs from the fill key.
        /// </summary>
        private readonly string GT = nameof(GradientFill.GradientType).LowercaseFirst();
        
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            var item = JObject.Load(reader);
            object fill = null;
            // A value matching no case leaves fill null, so ReadJson returns null.
            var type = (FillType) (int)item[FT];
            switch (type)
            {
                case FillType.Solid:
                    fill = new SolidFill();
                    break;
                case FillType.Gradient:
                    fill = GetGradientFill(item);
                    break;
                case FillType.Pattern:
                    fill = new PatternFill();
                    break;
            }
            if (fill != null)
            {
                // JObject.Load has already consumed the original reader, so a fresh reader over
                // the loaded object supplies the properties copied onto the chosen instance.
                serializer.Populate(item.CreateReader(), fill);
            }

            return fill;
        }

        private object GetGradientFill(JObject item)
        {
            // An unmatched gradient kind returns null, so ReadJson skips populating and returns
            // null.
            var gradientType = (GradientType) (int)item[GT];
            switch (gradientType)
            {
                case GradientType.Linear:
                    return new LinearGradientFill();
                case GradientType.Radial:
                    return new RadialGradientFill();
                case GradientType.Angular:
                    return new AngularGradientFill();
            }

            return null;
        }

        public override bool CanConvert(Type objectType)
        {
            // Fill and every type derived from it are accepted.
            return typeof(Fill).IsAssignableFrom(objectType);
        }
    }
}
