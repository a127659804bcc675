using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;
using Quaratia.Core;

namespace QNH
{
    public class vNd : TypeConverter
    {

        private static vNd instance;

        /// <summary>
        /// Constructs a new instance.
        /// </summary>
        public vNd()
        {
            VxDz.txDm.oWct5B();
        }

        /// <summary>
        /// Checks to see if a given type is supported.
        /// </summary>
        /// <param name="sourceType">Type to check.</param>
        /// <returns>True or false.</returns>
        private bool IsSupportedType(Type sourceType)
        {
            return sourceType == typeof(string)
                || sourceType == typeof(C30.I3t)
                || sourceType == typeof(InstanceDescriptor);
        }

        /// <summary>
        /// Checks to see if a given type is supported as a source.
        /// </summary>
        /// <param name="context">Context to use.</param>
        /// <param name="sourceType">Type to check.</param>
        /// <returns>True or false.</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // A null source type throws here, while a null destination type in the check below
            // just returns false.
            if (sourceType == null)
                throw new ArgumentNullException(wxDc.FxDB.bJku(256672));

            return IsSupportedType(sourceType);
        }

        /// <summary>
        /// Checks to see if a given type is supported as a destination.
        /// </summary>
        /// <param name="context">Context to use.</param>
        /// <param name="destinationType">Type to check.</param>
        /// <returns>True or false.</returns>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == null)
                return false;

            return IsSupportedType(destinationType);
        }

        /// <summary>
        /// Converts a value to a C30.I3t.
        /// </summary>
        /// <param name="context">Context of the converter.</param>
        /// <param name="culture">Culture model.</param>
        /// <param name="value">Value to convert from.</param>
        /// <returns>A C30.I3t instance.</returns>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
                throw new ArgumentNullException(wxDc.FxDB.bJku(89752));

            // Anything other than text, an I3t or an InstanceDescriptor is rejected here, so the
            // fallback call at the end is reached only if a new branch is left out below.
            if (!CanConvertFrom(context, value.GetType()))
                throw new NotSupportedException(hVv.VV2.DT1g(wxDc.FxDB.bJku(256696)));

            // An I3t is returned as the same object, not a copy.
            if (value is C30.I3t)
                return value;

            string text = value as string;
            // Text is accepted as either relative or absolute, so a bare path and a full address
            // both convert.
            if (text != null)
                return new C30.I3t(text, Quaratia.Core.UriKind.RelativeOrAbsolute);

            InstanceDescriptor instanceDescriptor = value as InstanceDescriptor;
            // The descriptor's constructor call is run as stored, so the result is whatever that
            // member returns.
            if (instanceDescriptor != null)
                return instanceDescriptor.Invoke();

            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Converts a value to another type.
        /// </summary>
        /// <param name="context">Context to use.</param>
        /// <param name="culture">Culture model.</param>
        /// <param name="value">Value to convert.</param>
        /// <param name="destinationType">Type to convert to.</param>
        /// <returns>Converted instance.</returns>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (!CanConvertTo(context, destinationType))
                throw new NotSupportedException(hVv.VV2.DT1g(wxDc.FxDB.bJku(256752)));

            C30.I3t uri = value as C30.I3t;

            // Values that are not an I3t, including null, skip straight to the base conversion.
            if (uri != null)
            {
                if (destinationType == typeof(string))
                    return uri.ToString();

                if (destinationType == typeof(C30.I3t))
                    return uri;

                if (destinationType == typeof(InstanceDescriptor))
                {
                    // The descriptor names the constructor taking text and a kind, matching the
                    // one ConvertFrom uses for text.
                    ConstructorInfo constructor = typeof(C30.I3t).GetConstructor(new[]
                    {
                    typeof(string),
                    typeof(Quaratia.Core.UriKind)
                    });
                    // The kind passed to the constructor is fixed as Absolute or Relative from the
                    // value itself, never RelativeOrAbsolute, so a rebuilt value keeps its
                    // original kind.
                    object[] arguments = new object[]
                    {
                    uri.ToString(),
                    uri.zTZO() ? Quaratia.Core.UriKind.Absolute : Quaratia.Core.UriKind.Relative
                    };
                    return new InstanceDescriptor(constructor, arguments);
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Checks to see if a given value is valid.
        /// </summary>
        /// <param name="context">Context of the converter.</param>
        /// <param name="value">Value to check against.</param>
        /// <returns>True or false.</returns>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            if (value == null)
                return false;

            // Any text counts as valid, even an empty string, because no parse is tried here; an
            // InstanceDescriptor is not valid even though it can be converted from.
            if (value is string)
                return true;

            return value is C30.I3t;
        }

        internal static bool IsInstanceMissing()
        {
            return instance == null;
        }
        internal static vNd GetInstance()
        {
            return instance;
        }
    }
}
