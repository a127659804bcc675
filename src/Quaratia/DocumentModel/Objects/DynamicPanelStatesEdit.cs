/*
 * Records an undoable change to a dynamic panel's name and its ordered list of states, each state
 * paired with the name it should carry. Static factories build the target list for adding,
 * deleting, duplicating or renaming states and for renaming the panel. The constructor snapshots
 * the panel's current name and states so RollBack can restore them. Commit applies the new values
 * through ApplyNewValues and then reloads the target list from the panel. A repeater data edit
 * produced while the panel is locked is committed and rolled back together with it.
 */
using System.Collections.Generic;
using System.Linq;

using JetBrains.Annotations;

using MelsaVanLib.Edits;
using RepeaterDataEdits;
using Pair = ValueTypes.ValuePair<string, global::Quaratia.Diagram.Interface.PanelState>;
using State = global::Quaratia.Diagram.Interface.PanelState;

namespace Quaratia.DocumentModel.Objects
{
    public class DynamicPanelStatesEdit : CommandEditBase
    {
        private readonly string _initialName, _newName;
        /// <summary>
        /// Each pair is a name and a state. A null state, as GetAddNewPanelState builds, stands for
        /// a state that does not exist yet.
        /// </summary>
        private readonly List<Pair> _initialStates, _newStates;
        private readonly bool _shiftFiringEvents;
        /// <summary>
        /// Set only by a Commit made while the panel is locked. While it is null, the ?. calls in
        /// Commit and RollBack do nothing.
        /// </summary>
        private RepeaterDataEdit _repeaterDataEdit;

        private readonly DynamicPanel _panel;
        public DynamicPanel Panel => _panel;

        /// <summary>
        /// newStates is copied into a list at once. Lazy sequences from the factories are therefore
        /// read against the panel as it is now, before any Commit changes it.
        /// </summary>
        public DynamicPanelStatesEdit([NotNull]DynamicPanel panel, string newName, IEnumerable<Pair> newStates, bool shiftFiringEvents) : base(true)
        {
            _shiftFiringEvents = shiftFiringEvents;
            _panel = panel;
            _initialName = panel.Name;
            _initialStates = new List<Pair>();
            // Each state is stored with its current name, so RollBack restores the names as well
            // as the order.
            foreach(var state in panel.PanelStates) _initialStates.Add(new Pair(state.Name, state));

            _newName = newName;
            _newStates = new List<Pair>();
            foreach(var state in newStates) _newStates.Add(state);
        }

        /// <summary>
        /// Converts each First/Second pair into the pair type and delegates to the main
        /// constructor.
        /// </summary>
        public DynamicPanelStatesEdit([NotNull]DynamicPanel panel, string newName, IEnumerable<global::Quaratia.Utils.Pair<string, State>> newStates, bool shiftFiringEvents)
            : this(panel, newName, newStates.Select(state => new Pair(state.First, state.Second)), shiftFiringEvents)
        {
        }

        public static DynamicPanelStatesEdit GetAddNewPanelState(object panel)
        {
            var dp = (DynamicPanel)panel;
            var stateName = dp.GetNewStateName(null, null);
            // The new, still null state is appended after all existing ones.
            var newStates = dp.PanelStates.Select(state => new Pair(state.Name, state)).Concat(new[] { new Pair(stateName, null) });
            return new DynamicPanelStatesEdit((DynamicPanel)panel, ((DynamicPanel)panel).Name, newStates, false);
        }

        /// <summary>
        /// Needs at least one state, because the panel is taken from statesToDelete[0]. Any listed
        /// state that is not on that panel is simply absent from the panel's list and has no
        /// effect.
        /// </summary>
        public static DynamicPanelStatesEdit DeleteStates(params State[] statesToDelete)
        {
            var panel = statesToDelete[0].DynamicPanel;
            var panelStates = panel.PanelStates.Except(statesToDelete);
            var newStates = panelStates.Select(s => new Pair(s.Name, s));
            return new DynamicPanelStatesEdit(panel, panel.Name, newStates, false);
        }

