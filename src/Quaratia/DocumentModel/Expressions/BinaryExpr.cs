/*
 * Represents a comparison between two operand expressions, with the comparison kind held as a
 * LogicalComparison. Operands come either from the full constructor or, after the guid or
 * compiler-only constructors, from LoadObjectData reading the "Left", "Right" and "Operation"
 * keys. The walk visits the base first, then the left operand, then the right.
 */
using Quaratia.Platform;
using Quaratia.Resources;

using JetBrains.Annotations;

using System;

namespace Quaratia.DocumentModel.Expressions
{
    public class BinaryExpr : Expr
    {
        private LogicalComparison _operation;
        private Expr _leftExpr;
        private Expr _rightExpr;

        public BinaryExpr(gzw.qzn compiler, Guid guid)
            : base(compiler, guid)
        {
            // nothing
        }

        public BinaryExpr(gzw.qzn compiler)
            : base(compiler)
        {
            // nothing
        }

        /// <summary>
        /// Only this constructor sets the operands; the other two leave both null until the setters
        /// or LoadObjectData assign them.
        /// </summary>
        public BinaryExpr(gzw.qzn compiler, LogicalComparison comparison, [NotNull] Expr left, [NotNull] Expr right)
            : base(compiler)
        {
            _operation = comparison;
            _leftExpr = left;
            _rightExpr = right;
        }

        public override void WalkSubexpressions(ExprTransform preTransform, ExprTransform postTransform)
        {
            base.WalkSubexpressions(preTransform, postTransform);

            // Left is walked before right; a null operand here throws a NullReferenceException.
            LeftExpr.WalkSubexpressions(preTransform, postTransform);
            RightExpr.WalkSubexpressions(preTransform, postTransform);
        }

        public LogicalComparison Operation
        {
            get { return _operation; }
            set
            {
                _operation = value;
            }
        }

        public Expr LeftExpr
        {
            get { return _leftExpr; }
            set
            {
                _leftExpr = value;
            }
        }

        public Expr RightExpr
        {
            get { return _rightExpr; }
            set
            {
                _rightExpr = value;
            }
        }

        public override bool IsConstant()
        {
            return LeftExpr.IsConstant() || RightExpr.IsConstant();
        }

        public override string TypeName
        {
            get { return "expression.binary"; }
        }

        public override void LoadObjectData()
        {
            LeftExpr = (Expr)((Uz4.TzL)Lmsk().Vszu("Left")).vCE1();
            RightExpr = (Expr)((Uz4.TzL)Lmsk().Vszu("Right")).vCE1();
            // The stored value is unboxed as int before the enum cast, so it must be a boxed int;
            // any int is accepted, even one that no LogicalComparison member names.
            Operation = (LogicalComparison)(int)Lmsk().Vszu("Operation");
        }

        /// <summary>
        /// Mirror of LoadObjectData: the same three keys, with the operation written as an int.
        /// </summary>
        public override void CommitObjectData()
        {
            Lmsk().CszB("Left", new hzT.FzG(LeftExpr));
            Lmsk().CszB("Right", new hzT.FzG(RightExpr));
            Lmsk().CszB("Operation", (int)Operation);
        }
    }
}
