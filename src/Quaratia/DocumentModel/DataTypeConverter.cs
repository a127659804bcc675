/*
 * Converts between DataType values and their lowercase names. Both directions fall back to Text:
 * an unlisted DataType becomes "text", and any unrecognised string becomes Text.
 */
namespace Quaratia.DocumentModel
{
    public abstract class DataTypeConverter
    {
        public static string ToTypeString(DataType a)
        {
            switch (a)
            {
                case DataType.Text:
                    return DataType.Text.ToString().ToLowerInvariant();
                case DataType.Page:
                    return DataType.Page.ToString().ToLowerInvariant();
                case DataType.Image:
                    return DataType.Image.ToString().ToLowerInvariant();
                case DataType.Literal:
                    return DataType.Literal.ToString().ToLowerInvariant();
            }
            return DataType.Text.ToString().ToLowerInvariant();
        }

        public static DataType FromObject(object a)
        {
            // Matching ignores case. A non-string argument throws InvalidCastException, and null
            // throws when ToLowerInvariant is called on it.
            switch (((string)a).ToLowerInvariant())
            {
                case "text":
                    return DataType.Text;
                case "page":
                    return DataType.Page;
                case "image":
                    return DataType.Image;
                case "literal":
                    return DataType.Literal;
                default:
                    return DataType.Text;
            }
        }
    }
}
