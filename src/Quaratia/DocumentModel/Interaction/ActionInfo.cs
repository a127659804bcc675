/*
 * Defines the abstract base for action infos and a dummy subclass. Subscribers to InfoChanged are
 * kept in a notifier object that is created on the first subscription. Derived classes call
 * RaiseInfoChanged to notify them. DummyActionInfo differs from the base only by reporting IsDummy
 * as true and by overriding TypeName.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using DocumentObjectWrapper = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
   /// <summary>
   /// Base for the infos of an interaction action (what the action does for one of its targets);
   /// InfoChanged tells when one changes.
   /// </summary>
   public abstract partial class ActionInfo : DocumentObjectWrapper
    {
        /// <summary>
        /// Stays null until the first handler is added, so an object with no listeners allocates no
        /// notifier.
        /// </summary>
        private rVz.qVm m_InfoChanged;

        protected ActionInfo(gzw.qzn parent)
            : base(parent)
        {
        }

        protected ActionInfo(gzw.qzn parent, Guid id)
            : base(parent, id)
        {
        }

        public virtual bool IsDummy
        {
            get { return false; }
        }

        /// <summary>
        /// The base returns an empty string, and derived types override it to give a description.
        /// </summary>
        public virtual string Describe()
        {
            return "";
        }

        public event EventHandler InfoChanged
        {
            add
            {
                if (m_InfoChanged != null)
                {
                    m_InfoChanged.Add(value, true);
                }
                else
                {
                    m_InfoChanged = new rVz.qVm();
                    m_InfoChanged.Add(value, true);
                }
            }
            remove
            {
                // Reads the field into a local once, so the null check and the call use the same
                // instance.
                rVz.qVm notif = m_InfoChanged;
                if (notif != null)
                {
                    notif.Remove(value);
                }
            }
        }

        /// <summary>
        /// Does nothing if no handler was ever added; otherwise it raises the event with this
        /// object as sender and EventArgs.Empty.
        /// </summary>
        protected void RaiseInfoChanged()
        {
            rVz.qVm notif = m_InfoChanged;
            if (notif != null)
            {
                notif.Raise(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Stands in for unknown action types; IsDummy lets callers tell it apart.
    /// </summary>
    public class DummyActionInfo : ActionInfo
    {
        public DummyActionInfo(gzw.qzn parent)
            : base(parent)
        {
        }

        public DummyActionInfo(gzw.qzn parent, Guid id)
            : base(parent, id)
        {
        }

        public override string TypeName
        {
            get { return m_TypeName; }
        }

        /// <summary>
        /// The base property returns false, so callers can use this to tell dummies apart from
        /// other infos.
        /// </summary>
        public override bool IsDummy
        {
            get
            {
                return true;
            }
        }

        private readonly string m_TypeName;
    }
}
