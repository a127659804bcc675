/*
 * Adds an IsHtml extension that checks whether a Metadata object stores a byte array under the
 * HTML tag key.
 */
using Quaratia;
using Quaratia.MetaData;
using Quaratia.Expressions;
using Quaratia.Models.Repository;
using Quaratia.Reporting.Config;
using Quaratia.Models;
using Quaratia.Builtin;
using Quaratia.Models.Shared;
using Quaratia.Reporting.WidgetOutput.Files;
using Quaratia.Reporting.Output.Models;
using Quaratia.Reporting.Output.Models.Providers;
using Quaratia.Implementation;
using Quaratia.Components.Primitive;

namespace Quaratia.MetaData.Extensions
{


    public static class MetadataExtension
    {
        /// <summary>
        /// The argument is cast directly to Metadata, so any other type throws; a stored value that
        /// is not a byte array gives false.
        /// </summary>
        public static bool IsHtml(this object imageObj)
        {
            return ((Metadata)imageObj)[SvgLanguageProvider.HtmlTag] is byte[];
        }
    }
}
