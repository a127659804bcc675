/*
 * Posts the session token and a cname or id to the legacy shortcut endpoint, then returns the
 * resolved string and shortcut file type, or null and Unknown with an error message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Data = InteractionMap.GeneratedCode.Data;
using DataModel = InteractionMap.GeneratedCode.DataModel;
using UrlUtil = InteractionMap.GeneratedCode.UrlUtil;
using Quaratia.Utils;

namespace Quaratia.Reporting
{
    public class LegacyRpNetworkManager
    {
        /// <summary>
        /// sessionData must be a DataModel.RpNetworkSessionData and cnameOrId a string, or the
        /// casts below throw InvalidCastException.
        /// </summary>
        public static ValueTuple<string, Quaratia.Platform.ShortcutFileType> GetLegacyShortcutResolveInfo(object sessionData, object cnameOrId, out string error)
        {
            error = "";
            var formData = new System.Collections.Generic.Dictionary<string, string>()
            {
                {"sid", ((DataModel.RpNetworkSessionData)sessionData).Token },
                {"cnameOrId", (string)cnameOrId }
            };
            var result = RpRestfulNetworkManager.PostFormData<Pair<string, Quaratia.Platform.ShortcutFileType>?>
                ("RpRest.ashx/get_legacy_shortcut_resolve_info", formData, sessionData);

            // A failed call and an empty payload are handled alike.
            if (!result.success || result.Payload == null)
            {
                error = result.LocalMessage;
                return (null, Quaratia.Platform.ShortcutFileType.Unknown);
            }

            // The pair's first value becomes the tuple's string.
            return (result.Payload.Value.First, result.Payload.Value.GetSecond());
        }
    }
}
