using System;

using JetBrains.Annotations;

using Quaratia.Platform;
using RFO;
using AdaptiveView = global::Jm8.Pma;

namespace Quaratia.DocumentModel.Expressions
{
    public class AdaptiveViewLiteral : LiteralExpr
    {
        private AdaptiveView _adaptiveView;
        private string _literalTextValue;
        private bool _unresolved;

        public AdaptiveViewLiteral(gzw.qzn compiler, Guid guid)
            : base(compiler, guid)
        {
        }

        public AdaptiveViewLiteral(gzw.qzn compiler, AdaptiveView adaptiveView)
            : base(compiler)
        {
            _adaptiveView = adaptiveView;
        }

        public override string TypeName
        {
            get { return "adaptive view"; }
        }

        /// <summary>
        /// Re-resolves the view by its stored name before notifying the base, so listeners see the
        /// updated view; nothing changes when no name is held or no view set is found. Build C's
        /// model object has no Modified hook; the view set is complete once loading ends.
        /// </summary>
        protected override void OnLoadComplete()
        {
            if (_literalTextValue != null)
            {
                var parser = this.AdaptiveViewSet();
                if (parser != null)
                    _adaptiveView = parser.AspN(_literalTextValue);
            }
            base.OnLoadComplete();
        }

        /// <summary>
        /// A missing view reports the compiler default view's id as text, not a name (the default
        /// view of a build C view set always has the id AdaptiveView.BaseId).
        /// </summary>
        public override string LiteralTextValue
        {
            get { return _adaptiveView == null ? AdaptiveView.BaseId.ToString() : _adaptiveView.Name; }
        }

        public override object LiteralValue
        {
            get { return _adaptiveView; }
            set { _adaptiveView = (AdaptiveView)value; }
        }

        /// <summary>
        /// A missing view maps to AdaptiveView.DefaultViewId, so callers never get an empty Guid
        /// from this.
        /// </summary>
        public Guid ViewId => _adaptiveView == null ? AdaptiveView.BaseId : _adaptiveView.Id;
    }
}
