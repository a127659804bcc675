using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Newtonsoft.Json.Linq;
using ModelObject = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
    [System.Diagnostics.DebuggerDisplay("{GetType().Name} {Description}")]
    public abstract class IxAction : ModelObject
    {
        // The shared filter list that actions add their own names to (IxFireEventsAction.Filter);
        // its entries are not known in this tree, so it starts empty rather than null.
        public static readonly string[] ActionTypes = new string[0];

        private IFe.lFK _ixMap;
        private CF6.oFZ _thisIdentifier;
        protected bool declarationsCollected;

        public IFe.lFK IxMap
        {
            get { return _ixMap; }
            set
            {
                if (_ixMap == value)
                    return;

                // The handler is detached from the old map before switching and attached to the
                // new one only after the manual call below. That call syncs ThisObject to the new
                // map's object (or clears it on null) without waiting for that map to raise its
                // event.
                if(_ixMap != null) _ixMap.MemberDiagramObjectReferenceChanged -= IxMap_MappedObjectChanged;
                _ixMap = value;
                var newObj = _ixMap == null ? null : _ixMap.MemberDiagramObjectReference;
                IxMap_MappedObjectChanged(this, new S2p.ValueEventArgs<uJ0.ILifeCycleItem>(newObj));
                if(_ixMap != null) _ixMap.MemberDiagramObjectReferenceChanged += IxMap_MappedObjectChanged;
            }
        }

        public virtual bool CausesRepeaterRefresh { get { return false; } }
        public virtual List<CF6.oFZ> RefreshedRepeaters { get { return null; } }

        protected IxAction(gzw.qzn hfile) : base(hfile)
        {}

        protected IxAction(gzw.qzn hfile, Guid id)
            : base(hfile, id)
        {}

        public string Description
        {
            // The first commit also turned HTML into text here; no such converter is in this tree.
            get { return RemoveDisplayInfoMarkup(EditorText); }
        }

        public virtual string EditorText { get { return ""; } }

        public virtual String DisplayName { get { return IxConstants.Localize(TypeName); } }

        public virtual bool CanHaveMultipleInfos { get { return false; } }

        public virtual bool SupportsToggle(CF6.oFZ repeater) { return false; }

        public int InfoCounts
        {
            get { return GetActionInfos().Count(); }
        }

        public virtual IEnumerable<ActionInfo> GetActionInfos()
        {
            // The default yields exactly one placeholder info, whose id is derived from this
            // action's id with offset 0, so InfoCounts is 1 unless overridden.
            yield return new DummyActionInfo(Vmsi(), BaseTargetId(0));
        }

        public virtual ModelObject GetTargetExprRoot()
        {
            return null;
        }

        public virtual void UpdateRelativePatherHierarchy(Guid parentId, bool ancestorsChanged = false)
        {
            if (!ancestorsChanged)
                OnActionChanged();
        }

        public virtual CF6.oFZ GetRepeater(Guid id)
        {
            return null;
        }

        public virtual Guid GetRepeaterId(CF6.oFZ repeater)
        {
            return Guid.Empty;
        }

        public virtual void UpdateRepeater(CF6.oFZ oldOption, CF6.oFZ newOption)
        {
        }

        public virtual void RemoveRepeater(CF6.oFZ repeater)
        {
        }

        /// <summary>The widget paths this action targets; an action without targets has none.</summary>
        public virtual IEnumerable<CF6.oFZ> GetDiagramObjectPaths()
        {
            return Enumerable.Empty<CF6.oFZ>();
        }

        public virtual bool ContainsPath(CF6.oFZ path)
        {
            return GetDiagramObjectPaths().Contains(path);
        }

        public virtual void ReplacePath(CF6.oFZ oldPath, CF6.oFZ newPath)
        {
        }

        public virtual CF6.oFZ GetPathFromInfoId(Guid id)
        {
            return null;
        }

        public virtual Guid GetInfoIdFromPath(CF6.oFZ path)
        {
            return Guid.Empty;
        }

        /// <summary>
        /// Drops the target of the info with the given id (ReplacePath with no new path only
        /// removes the old one); an action without targets has nothing to drop.
        /// </summary>
        public virtual void DeleteActionInfo(Guid infoId, bool removeEmptyParents = false)
        {
            var path = GetPathFromInfoId(infoId);
            if (path != null) ReplacePath(path, null);
        }

        /// <summary>
        /// Adds a target for the owner itself and returns its info; an action without targets
        /// returns its one info.
        /// </summary>
        public virtual ModelObject AddActionInfoWithDummyPath()
        {
            return GetActionInfos().FirstOrDefault();
        }

        /// <summary>
        /// Called when the data set of the repeater this action works on is replaced (the widget's
        /// UpdateDataSetActions, or a copied action taking its source's data set).
        /// </summary>
        public virtual void UpdateDataSet(UJo.BJY dataSet)
        {
        }

        protected Guid BaseTargetId(int offset)
        {
            return GenId(EmsJ(), offset);
        }

        public static Guid GenId(Guid parent, int offset)
        {
            var str = parent.ToString();
            string id = offset.ToString() + offset.ToString() + offset.ToString();
            // Replaces the first id.Length characters of the parent's string form with the offset
            // digit-string repeated three times, keeping the rest. Example: offset 1 gives "111",
            // so a parent of "abcdef12-..." becomes "111def12-...". Offset 12 gives "121212",
            // which replaces six characters. The result always has the same length, so it parses
            // as long as the prefix stays within the leading hex block.
            return new Guid(id + str.Substring(id.Length));
        }

        public (string, string, string) DefaultDisplayInfo
        {
            get { return (string.Empty, string.Empty, Description); }
        }

        public virtual (string , string, string) GetDisplayInfo(Guid id)
        {
            return DefaultDisplayInfo;
        }

        /// <summary>
        /// The display info header without the markers that GetDisplayInfo puts around the target's
        /// name (so the row shows it highlighted); the name itself stays.
        /// </summary>
        public static string RemoveDisplayInfoMarkup(string text)
        {
            return text.Replace(StringTable.Get(340028), "").Replace(StringTable.Get(340038), "");
        }

        public virtual String Description2(ActionInfo targetId)
        {
            return "";
        }

        public override string TypeName { get { return "IxAction"; } }
        public virtual void CreateRepeaterToggleActions(UJo.BJY dataSet)
        {
        }

        public Dictionary<string, double> Durations { get; set; }
        protected virtual IEnumerable<string> Filter
        {
            get { return Enumerable.Empty<string>(); }
        }

        public bool PassesFilter(string type)
        {
            return Filter.Contains(type);
        }

        private bool _actionChangedSuspended = false;
        private bool? _pendingFire = null;
        public bool ActionChangedSuspended 
        { 
            get { return _actionChangedSuspended; }
            set
            {
                if(value != _actionChangedSuspended)
                {
                    _actionChangedSuspended = value;
                    // Resuming fires a single ActionChanged for any number of changes that were
                    // held back while suspended.
                    if(!value && _pendingFire == true)
                    {
                        OnActionChanged();
                    }
                }
            }
        }

        public IDisposable TrapActionChanged(bool? doFire = null)
        {
            Action<bool> set = val =>
            {
                this.ActionChangedSuspended = val;
                // _pendingFire is reset after ActionChangedSuspended is set. So when the scope
                // ends, the setter first sees the pending value captured while suspended, fires if
                // it is true, and only then clears it to null. Passing doFire = false keeps
                // OnActionChanged from recording a pending fire, which drops the change events
                // raised inside the scope.
                _pendingFire = this.ActionChangedSuspended ? doFire : null;
            };
            // A scope opened while already suspended changes nothing (as A's dVSP.QVS4 with the
            // current flag, ToolBoxPanel.DeferTruncation), so the outer scope's pending fire stays.
            if (this.ActionChangedSuspended)
                return null;
            set(true);
            return Quaratia.Utilities.ScopedValue.Restore(set, false);
        }

        private rVz.qVm _actionChangedEvents = new rVz.qVm();

        public  void OnActionChanged()
        {
            if (ActionChangedSuspended)
            {
                // Only the first suppressed change is recorded, and only when no explicit doFire
                // value was given. An explicit false from TrapActionChanged is never
                // overwritten here.
                if(_pendingFire == null)
                    _pendingFire = true;
                return;
            }

            _actionChangedEvents.Raise(this, EventArgs.Empty);
        }        

        public event EventHandler ActionChanged
        {
            add 
            {
                // The second argument passed to Add is true for every subscriber added through
                // this event.
                _actionChangedEvents.Add(value, true);
            }
            remove 
            { 
                _actionChangedEvents.Remove(value); 
            }
        }
        
        protected void IxMap_MappedObjectChanged(object sender, S2p.ValueEventArgs<uJ0.ILifeCycleItem> e)
        {
            // Assigning ThisObject and running OnIxMapMappedObject can both cause change
            // notifications. These are held back for the scope and released as at most one event
            // when it is disposed.
            using (TrapActionChanged())
            {
                ThisObject = e.Value as YJv.oJ2;
                var mappedObject = e.Value as YJv.oJ2;
                // The hook runs only after CollectDeclarations has completed, and only for a
                // mapped object whose ActualTypeName is not listed in Filter. A null or
                // non-PageObject value skips it.
                if (declarationsCollected && mappedObject != null && !this.PassesFilter(mappedObject.ActualTypeName))
                {                    
                    OnIxMapMappedObject();
                }
            }
            
        }

        protected virtual void OnIxMapMappedObject()
        {

        }

        /// <summary>
        /// Hook for actions that hold widget references: an override drops the ones that no
        /// longer resolve (IxScrollToWidgetAction clears a broken target path) and then calls
        /// this base, which holds no references of its own and does nothing.
        /// </summary>
        protected virtual void ValidateReferences()
        {
        }

        public virtual YJv.oJ2 ThisObject
        {
            get
            {
                var p = _thisIdentifier;
                return p == null ? null : p.j0JW(null);
            }
            protected set
            {
                if (value == null)
                    _thisIdentifier = new CF6.oFZ(Vmsi(), null, null, default(Guid));
                else
                {
                    var vars = new List<Guid>();
                    zYA.yYH dp = value.v0TC();
                    // When the object sits inside a repeater, the repeater id is recorded so the
                    // reference can resolve against the repeated item.
                    if (dp != null && dp.Repeater != null) vars.Add(dp.Repeater.EmsJ());
                    _thisIdentifier = new CF6.oFZ(value.Vmsi(), new List<Guid>(), vars, value.EmsJ());
                }
            }
        }

        public CF6.oFZ GetActualPath(CF6.oFZ reference)
        {
            return reference.f0Jl() ? _thisIdentifier : reference;
        }

        public YJv.oJ2 ResolveTarget(CF6.oFZ reference)
        {
            return reference.f0Jl() ? ThisObject : reference.j0JW(null);
        }

        public UJo.BJY DataSet
        {
            get
            {
                // IxMap must be set before reading DataSet, because the null map is not checked
                // here.
                var mappedObject = IxMap.MemberDiagramObjectReference as YJv.oJ2;
                if (mappedObject == null)
                    return null;
                zYA.yYH info = mappedObject.v0TC();
                // Dynamic parts supply the enclosing repeater. Without them, the mapped object
                // itself is used if it is a Repeater. Both paths yield null data when neither
                // applies.
                YJv.oJ2 repeater = info != null ? info.Repeater : mappedObject as Repeater;
                return repeater != null ? repeater.Data : null;
            }
        }

        public IxEvent GetIxEvent()
        {
            var ixMap = IxMap;
            return ixMap == null ? null : ixMap.G0qX(this);
        }

        public IxCase GetIxCase()
        {
            var ixMap = IxMap;
            return ixMap == null ? null : ixMap.L0qA(this);
        }

        public virtual IEnumerable<CF6.oFZ> GetReferencedRepeaters()
        {            
            return Enumerable.Empty<CF6.oFZ>();
        }

        public virtual SpecialWidgets SpecialWidgets { get { return SpecialWidgets.None; } }
        public virtual Quaratia.Platform.Containers SpecialSelectable { get { return Quaratia.Platform.Containers.None; } }

        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            this.declarationsCollected = true;
            // This once also called GetTargetExprRoot for files older than the MultipleActionInfos
            // format version; that version is not known in this tree, and no action overrides it.
        }
    }
}
