/*
 * Converts between DataType values and their string names in both directions. Both methods use the
 * same fraD.xraI.qESJ keys for the four known types, so a name written by ToStringDataType for a
 * known type reads back as the same DataType.
 */
namespace Quaratia.DocumentModel
{
    public abstract class DataTypeConverterFactory
    {
        public static DataType GetDataType(object o)
        {
            // The argument must be a string: any other type throws InvalidCastException, and null
            // fails on ToLowerInvariant. Lower-casing makes the match case-insensitive.
            string s = ((string)o).ToLowerInvariant();
            if (s == fraD.xraI.qESJ(80518))
                return DataType.Text;
            if (s == fraD.xraI.qESJ(265418))
                return DataType.Page;
            if (s == fraD.xraI.qESJ(198548))
                return DataType.Image;
            if (s == fraD.xraI.qESJ(286658))
                return DataType.Literal;

            // An unrecognised name falls back to Text instead of failing.
            return DataType.Text;
        }

        public static string ToStringDataType(DataType o)
        {
            switch (o)
            {
                case DataType.Text:
                    return fraD.xraI.qESJ(80518);
                case DataType.Page:
                    return fraD.xraI.qESJ(265418);
                case DataType.Image:
                    return fraD.xraI.qESJ(198548);
                case DataType.Literal:
                    return fraD.xraI.qESJ(286658);
                default:
                    return fraD.xraI.qESJ(290500);
            }

        }
    }
}
