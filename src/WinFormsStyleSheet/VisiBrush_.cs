/*
 * Converts the three PrototypeLinkStyle values to their member names as strings and back, so a
 * style can be shown as text and read back. The two methods are inverses for these three values,
 * and each throws a plain Exception for anything else.
 */
using Quaratia.DocumentModel;
using System;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace WinFormsStyleSheet
{
    public static class VisiBrush_
    {
        /// <summary>
        /// Each returned string is the exact text ParsePrototypeLinkStyle matches, so every handled
        /// value round-trips.
        /// </summary>
        public static string AsDisplayString(this Quaratia.DocumentModel.Generators.PrototypeLinkStyle o)
        {
            switch (o)
            {
                case Quaratia.DocumentModel.Generators.PrototypeLinkStyle.AlwaysDisplayTargets:
                    return "AlwaysDisplayTargets";

                case Quaratia.DocumentModel.Generators.PrototypeLinkStyle.DisplayMultipleTargetsOnly:
                    return "DisplayMultipleTargetsOnly";

                case Quaratia.DocumentModel.Generators.PrototypeLinkStyle.NeverDisplayTargets:
                    return "NeverDisplayTargets";

                default:
                    // Reached by any integer cast to the enum that matches none of the three
                    // cases.
                    throw new Exception(@"Not a valid enum value"); ;
            }
        }

        public static Quaratia.DocumentModel.Generators.PrototypeLinkStyle ParsePrototypeLinkStyle(object o)
        {
            // A non-string argument throws InvalidCastException here; null casts and falls to
            // default. Matching is case-sensitive, so "neverdisplaytargets" is rejected.
            switch ((string)o)
            {
                case "AlwaysDisplayTargets":
                    return Quaratia.DocumentModel.Generators.PrototypeLinkStyle.AlwaysDisplayTargets;

                case "DisplayMultipleTargetsOnly":
                    return Quaratia.DocumentModel.Generators.PrototypeLinkStyle.DisplayMultipleTargetsOnly;

                case "NeverDisplayTargets":
                    return Quaratia.DocumentModel.Generators.PrototypeLinkStyle.NeverDisplayTargets;

                default:
                    throw new Exception(@"Not a valid enum value");
            }
        }
    }
}
