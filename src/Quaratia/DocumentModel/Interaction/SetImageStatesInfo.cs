using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Contains set image information for each supported image state of a set image action.
    /// </summary>
    public partial class SetImageStatesInfo : ActionInfo
    {
        /// <summary>
        /// Only these three states get an entry in _stateInfos, in this order; every other method
        /// reads states from that dictionary.
        /// </summary>
        public static readonly IEnumerable<IxStyleState> AllSupportedStates = new IxStyleState[]
            {
                Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal,
                Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver,
                Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown
            };

        readonly Dictionary<IxStyleState, SetImageStateInfo> _stateInfos;

        public override string TypeName { get { return "Action"; } }

        public SetImageStatesInfo(gzw.qzn context) : base(context)
        {
            this._stateInfos = new Dictionary<IxStyleState, SetImageStateInfo>();
            InitializeStates();
        }

        public SetImageStatesInfo(gzw.qzn context, Guid actionId) : base(context, actionId)
        {
            _stateInfos = new Dictionary<IxStyleState, SetImageStateInfo>();
            InitializeStates();
        }

        /// <summary>
        /// Fills one entry per supported state, so GetSetImageStateInfo for Normal, MouseOver or MouseDown
        /// always finds a key; Selected and Disabled are never added and would throw
        /// KeyNotFoundException.
        /// </summary>
        private void InitializeStates()
        {
            foreach (var st in AllSupportedStates)
            {
                this._stateInfos[st] = new SetImageStateInfo(Vmsi(), st);
            }
        }

        /// <summary>
        /// Returns a fresh dictionary holding only states that have an image, so callers can change
        /// it without touching _stateInfos.
        /// </summary>
        public Dictionary<IxStyleState, SetImageStateInfo> GetAllActualStates()
        {
            return this._stateInfos.Where(pair => !pair.Value.IsEmpty()).ToDictionary(p => p.Key, p => p.Value);
        }

        public SetImageStateInfo GetSetImageStateInfo(IxStyleState state)
        {
            return this._stateInfos[state];
        }
    }
}
