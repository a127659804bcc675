using System;

namespace Quaratia.DocumentModel.Interaction
{
    public abstract class IxLinkAction : IxAction
    {

        private IxTarget _target;

        /* ------------------------- OBJECT MODEL ---------------------------- */
        public abstract LinkType CurrentLinkType { get; set; }

        protected IxLinkAction(gzw.qzn a) : base(a)
        {
            Target = new IxTarget(a);
        }

        /// <summary>
        /// This overload assigns no target, so Target stays null. TargetText, IsDynamicLink and
        /// IsEmptyLink would throw until one is set.
        /// </summary>
        protected IxLinkAction(gzw.qzn a, Guid gdp) : base(a, gdp) { }

        /// <summary>
        /// Gets sets the target of the action
        /// </summary>
        public IxTarget Target
        {
            get
            {
                return _target;
            }

            set
            {
                // Reassigning the same target returns early, so the handler is never subscribed
                // twice.
                if (_target == value)
                    return;

                // Unsubscribe from the old target first so that its updates no longer reach this
                // action.
                if (_target != null)
                    _target.TargetUpdated -= InternalUpdateTargetHandler;

                _target = value;

                // Target updates are forwarded as action updates through
                // InternalUpdateTargetHandler.
                if (_target != null)
                    _target.TargetUpdated += InternalUpdateTargetHandler;
            }
        }

        /// <summary>
        /// Gets the target text
        /// </summary>
        public string TargetText
        {
            get
            {
                if(Target.HyperlinkDisplay.Length > 0)
                    return Target.HyperlinkDisplay;
                else
                    return "";
            }
        }


        /* -------------------- INTERNAL TARGET MAINTNENANCE ----------------- */

        /// <summary>
        /// Resets the target to an empty page link
        /// </summary>
        protected void UpdateTargetFromInternal()
        {
            Target.TargetType = IxTargetType.Page;
            Target.TargetPagePackageId = Guid.Empty;
        }

        /// <inheritdoc cref="IxAction.Dispose" />
        public override void Dispose()
        {
            // Setting Target to null also detaches the update handler from the disposed target.
            if (Target != null)
            {
                Target.Dispose();
                Target = null;
            }
            base.Dispose();
        }

        private void InternalUpdateTargetHandler(object sender, EventArgs eventArgs)
        {
            OnActionChanged();
        }



        /// <summary>
        /// Gets wether or not this interaction refers to a dynamic link value
        /// </summary>
        public bool IsDynamicLink
        {
            get
            {
                // Only page targets can be dynamic. Every other target type reports false.
                if (Target.TargetType != IxTargetType.Page) return false;
                if (Target.LinkLiteral.Dynamic) return true;
                return false;
            }
        }


        /// <summary>
        /// Gets whether or not this interaction refers to an empty link value
        /// </summary>
        public bool IsEmptyLink
        {
            get
            {
                // A page target with an empty package id counts as empty. Non-page targets never
                // do.
                if (Target.TargetType != IxTargetType.Page) return false;
                if (Target.TargetPagePackageId == Guid.Empty) return true;
                return false;
            }
        }
    }
}
