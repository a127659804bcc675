/*
 * A document-model object that groups a Handler with lists of IxEvent, IxCase and IxAction
 * entries, each exposed as a plain get/set property without checks.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;

namespace Quaratia.DocumentModel
{
    using Document = global::mryS.bryn;
    using ModelObject = global::MryA.pryg;
    public class OwnEvent : ModelObject
    {
        private Handler _handler;
        private List<IxEvent> _eventInfo;
        private List<IxCase> _caseInfo;
        private List<IxAction> _actionInfo;

        /// <summary>
        /// Assigns none of the fields, so Handler and all three lists stay null until set; callers
        /// must check before iterating.
        /// </summary>
        public OwnEvent(Document d, Guid id) : base(d, id)
        {
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(290246); }
        }

        public Handler Handler
        {
            get { return _handler; }
            set { _handler = value; }
        }

        /// <summary>
        /// The setter stores the caller's list reference, so later edits to that list show up here.
        /// </summary>
        public List<IxEvent> Events
        {
            get { return _eventInfo; }
            set { _eventInfo = value; }
        }

        public List<IxCase> Cases
        {
            get { return _caseInfo; }
            set { _caseInfo = value; }
        }

        public List<IxAction> Actions
        {
            get { return _actionInfo; }
            set { _actionInfo = value; }
        }

    }

}
