/*
 * Pairs one FI6j with two Guid lists, all fixed at construction, and builds an AygU from them for
 * a given GOad context. The lists are copied for each record, so the record and this object never
 * share a list.
 */
using cOam;
using eI6b;
using iygO;
using System;
using System.Collections.Generic;

namespace Cyrs
{
    public class ObjectIdLists
    {
        #region Properties
        private readonly FI6j diagramObject;
        public FI6j DiagramObject => diagramObject;

        private readonly IReadOnlyList<Guid> primaryIds;

        public IReadOnlyList<Guid> PrimaryIds => primaryIds;

        private readonly IReadOnlyList<Guid> secondaryIds;

        public IReadOnlyList<Guid> SecondaryIds => secondaryIds;
        #endregion Properties

        /// <summary>
        /// Stores the arguments as given, without null checks. A null list makes CreateRecord throw
        /// ArgumentNullException when it copies that list.
        /// </summary>
        public ObjectIdLists(FI6j diagramObject, IReadOnlyList<Guid> primaryIds, IReadOnlyList<Guid> secondaryIds)
        {
            this.diagramObject = diagramObject;
            this.primaryIds = primaryIds;
            this.secondaryIds = secondaryIds;
        }
        
        public AygU CreateRecord(GOad context)
        {
            return new AygU(context, new List<Guid>(PrimaryIds), new List<Guid>(SecondaryIds), DiagramObject.bORZ());
        }
    }
}
