/*
 * Converts between ImageSource and three supported types: string, ImageSource and
 * InstanceDescriptor. CanConvertFrom and CanConvertTo both rely on one exact-type test.
 * ConvertFrom checks the value's runtime type with that test first, then handles each type in
 * turn. ConvertTo builds a string, returns the same instance, or builds a constructor descriptor
 * that recreates the image source. Input it cannot handle is passed to the base TypeConverter.
 */
using Quaratia.Localization;
using Quaratia.Media;
using Quaratia.Resources;
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Globalization;
using System.Reflection;

namespace Quaratia.Converters
{
    public class ImageSourceConverter : TypeConverter
    {
        /// <summary>
        /// Types must match exactly, so a subclass of ImageSource or InstanceDescriptor is not
        /// supported in either direction.
        /// </summary>
        private bool IsSupportedType(Type type)
        {
            if (type == typeof(string))
            {
                return true;
            }
            if (type == typeof(ImageSource))
            {
                return true;
            }
            return type == typeof(InstanceDescriptor);
        }

        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // A null source type throws, while CanConvertTo returns false for a null destination,
            // so the two directions treat null differently.
            if (sourceType == null)
            {
                throw new ArgumentNullException(EncodedStrings.Get(263132));
            }
            return this.IsSupportedType(sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == null)
            {
                return false;
            }
            return this.IsSupportedType(destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value == null)
            {
                throw new ArgumentNullException(EncodedStrings.Get(88836));
            }
            // The check uses value.GetType(), so only values whose exact runtime type is one of
            // the three supported types get past this point.
            if (!this.CanConvertFrom(context, value.GetType()))
            {
                throw new NotSupportedException(Localizer.Translate(EncodedStrings.Get(263156)));
            }
            if (value is ImageSource)
            {
                return value;
            }
            string text = value as string;
            if (text != null)
            {
                // Strings are not parsed here; RelativeOrAbsolute leaves ImageSource to decide
                // whether the text is an absolute or relative reference.
                return new ImageSource(text, Quaratia.Core.UriKind.RelativeOrAbsolute);
            }
            InstanceDescriptor descriptor = value as InstanceDescriptor;
            if (descriptor != null)
            {
                // Invoke runs whatever member the descriptor names, and its result is returned
                // without checking that it is an ImageSource.
                return descriptor.Invoke();
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Only the destination type is checked here; the value is tested below.
            if (!this.CanConvertTo(context, destinationType))
            {
                throw new NotSupportedException(Localizer.Translate(EncodedStrings.Get(263212)));
            }
            // Values that are not an ImageSource, including null, skip these branches and go to
            // base.ConvertTo.
            ImageSource imageSource = value as ImageSource;
            if (imageSource != null)
            {
                if (destinationType == typeof(string))
                {
                    return imageSource.ToString();
                }
                if (destinationType == typeof(ImageSource))
                {
                    return imageSource;
                }
                if (destinationType == typeof(InstanceDescriptor))
                {
                    // The descriptor names the (string, UriKind) constructor, so invoking it
                    // rebuilds an equal source. The kind is fixed to Absolute or Relative from
                    // IsAbsolute, not RelativeOrAbsolute. For example, an absolute source gives
                    // the arguments (text, Absolute).
                    ConstructorInfo constructor = typeof(ImageSource).GetConstructor(new Type[]
                    {
                        typeof(string),
                        typeof(Quaratia.Core.UriKind)
                    });
                    object[] array = new object[]
                    {
                        imageSource.ToString(),
                        imageSource.IsAbsolute() ? Quaratia.Core.UriKind.Absolute : Quaratia.Core.UriKind.Relative
                    };
                    return new InstanceDescriptor(constructor, array);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            // IsValid accepts any string without parsing it. It rejects InstanceDescriptor even
            // though ConvertFrom accepts one, and it rejects null.
            if (value == null)
            {
                return false;
            }
            if (value is string)
            {
                return true;
            }
            return value is ImageSource;
        }
    }
}
