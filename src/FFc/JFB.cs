/*
 * Node type based on pxsC.gxsT that holds a replaceable sequence of child nodes and exposes one
 * static shared instance that callers can test for and read.
 */
using System;
using System.Collections.Generic;

namespace FFc
{
    using gzw;

    public class JFB : pxsC.gxsT
    {
        private IEnumerable<pxsC.gxsT> children;
        private static JFB instance;

        public JFB(qzn owner) : base(owner)
        {
        }

        public JFB(qzn owner, Guid id) : base(owner, id)
        {
        }

        public override string TypeName
        {
            get
            {
                // The name is looked up through a call with a numeric key rather than written as a
                // literal.
                return wxDc.FxDB.bJku(300378);
            }
        }

        public IEnumerable<pxsC.gxsT> Children
        {
            get
            {
                return children;
            }
            set
            {
                children = value;
            }
        }

        internal static bool HasNoInstance()
        {
            // Casting to object makes this a plain reference null check that skips any == operator
            // overload.
            return (object)instance == null;
        }

        internal static JFB GetInstance()
        {
            return instance;
        }
    }
}
