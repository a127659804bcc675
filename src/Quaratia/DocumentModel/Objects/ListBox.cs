/*
 * A list object given a fixed type name, with a constructor that hands its parent and id straight
 * to ListObject.
 */
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Util;
using System;
using Rect = global::gxqi.Qxqy;
using Size = global::Quaratia.SizeD;

namespace Quaratia.DocumentModel.Objects
{
    public partial class ListBox : ListObject
    {
        public override string TypeName => "ListBox";

        /// <summary>
        /// Adds no setup of its own beyond the base constructor.
        /// </summary>
        public ListBox(gzw.qzn parent, Guid id) : base(parent, id)
        {
        }
    }
}
