using System;
using System.Collections.Generic;

using JetBrains.Annotations;

using Quaratia.Resources;

namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// A block of expressions evaluated in sequence.
    /// </summary>
    public class Block : Expr
    {
        [NotNull]
        private readonly List<Expr> _subExpressions;
        /// <summary>
        /// Only the list is created here; no data store reading or writing is defined for blocks in
        /// this class.
        /// </summary>
        public Block(gzw.qzn compiler, Guid guid) : base(compiler, guid)
        {
            _subExpressions = new List<Expr>();
        }

        public Block(gzw.qzn compiler) : base(compiler)
        {
            _subExpressions = new List<Expr>();
        }

        public override string TypeName
        {
            get { return "expression.block"; }
        }

        public IEnumerable<Expr> SubExpressions => _subExpressions;

        public int SubExpressionCount => _subExpressions.Count;

        /// <summary>
        /// Add a sub-expression to the end of this block.
        /// </summary>
        /// <param name="toAdd">The expression to add.</param>
        public void AddSubExpression([NotNull] Expr toAdd)
        {
            _subExpressions.Add(toAdd);
        }

        /// <summary>
        /// Replace an existing sub-expression with another expression.
        /// </summary>
        /// <param name="find">The sub-expression to be replaced.</param>
        /// <param name="replaceWith">The expression to replace it.</param>
        public void ReplaceExpresssion([NotNull] Expr find, [NotNull] Expr replaceWith)
        {
            // ReSharper disable PossibleNullReferenceException
            var index = _subExpressions.IndexOf(find);
            _subExpressions.Remove(find);
            _subExpressions.Insert(index, replaceWith);
            // ReSharper restore PossibleNullReferenceException
        }

        /// <summary>
        /// Remove a sub-expression in this block.
        /// </summary>
        /// <param name="toRemove">The sub-expression to remove.</param>
        /// <returns>True if it was removed, false if it wasn't in the block.</returns>
        public bool RemoveExpresssion([NotNull] Expr toRemove)
        {
            var removed = _subExpressions.Remove(toRemove);
            return removed;
        }

        /// <summary>
        /// Removes only FCall entries whose type name does not match, keeping matching calls and
        /// every non-call expression.
        /// </summary>
        public void RemoveAllInstancesOfType(string typeName)
        {
            _subExpressions.RemoveAll(expr => expr is FCall && !((FCall) expr).HasTypeName(typeName));
        }

        /// <summary>
        /// Visits sub-expressions in block order, after the base walk for this block.
        /// </summary>
        public override void WalkSubexpressions(ExprTransform preTransform, ExprTransform postTransform)
        {
            base.WalkSubexpressions(preTransform, postTransform);
            foreach (var subExpression in _subExpressions)
                subExpression.WalkSubexpressions(preTransform, postTransform);
        }

    }
}
