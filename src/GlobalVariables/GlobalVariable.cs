/*
 * Pairs a name with an expression under a Guid generated at construction; none of the three fields
 * change afterwards.
 */
using System;
using Quaratia.DocumentModel.Expressions;

namespace GlobalVariables
{
    public class GlobalVariable : VxbZ.vxb4
    {
        readonly string name;
        readonly Expr expression;
        readonly Guid id;

        public GlobalVariable(string nm, Expr e)
        {
            id = Guid.NewGuid();
            name = nm;
            expression = e;
        }

        public string Name => name;

        public string GetName()
        {
            return Name;
        }

        public Expr Get()
        {
            return expression;
        }

        public Guid GetId()
        {
            return id;
        }

        public bool HasError()
        {
            return Get().HasError();
        }

        public GlobalVariable Copy()
        {
            string nm = Name;
            Expr e = Get();
            // The copy gets a new Guid and a copy of the expression; a null expression, or a copy
            // that is not an Expr, gives null.
            return new GlobalVariable(nm, e?.Copy() as Expr);
        }
    }
}
