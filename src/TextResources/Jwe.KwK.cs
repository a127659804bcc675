/*
 * Exposes three static strings, each assigned once at type initialization from FxDB.bJku.
 */
using wxDc;


namespace TextResources
{
    public class ResourceStrings
    {
		public static string PrimaryText = FxDB.bJku(400050);
		public static string SecondaryText = FxDB.bJku(400062);
		public static string TertiaryText = FxDB.bJku(94000);
    }

}
