namespace Quaratia.DocumentModel.Expressions
{
    /// <summary>
    /// Base of expressions; carries an optional scope and repeater contexts used when evaluating
    /// inside repeater items.
    /// </summary>
    public abstract class Expr : pxsC.gxsT
    {
        #region Private Members
        
        private lFX.aFp m_Scope;
        private UJo.BJY m_RepeaterScope;
        private UJo.BJY m_TargetRepeaterScope;

        #endregion

        #region Properties

        /// <summary>
        /// Only literals override this; any other expression is never treated as empty.
        /// </summary>
        public virtual bool IsNullLiteral()
        {
            return false;
        }

        /// <summary>
        /// Only calls look into their arguments; any other expression holds no interaction map.
        /// </summary>
        public virtual bool ContainsChildInteractionMap()
        {
            return false;
        }

        /// <summary>
        /// Only literals are constant; an expression of parts overrides this from its parts.
        /// </summary>
        public virtual bool IsConstant()
        {
            return false;
        }

        /// <summary>
        /// Applies both transforms to this expression; expressions with parts override this to
        /// walk their parts after it.
        /// </summary>
        public virtual void WalkSubexpressions(ExprTransform preTransform, ExprTransform postTransform)
        {
            preTransform?.Invoke(this);
            postTransform?.Invoke(this);
        }

        public lFX.aFp Scope
        {
            get
            {
                return m_Scope;
            }
            set
            {
                m_Scope = value;
            }
        }

        public UJo.BJY RepeaterScope
        {
            get
            {
                return m_RepeaterScope;
            }
            set
            {
                m_RepeaterScope = value == null ? null : value;
            }
        }

        public UJo.BJY TargetRepeaterScope
        {
            get
            {
                return m_TargetRepeaterScope;
            }
            set
            {
                m_TargetRepeaterScope = value == null ? null : value;
            }
        }

        #endregion

        /// <summary>
        /// Clears any target repeater scope, because it passes null for it.
        /// </summary>
        public virtual void SetRepeaterScope(UJo.BJY repeaterScope)
        {
            SetRepeaterScope(repeaterScope, null);
        }

        /// <summary>
        /// Replaces both scopes together; passing null for either clears it.
        /// </summary>
        public virtual void SetRepeaterScope(UJo.BJY repeaterScope, UJo.BJY targetRepeaterScope)
        {
            RepeaterScope = repeaterScope;
            TargetRepeaterScope = targetRepeaterScope;
        }

        /// <summary>
        /// Hook for a variable-name rewrite pass; the base holds no names of its own.
        /// </summary>
        protected virtual void RewriteVariableNamesInternal()
        {
        }

        #region Constructors

        protected Expr(gzw.qzn s, System.Guid id) : base(s, id)
        {
        }

        protected Expr(gzw.qzn s) : base(s)
        {
        }

        #endregion
    }
}
