using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ServiceModel;

using Quaratia.ElectronicStates;
using Quaratia.MarkupLanguage.Conversion.RPCode;
using Quaratia.MarkupLanguage.ObjectModel.RIA;
using Quaratia.MarkupLanguage.ObjectModel.RP;
using Quaratia.MarkupLanguage.ObjectModel.RP.Actions;
using Quaratia.MarkupLanguage.ObjectModel.RP.Conditions;
using Quaratia.MarkupLanguage.ObjectModel.RP.Triggers;
using Quaratia.ElectronicStates.KeyInfo;
using DocumentObjectWrapper = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
   /// <summary>
   /// Base for interaction actions; subclasses must generate script code and may swap a referenced
   /// variable when one is replaced.
   /// </summary>
   public abstract class ActionInfo : DocumentObjectWrapper
    {
        private ChangeNotification m_InfoChanged;

        public abstract string GenerateCode(MarkupLanguage.CodeGeneration.CodeStreams dict = null);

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

        public virtual void ReplaceVariable(GlobalVariable deletedVariable, GlobalVariable newVariable)
        {
        }

        public virtual string GenerateCodeFor(string target, MarkupLanguage.CodeGeneration.CodeStreams dict)
        {
            return "";
        }

        public virtual string Describe()
        {
            return "";
        }

        /// <summary>
        /// The notification list is created on the first subscription, so an action nobody listens
        /// to never allocates one.
        /// </summary>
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
                    m_InfoChanged = new ChangeNotification();
                    m_InfoChanged.Add(value, true);
                }
            }
            remove
            {
                // Copies the field to a local so the null check and the call use the same
                // instance.
                ChangeNotification notif = m_InfoChanged;
                if (notif != null)
                {
                    notif.Remove(value);
                }
            }
        }

        /// <summary>
        /// Does nothing when no handler was ever added; the sender passed to handlers is this
        /// action.
        /// </summary>
        protected void RaiseInfoChanged()
        {
            ChangeNotification notif = m_InfoChanged;
            if (notif != null)
            {
                notif.Notify(this, EventArgs.Empty);
            }
        }
    }

    /// <summary>
    /// Stands in for unknown action types; IsDummy lets callers detect it before asking for code,
    /// since update and code generation throw NotImplementedException here.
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
            // This field is never assigned in the shown constructors, so it stays at its default
            // value.
            get { return m_TypeName; }
        }

        public override bool IsDummy
        {
            get
            {
                return true;
            }
        }

        public override void BeginUpdate()
        {
            throw new NotImplementedException();
        }

        public override void EndUpdate()
        {
            throw new NotImplementedException();
        }

        public override string GenerateCode(MarkupLanguage.CodeGeneration.CodeStreams dict = null)
        {
            throw new NotImplementedException();
        }

        public override string GenerateCodeFor(string target, MarkupLanguage.CodeGeneration.CodeStreams dict)
        {
            throw new NotImplementedException();
        }

        private readonly string m_TypeName;
    }
}
