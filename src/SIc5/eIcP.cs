using System.Collections.Generic;

namespace SIc5
{
    /// <summary>
    /// Build A's name for the server and export messages; the texts live in
    /// <see cref="Quaratia.Export.Messages.ExportMessages"/>. Build A's Mc1u.TVHc and build C's
    /// twin PM6.RMZ+WW6 call the two methods at the same places.
    /// </summary>
    public static class eIcP
    {
        /// <summary>The text for a server error type (ExportMessages.GetValderoErrorMessage).</summary>
        public static string AIc8(Quaratia.International.ValderoErrorType errorType, string message = "", string detail = "")
        {
            return Quaratia.Export.Messages.ExportMessages.GetValderoErrorMessage(errorType, message, detail);
        }

        /// <summary>A heading and the list of names (ExportMessages.FormatNameList).</summary>
        public static string AIc4(IEnumerable<string> names, bool alternate)
        {
            return Quaratia.Export.Messages.ExportMessages.FormatNameList(names, alternate);
        }
    }
}
