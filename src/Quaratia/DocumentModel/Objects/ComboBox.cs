/*
 * ComboBox is a ListObject whose constructor forwards context and id unchanged and whose type name
 * comes from the ComboBox_Shortname string.
 */
using Quaratia.Constants;
using Quaratia.Platform;
using System;
using System.Linq;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;

namespace Quaratia.DocumentModel.Objects
{
    public partial class ComboBox : ListObject
    {
        public ComboBox(gzw.qzn context, Guid id): base(context, id)
        {
        }

        public override string TypeName => Strings.ComboBox_Shortname;
    }
}
