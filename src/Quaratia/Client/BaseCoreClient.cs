/*
 * Base class for clients that hold one ApplicationView in Client and expose defaults derived from
 * it; subclasses hook view changes through two virtual methods that do nothing here.
 */
using Quaratia;
using Quaratia.Component;
using Quaratia.Communication;
using Quaratia.MockupServer;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using Quaratia.UsageTracking;
using Component.Services;
using Newtonsoft.Json;
using SharpDX.DXGI;
using System;
using System.ServiceModel;
using System.Windows.Forms;
using MelsaVan.Properties;
using Quaratia.ContextService;

namespace Quaratia.Client
{
    public abstract class BaseCoreClient : LifetimeBoundObject
    {
        private ApplicationView _AppView;
        private readonly MatchHandler _SelectionMatcher;

        protected virtual void OnViewInvalidated(EventArgs e)
        {
        }

        protected virtual void OnApplicationExiting(EventArgs e)
        {
        }

        public virtual ApplicationView Client
        {
            get
            {
                return _AppView;
            }
            set
            {
                // Assigning the current view again does nothing; otherwise OnViewInvalidated runs
                // while the old view is still stored, and OnApplicationExiting runs after a
                // non-null new view is stored, so replacing one view with another calls both in
                // that order.
                if (_AppView != value)
                {
                    if (_AppView != null)
                    {
                        OnViewInvalidated(EventArgs.Empty);
                    }
                    _AppView = value;
                    if (_AppView != null)
                    {
                        OnApplicationExiting(EventArgs.Empty);
                    }
                }
            }
        }

        public DesignDocumentType GetDesignDocumentType()
        {
            if (Client != null && Client.ActiveDocument != null)
            {
                return Client.ActiveDocument.GetDocumentType();
            }
            // Falls back to Standard when no view is set or the view has no active document.
            return DesignDocumentType.Standard;
        }

        public virtual MatchHandler GetSelectionMatcher()
        {
            return _SelectionMatcher;
        }

        public virtual Guid GetAppId()
        {
            // Requires Client to be set, since Client is dereferenced without a null check.
            return Client.GetApplication().GetAppId();
        }

        public virtual bool PreInit()
        {
            return true;
        }

        public virtual bool PreProcessCommands()
        {
            return true;
        }
    }
}
