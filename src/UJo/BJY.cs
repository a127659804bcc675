using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.Localization;

namespace UJo
{
    /// <summary>
    /// The data set of a repeater (build C; the readable RepeaterDataset): its columns, rows and
    /// cell values.
    /// </summary>
    public class BJY
    {
        /// <summary>The value of an empty cell (set by NJk.BJN's static constructor).</summary>
        public static NJk.BJN uTL2;

        /// <summary>
        /// Checks a proposed column name and makes it unique among the taken names.
        /// </summary>
        public static bool ColumnName(ref string name, IEnumerable<string> takenNames, out string errorMessage)
        {
            if (global::MelsaVan.StringExtensions.IsBlank(name))
            {
                errorMessage = Localizer.Translate(wxDc.FxDB.bJku(291146));
                return false;
            }
            if (!new Regex(wxDc.FxDB.bJku(291266)).Match(name).Success)
            {
                errorMessage = Localizer.Translate(wxDc.FxDB.bJku(291324));
                return false;
            }
            name = name.Replace(wxDc.FxDB.bJku(3272), wxDc.FxDB.bJku(68758));
            // The limit applies before the numeric suffix is added, so a unique name can be longer
            // than 50 characters.
            if (name.Length > 50)
            {
                name = name.Substring(0, 50);
            }
            string candidate = name;
            int suffix = 1;
            while (takenNames.Any(takenName => takenName == candidate))
            {
                candidate = name + suffix.ToString();
                suffix++;
            }
            name = candidate;
            errorMessage = "";
            return true;
        }

        public static NJk.BJN mTLw(object text)
        {
            return new NJk.BJN((string)text);
        }

        public static NJk.BJN uTLt(Guid id)
        {
            return new NJk.BJN(id);
        }

        public static NJk.BJN KTLh(BmV.ImageAsset image, object text)
        {
            return new NJk.BJN(image, (string)text);
        }

        public static NJk.BJN OTLM(object literal)
        {
            return new NJk.BJN((Quaratia.DocumentModel.Expressions.StringLiteral)literal);
        }
    }
}
