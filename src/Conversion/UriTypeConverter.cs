/*
 * Converts values among MX5, string and InstanceDescriptor for the System.ComponentModel
 * type-converter model. CanConvertFrom and CanConvertTo both defer to CanConvert, which matches
 * exactly three types, and ConvertFrom and ConvertTo run those checks first, throwing
 * NotSupportedException for anything else. A string becomes an MX5 built with
 * UriKind.RelativeOrAbsolute, and a descriptor is turned back into an object by invoking it.
 * Converting an MX5 to InstanceDescriptor records its (string, UriKind) constructor and arguments
 * so the value can be rebuilt later.
 */
namespace Conversion
{
	public class UriTypeConverter : System.ComponentModel.TypeConverter
	{
		public UriTypeConverter()
		{
			Lraj.eraw.uYtZJ6();
		}

		/// <summary>
		/// Uses exact type equality, so a type derived from MX5 or InstanceDescriptor is not
		/// accepted.
		/// </summary>
		private bool CanConvert(System.Type type)
		{
			return type == typeof(string)
				|| type == typeof(UX7.MX5)
				|| type == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor);
		}

		public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Type sourceType)
		{
			// A null source type throws here, while CanConvertTo returns false for a null
			// destination.
			if (sourceType == null)
			{
				throw new System.ArgumentNullException(fraD.xraI.qESJ(256302));
			}
			return CanConvert(sourceType);
		}

		public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Type destinationType)
		{
			if (destinationType == null)
			{
				return false;
			}
			return CanConvert(destinationType);
		}

		public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
		{
			if (value == null)
			{
				throw new System.ArgumentNullException(fraD.xraI.qESJ(89364));
			}
			if (!CanConvertFrom(context, value.GetType()))
			{
				throw new System.NotSupportedException(DfF.nf1.i2JE(fraD.xraI.qESJ(256326)));
			}
			if (value is UX7.MX5)
			{
				return value;
			}
			string text = value as string;
			if (text != null)
			{
				// RelativeOrAbsolute lets the text be given in either form.
				return new UX7.MX5(text, Quaratia.Core.UriKind.RelativeOrAbsolute);
			}
			System.ComponentModel.Design.Serialization.InstanceDescriptor descriptor = value as System.ComponentModel.Design.Serialization.InstanceDescriptor;
			if (descriptor != null)
			{
				// Returns whatever the described member produces; its type is not checked here.
				return descriptor.Invoke();
			}
			return base.ConvertFrom(context, culture, value);
		}

		public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, System.Type destinationType)
		{
			// A null destinationType makes CanConvertTo return false, so it ends in
			// NotSupportedException rather than ArgumentNullException.
			if (!CanConvertTo(context, destinationType))
			{
				throw new System.NotSupportedException(DfF.nf1.i2JE(fraD.xraI.qESJ(256382)));
			}
			UX7.MX5 uri = value as UX7.MX5;
			if (uri != null)
			{
				if (destinationType == typeof(string))
				{
					return uri.ToString();
				}
				if (destinationType == typeof(UX7.MX5))
				{
					return uri;
				}
				if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor))
				{
					System.Reflection.ConstructorInfo constructor = typeof(UX7.MX5).GetConstructor(new System.Type[]
					{
						typeof(string),
						typeof(Quaratia.Core.UriKind)
					});
					// The kind is fixed from c2xG(): true gives Absolute and false gives Relative,
					// never the RelativeOrAbsolute used when converting from a string.
					object[] arguments = new object[]
					{
						uri.ToString(),
						uri.c2xG() ? Quaratia.Core.UriKind.Absolute : Quaratia.Core.UriKind.Relative
					};
					return new System.ComponentModel.Design.Serialization.InstanceDescriptor(constructor, arguments);
				}
			}
			return base.ConvertTo(context, culture, value, destinationType);
		}

		public override bool IsValid(System.ComponentModel.ITypeDescriptorContext context, object value)
		{
			if (value == null)
			{
				return false;
			}
			// Any string counts as valid without being parsed, and InstanceDescriptor values
			// return false here even though ConvertFrom accepts them.
			if (value is string)
			{
				return true;
			}
			return value is UX7.MX5;
		}
	}
}
