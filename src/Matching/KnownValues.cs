namespace Matching
{
    public abstract class KnownValues
    {
        /// <summary>
        /// Returns true when the given string value is one of the known keywords
        /// </summary>
        public static bool IsKnown(object value)
        {
            // The cast throws for a non-string object, while null passes through and is compared
            // like any other value.
            string text = (string)value;
            // Each check is an ordinal, case-sensitive string equality.
            if (text == fraD.xraI.qESJ(7832))
            {
                return true;
            }
            if (text == fraD.xraI.qESJ(7782))
            {
                return true;
            }
            if (text == fraD.xraI.qESJ(7862))
            {
                return true;
            }
            return false;
        }
    }
}
