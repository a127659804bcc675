/*
 * Root of the node tree: a node created without a parent casts itself to TreeMap, so it must be
 * one.
 */
using System;

using iFk;
using gzw;
using wxDc;

namespace LF3
{
    public sealed class TreeMap : TreeMapNode
    {
        public TreeMap(qzn application) : base(application)
        {

        }

        public TreeMap(qzn _app, Guid _id) : base(_app, _id)
        {

        }

        public override string TypeName => FxDB.bJku(296764);
    }
}
