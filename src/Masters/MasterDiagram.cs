/*
 * Keeps an ordered list of raised events, each built from this diagram and a name, that can be
 * looked up by id or name and removed or reordered by id. ObjectLocations maps an object's display
 * name to the diagram's bounds location recorded for it. When loading completes, checks on LmsG()
 * decide whether to add an OnLoad event and whether to pass UpdateObjectLocation as a callback to
 * SF0.C0xI.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using RFO;
using vxqL = global::Geometry.Vector2D;
using czA;
using iNq;
using ugr;
using Jm8;
using Rxx1;
using YJv;
using gxqi;
using Qwt;
using nF8;
using wxDc;

namespace Masters
{
    public class MasterDiagram : yFn.SFf
    {
        /// <summary>
        /// List order is the order GetRaisedEvents and GetRaisedEventNames return, and
        /// MoveRaisedEvent changes it.
        /// </summary>
        readonly List<IxRaisedEventInfo> raisedEvents;
        public Dictionary<string, vxqL> ObjectLocations;

        public MasterDiagram(Guid diagramObjectId, Guid ownerTreeNodeId)
            : base(diagramObjectId, ownerTreeNodeId)
        {
            raisedEvents = new List<IxRaisedEventInfo>();
            ObjectLocations = new Dictionary<string, vxqL>();
        }

        public IEnumerable<IxRaisedEventInfo> GetRaisedEvents() {
            return raisedEvents;
        }
        public IEnumerable<string> GetRaisedEventNames() {
            return raisedEvents.Select(info => info.Name);
        }

        public override string TypeName => FxDB.bJku(2338);

        public IxRaisedEventInfo GetRaisedEventById(Guid id)
        {
            return raisedEvents.FirstOrDefault(info => info.RaisedEventInfoId == id);
        }

        public IxRaisedEventInfo GetRaisedEventByName(string nm)
        {
            // Names are not kept unique, so the first match in list order wins; with no match the
            // default value is returned.
            return raisedEvents.FirstOrDefault(info => info.Name == nm);
        }

        protected override cxx5 DefaultStyle
        {
            get { return cxx5.fm4j; }
        }

        public void AddRaisedEvent(string str)
        {
            raisedEvents.Add(new IxRaisedEventInfo(this, str));
        }

        public void RemoveRaisedEvent(Guid id) {
            // Removes every entry with this id and does nothing when none matches.
            raisedEvents.RemoveAll(info => info.RaisedEventInfoId == id);
        }

        public void MoveRaisedEvent(Guid id, int delta) {
            // First throws when no event has this id.
            IxRaisedEventInfo raisedEvent = raisedEvents.First(info => info.RaisedEventInfoId == id);
            // With [a, b, c], moving b by 1 gives index 2; after removing b the list is [a, c],
            // and inserting at 2 gives [a, c, b].
            int index = raisedEvents.IndexOf(raisedEvent) + delta;
            if (Wgh.zgc.VT4j(raisedEvents, index))
            {
                raisedEvents.Remove(raisedEvent);
                raisedEvents.Insert(index, raisedEvent);
            }
        }

        public DzH GetOwnerMaster()
        {
            return VmMZ() as DzH;
        }

        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            if (LmsG() < lN7.rTbk)
            {
                jCaS().A01L(null, jCaS().Tree, 0, new IxEvent(jCaS().Vmsi(), IxEventType.OnLoad));
            }
            if (LmsG() < lN7.LTbc)
            {
                // UpdateObjectLocation calls GetOwnerMaster() again without a null check, so the
                // callback is only set up when an owner master exists.
                if (GetOwnerMaster() != null)
                {
                    SF0.C0xI(Diagram, new Callback<Pma>(o => UpdateObjectLocation(o)), true);
                }
            }
        }

        void UpdateObjectLocation(Pma o)
        {
            Diagram.Update(awv.Normal(o, false, false, false, true));
            Qxqy bounds = Diagram.Bounds;
            vxqL location = bounds.Location;
            ObjectLocations[o.DisplayName()] = location;
            // When the location is non-zero and the owner master is not in Background mode, every
            // object except those of one excluded type name is moved by the negated location.
            if (!location.IsZero())
            {
                if (GetOwnerMaster().qszY() != Quaratia.Platform.ObjectPersistanceContext.MasterMode.Background)
                {
                    qFa objects = Diagram.DiagramObjects;
                    foreach (oJ2 other in objects)
                    if (other.TypeName != FxDB.bJku(18186))
                    other.Move(-location, objects, false, false, true);
                }
            }
        }
    }
}
