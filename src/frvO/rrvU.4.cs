using System;
using Quaratia.DocumentModel.Objects;

namespace frvO
{
    public partial class rrvU : yrEC.nrED
    {
        /// <summary>
        /// Skin part: Show Border (CheckBox)
        /// </summary>
        private static void SetShowBorderReversed(InlineFrame obj, bool val)
        {
            // The checkbox value is inverted before storing, so checked means no border and
            // unchecked means a border.
            obj.ShowBorder = !val;
        }

        private static bool IsScreenshot(eI6b.FI6j obj)
        {
            return obj is Screenshot;
        }

        /// <summary>
        /// Parts: Padding (AxPadding)
        /// </summary>
        private static BAW8.BoundingBox GetPadding(Screenshot obj)
        {
            return obj.Padding;
        }

        private static void SetPadding(Screenshot obj, BAW8.BoundingBox val)
        {
            obj.Padding = val;
        }

        private static Func<Screenshot, bool> HasPadding(BAW8.BoundingBox newPadding)
        {
            // The predicate captures newPadding and compares it with ==, so matching follows the
            // equality defined for BAW8.BoundingBox.
            return screenshot => screenshot.Padding == newPadding;
        }
    }
}
