/*
 * Builds its base with isEditor false and overrides WLkz so a Connector yields a ConnState of
 * itself, while other objects fall back to the base WLkz.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;


namespace MelsaVan.Drawing.Interaction
{
    public class ConnectorStateCodeBehindManager : K1oZ.c1oX
    {
        public ConnectorStateCodeBehindManager(IEnumerable<eI6b.FI6j> objs) : base(objs, false) { }

        public override X1tj.t1tT WLkz(eI6b.FI6j obj)
        {
            var conn = obj as Connector;
            if (conn != null)
            {
                var sc = new global::Quaratia.DocumentModel.Objects.ConnEdit.ConnState(conn);
                return sc;
            }
            return base.WLkz(obj);
        }
    }
}
