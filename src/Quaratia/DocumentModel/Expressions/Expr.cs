namespace Quaratia.DocumentModel.Expressions
{
    using Modules.Common.Repeater;
    using Windows.Support;

    /// <summary>
    /// Base of expressions; carries an optional scope and repeater contexts used when evaluating
    /// inside repeater items.
    /// </summary>
    public abstract class Expr : pxsC.gxsT
    {
        #region Private Members
        
        private IScope m_Scope;
        private RepeaterContext m_RepeaterScope;
        private RepeaterContext m_TargetRepeaterScope;

        #endregion

        #region Properties

        /// <summary>
        /// Only literals override this; any other expression is never treated as empty.
        /// </summary>
        public virtual bool IsNullLiteral()
        {
            return false;
        }

        public IScope Scope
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

        public RepeaterContext RepeaterScope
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

        public RepeaterContext TargetRepeaterScope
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
        public virtual void SetRepeaterScope(RepeaterContext repeaterScope)
        {
            SetRepeaterScope(repeaterScope, null);
        }

        /// <summary>
        /// Replaces both scopes together; passing null for either clears it.
        /// </summary>
        public virtual void SetRepeaterScope(RepeaterContext repeaterScope, RepeaterContext targetRepeaterScope)
        {
            RepeaterScope = repeaterScope;
            TargetRepeaterScope = targetRepeaterScope;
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
