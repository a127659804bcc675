/*
 * Holds an ordered list of child expressions for the array syntax, walks them after the base walk,
 * and saves or restores them under the "Items" key. Both constructors start with an empty list,
 * and the setter always builds a new one, so _items is not left null.
 */
using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Quaratia.Resources;

namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// List of items, or a collection. Syntax: [1, 2, 3]
    /// </summary>
    public class ArrayExpr : Expr
    {
        [NotNull]
        private List<Expr> _items;
        public ArrayExpr(gzw.qzn compiler, Guid guid)
            : base(compiler, guid)
        {
            _items = new List<Expr>();
        }

        public ArrayExpr(gzw.qzn compiler)
            : base(compiler)
        {
            _items = new List<Expr>();
        }

        public IEnumerable<Expr> Items
        {
            get { return _items; }
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not affect this array; a null value makes the List constructor throw.
            set { _items = new List<Expr>(value); }
        }

        public int ItemCount
        {
            get { return _items.Count; }
        }

        public override string TypeName
        {
            get { return "expression.array"; }
        }

        public void AddItem([NotNull] Expr toAdd)
        {
            _items.Add(toAdd);
        }

        public override void WalkSubexpressions(ExprTransform preTransform, ExprTransform postTransform)
        {
            base.WalkSubexpressions(preTransform, postTransform);
            foreach (var item in _items)
                item.WalkSubexpressions(preTransform, postTransform);
        }

        public override void CommitObjectData()
        {
            var items = new yz5.Azg();
            Lmsk().CszB("Items", items);
            foreach (var item in _items)
                items.Add(new hzT.FzG(item));
        }

        public override void LoadObjectData()
        {
            // Appends loaded items to whatever the list already holds; nothing is cleared first.
            foreach (var item in (yz5.Azg)Lmsk().Vszu("Items"))
                _items.Add((Expr)((Uz4.TzL)item).vCE1());
        }
    }
}
