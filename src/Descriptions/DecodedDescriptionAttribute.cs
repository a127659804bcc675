/*
 * Description attribute whose text goes through StringDecoder.Decode the first time Description is
 * read. The result is stored back in DescriptionValue, so later reads return it directly.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using Components;
using Features;
using Attributes;
using StringSupport;

namespace Descriptions
{
    [AttributeUsage(AttributeTargets.All)]
    internal class DecodedDescriptionAttribute : System.ComponentModel.DescriptionAttribute
    {
        private bool decoded;
        internal static DecodedDescriptionAttribute instance;
        public DecodedDescriptionAttribute(string description) : base(description)
        {
            Lraj.eraw.uYtZJ6();
        }
        public override String Description
        {
            get
            {
                if (!decoded)
                {
                    // The flag is set before decoding, so each attribute object calls Decode at
                    // most once, even if that call throws.
                    decoded = true;
                    // Decode as shown only casts to string, so a value such as "Open" comes back
                    // unchanged.
                    base.DescriptionValue = StringDecoder.Decode(base.DescriptionValue);
                }
                return base.DescriptionValue;
            }
        }
        internal static bool IsInstanceMissing()
        {
            return (object)instance == null;
        }
        internal static DecodedDescriptionAttribute GetInstance()
        {
            return instance;
        }
    }
}