        public static CommandEditBase DuplicateState(object statesToDuplicate, out int newStateIndex)
        {
            // Objects passed in are of type State
            var state = (State)statesToDuplicate;
            var panel = state.DynamicPanel;
            var index = panel.GetPanelStateIndex(state);
            var newStates = PanelFunctions.DynamicPanelStateInitData(panel).ToList();
            // The names of the panel's diagrams are passed to GetNewStateName when the copy is
            // named.
            var existingFullPanelDiagramNames = Wgh.zgc.jTqX(panel.PanelDiagrams.Select(a => a.Name));
            var duplicatedState = state.Duplicate(state.uCEn(), state.WCEd(), out var stateData);

            // Every repeater of the copied diagram may cache again, as build C's other duplicate
            // path (Bay.Uab) does after Duplicate.
            RepeaterFunctions.AllowEveryCache(duplicatedState.Diagram, true);
            // stateData is the copied annotation fragment; when it holds annotations, an edit links
            // it into the source state's annotation tree.
            CommandEditBase repeaterEdited = null;
            if (stateData != null && stateData.vTXh())
                repeaterEdited = lcK.ScS.ForInnerLink(state.StateDiagram, stateData, null);

            var newStateName = panel.GetNewStateName(existingFullPanelDiagramNames, null);
            // The copy goes directly after its source. For example, duplicating the state at index
            // 2 gives newStateIndex 3, and the state that was at 3 moves to 4.
            newStateIndex = index + 1;
            newStates.Insert(newStateIndex, new Pair(newStateName, duplicatedState));
            var edit = new DynamicPanelStatesEdit(panel, panel.Name, newStates, false);
            // If there is no annotation edit, the plain state edit is returned.
            if (repeaterEdited == null) return edit;
            // The annotation edit is grouped with the state edit so both are undone together.
            var groupEdit = new gcD.wce(new CommandEditBase[] { edit });
            groupEdit.Add(repeaterEdited);
            return groupEdit;
        }

        public static CommandEditBase GetPanelNameChange(object panelObject, object nameObject)
        {
            string newName = (string) nameObject;
            // An unchanged name produces no edit (null). Otherwise the states are passed through
            // as they are.
            if (((DynamicPanel)panelObject).Name == newName) return null;
            return new DynamicPanelStatesEdit((DynamicPanel)panelObject, newName, PanelFunctions.DynamicPanelStateInitData(panelObject), false);
        }

        public static CommandEditBase GetPanelStateNameChange([NotNull] object stateObject, [NotNull] object nameObject)
        {
            var state = (State) stateObject;
            var newName = (string) nameObject;
            if (state.Name == newName) return null;
            // Whitespace-only names are rejected. For example, "  " trims to "" and returns null.
            if (newName == null || string.IsNullOrWhiteSpace(newName.Trim())) return null;
            return new DynamicPanelStatesEdit(state.DynamicPanel, state.DynamicPanel.Name, StateDataForNameChangeEnumerator(state, newName), false);
        }

        /// <summary>
        /// This is lazy and only runs when the constructor copies it. It changes the name of the
        /// matching state alone and keeps the order.
        /// </summary>
        private static IEnumerable<Pair> StateDataForNameChangeEnumerator(State state, string newName)
        {
            foreach(var panelState in state.DynamicPanel.PanelStates)
            {
                if(panelState == state) yield return new Pair(newName, state);
                else yield return new Pair(panelState.Name, panelState);
            }
        }

        public override void Commit()
        {
            _panel.Name = _newName;
            // The last argument is true only when the panel is locked and shiftFiringEvents is
            // false.
            _panel.ApplyNewValues(_newStates, out var repeaterDataEdit, !_shiftFiringEvents && ArePanelsLocked());
            if (ArePanelsLocked()) _repeaterDataEdit = repeaterDataEdit;

            // The target list is reloaded from the panel's actual states, so a later Commit reuses
            // the states created by this one instead of null placeholders.
            _newStates.Clear();
            foreach(var state in _panel.PanelStates) _newStates.Add(new Pair(state.Name, state));
            _repeaterDataEdit?.Commit();

            InvalidateRepeaterDataEditModel();
            base.Commit();
        }

        public override void RollBack()
        {
            _panel.Name = _initialName;
            // RollBack always passes false and ignores the repeater edit it returns. The stored
            // one from Commit is rolled back instead.
            _panel.ApplyNewValues(_initialStates, out _, false);
            _repeaterDataEdit?.RollBack();
            InvalidateRepeaterDataEditModel();
            base.RollBack();
        }

        /// <summary>
        /// True while the edited panel is locked (a locked object is not selected after undo or
        /// redo, so YCYr leaves it out).
        /// </summary>
        private bool ArePanelsLocked()
        {
            return _panel.IsLocked;
        }

        private void InvalidateRepeaterDataEditModel()
        {
            var repeaterData = Panel.Data;
            repeaterData?.KTLu();
        }

        public IEnumerable<State> RenamedStates()
        {
            var initialNames = _initialStates.ToDictionary(pair => pair.Second, pair => pair.First);
            foreach(var pair in _newStates.Where(pair => pair.Second != null))
            {
                // States missing from the initial snapshot, such as new or duplicated ones, are
                // skipped, and so are states whose initial name was null. A state renamed from "A"
                // to "B" is yielded.
                if (!initialNames.TryGetValue(pair.Second, out var initialName) || initialName == null) continue;
                if (pair.First != initialName) yield return pair.Second;
            }
        }

        public override IEnumerable<YJv.oJ2> YCYr()
        {
            if(!ArePanelsLocked()) yield return _panel;
        }

        public override IEnumerable<gzw.qzn> EditedOuterObjects
        {
            get
            {
                // The result of the panel's Vmsi comes first, followed by every state reported by
                // RenamedStates.
                yield return _panel.Vmsi();
                foreach(var state in RenamedStates()) yield return state;
            }
        }
    }
}
