/*
 * Specializes NF9 as a project document. Its type name, base href and keyword type each come from
 * an FxDB.bJku lookup, and both constructors only forward to the base.
 */
using System;

using MF2;
using gzw;
using hVv;
using wxDc;
using czA;
using iFk;

namespace CFP
{
    public class ProjectDocument : NF9
    {
        public ProjectDocument(qzn app) : base(app)
        {

        }

        public ProjectDocument(qzn app, Guid id) : base(app, id)
        {

        }

        public override string TypeName { get { return FxDB.bJku(66912); } }

        protected override string GetBaseHref()
        {
            return VV2.DT1g(FxDB.bJku(36690));
        }

        protected override string GetKeywordType()
        {
            return FxDB.bJku(2338);
        }
    }
}
