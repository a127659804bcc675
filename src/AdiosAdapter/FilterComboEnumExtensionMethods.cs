/*
 * Converts FilterComboType values to and from the integer codes 0, 1 and 2, and maps either an
 * enum value or an integer to a display string. The enum and integer overloads of Description
 * return different sets of strings. Every method throws ArgumentException for any input outside
 * its three cases.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using StringSupport;

namespace AdiosAdapter
{
    public static class FilterComboEnumExtensionMethods
    {
        /// <summary>
        /// These strings are decoded by StringDecoder.Base64Decode once, when the class is first
        /// used, and every call below shares them.
        /// </summary>
        private static readonly string SmartName = StringDecoder.Base64Decode("U21hcnR");
        private static readonly string AnyDescription = StringDecoder.Base64Decode("TWF0Y2ggYW55IG9mIHRoZSBjb25kaXRpb25zIChPUikgLSBBdCBsZWFzdCBvbmU=");
        private static readonly string AllDescription = StringDecoder.Base64Decode("TWF0Y2ggYWxsIGNvbmRpdGlvbnMgKEFORCk=");
        private static readonly string SmartDigraphLeftOperandDescription = StringDecoder.Base64Decode("U21hcnQgTGVmdA==");
        private static readonly string SmartDigraphRightOperandDescription = StringDecoder.Base64Decode("U21hcnQgUmlnaHQ=");
        private static readonly string SmartOperandDescription = StringDecoder.Base64Decode("U21hcnR");

        /// <summary>
        /// Any maps to 0, All to 1 and Smart to 2; AsFilterComboType reverses this mapping, so the
        /// two methods must change together.
        /// </summary>
        public static int AsInt(this FilterComboType type)
        {
            switch (type)
            {
                case FilterComboType.Any:
                    return 0;
                case FilterComboType.All:
                    return 1;
                case FilterComboType.Smart:
                    return 2;
            }
            // Reached by any enum value outside the three cases, such as one cast from an integer
            // like 5.
            throw new ArgumentException("Argument outside acceptable range of values");
        }

        public static FilterComboType AsFilterComboType(this int value)
        {
            switch (value)
            {
                case 0: 
                    return FilterComboType.Any;
                case 1:
                    return FilterComboType.All;
                case 2:
                    return FilterComboType.Smart;
            }
            throw new ArgumentException("Argument outside acceptable range of values");
        }

        public static string Description(this FilterComboType type)
        {
            switch (type)
            {
                case FilterComboType.Any:
                    return AnyDescription;
                case FilterComboType.All:
                    return AllDescription;
                case FilterComboType.Smart:
                    // Smart returns SmartName here rather than a field of its own.
                    return SmartName;
            }
            throw new ArgumentException("Argument outside acceptable range of values");
        }

        /// <summary>
        /// Integers here select operand descriptions, not combo types: 0.Description() gives the
        /// left-operand text, while 0.AsFilterComboType().Description() gives the Any text.
        /// </summary>
        public static string Description(this int value)
        {
            switch (value)
            {
                case 0:
                    return SmartDigraphLeftOperandDescription;
                case 1:
                    return SmartDigraphRightOperandDescription;
                case 2:
                    return SmartOperandDescription;
            }
            throw new ArgumentException("Argument outside acceptable range of values");
        }
    }
}
