/*
 * Exposes the settings of a set-panel-state action as getters, setters and properties, most of
 * which pass aOsL() to the matching method on the object returned by njNu(). The panel's states
 * and four special targets (Next, Previous, Current and Value) share one index space.
 * GetStateNames lists that space in order, and GetStateIndex and SetStateIndex translate between
 * positions in it and the stored setting. TFw3 builds the position-to-id map that those two
 * methods read, so it must run before either is called.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;

namespace PanelStateActions
{
    public class SetPanelStateActionModel : kAu.dAH<Quaratia.DocumentModel.Interaction.IxSetPanelStateAction>
    {
		/// <summary>
		/// The order is fixed. Positions 0 to n-1 are the panel's states in PanelDiagrams order,
		/// the same order TFw3 numbers them in. Positions n to n+3 are the Next, Previous, Current
		/// and Value labels, where GetStateIndex and SetStateIndex expect them. DiagramObject must
		/// be a DynamicPanel, or the cast throws.
		/// </summary>
		public IEnumerable<string> GetStateNames() {
			foreach (var diagram in ((Quaratia.DocumentModel.Objects.DynamicPanel)base.DiagramObject).PanelDiagrams)
				yield return diagram.Name;
			yield return Quaratia.DocumentModel.Interaction.SetStateTypeFunctions.GetDisplaySting(Quaratia.DocumentModel.Interaction.SetStateType.Next);
			yield return Quaratia.DocumentModel.Interaction.SetStateTypeFunctions.GetDisplaySting(Quaratia.DocumentModel.Interaction.SetStateType.Previous);
			yield return Quaratia.DocumentModel.Interaction.SetStateTypeFunctions.GetDisplaySting(Quaratia.DocumentModel.Interaction.SetStateType.Current);
			yield return Quaratia.DocumentModel.Interaction.SetStateTypeFunctions.GetDisplaySting(Quaratia.DocumentModel.Interaction.SetStateType.Value);
		}

		/// <summary>
		/// Maps a list position to the id of the panel state at that position, with keys running
		/// from 0 to n-1 without gaps. Only TFw3 fills it, and only for a DynamicPanel.
		/// </summary>
		private hdO.ydF<int, Guid> stateIdsByIndex;

        /// <summary>
        /// Example with three states: a stored Next gives 3, Previous gives 4, Current gives 5 and
        /// Value gives 6.
        /// </summary>
        public int GetStateIndex()
        {
			int count = stateIdsByIndex.Count;
			Quaratia.DocumentModel.Interaction.SetStateType stateType = njNu().GetStateType(aOsL());
			if (stateType == Quaratia.DocumentModel.Interaction.SetStateType.Next)
				return count;
			if (stateType == Quaratia.DocumentModel.Interaction.SetStateType.Previous)
				return count + 1;
			if (stateType == Quaratia.DocumentModel.Interaction.SetStateType.Current)
				return count + 2;
			if (stateType == Quaratia.DocumentModel.Interaction.SetStateType.Value)
				return count + 3;
			// Reached only when the stored type is none of the four special ones, so the index of
			// the concrete state comes from the stored setting itself.
			return njNu().GetStateIndex(aOsL());
		}

        public void SetStateIndex(int index)
        {
			int count = stateIdsByIndex.Count;
			// The special positions are tested first. With three states, 3 sets Next, 4 sets
			// Previous, 5 sets Current and 6 sets Value.
			if (index == count)
			{
                njNu().SetPanelPathToStateType(aOsL(), Quaratia.DocumentModel.Interaction.SetStateType.Next);
                return;
			}
			if (index == count + 1)
			{
                njNu().SetPanelPathToStateType(aOsL(), Quaratia.DocumentModel.Interaction.SetStateType.Previous);
                return;
			}
			if (index == count + 2)
			{
                njNu().SetPanelPathToStateType(aOsL(), Quaratia.DocumentModel.Interaction.SetStateType.Current);
                return;
			}
			if (index == count + 3)
			{
                njNu().SetPanelPathToStateType(aOsL(), Quaratia.DocumentModel.Interaction.SetStateType.Value);
                return;
			}
			// Any index outside both ranges, such as -1 or n+4, returns here and leaves the
			// setting unchanged.
			if (!stateIdsByIndex.ContainsKey(index)) return;
			Guid stateId = stateIdsByIndex[index];
            // A concrete state is stored by its id, not by its position in the list.
            njNu().SetPanelPathToDiagramAssociation(aOsL(), stateId);
		}

        public string GetStateText() => njNu().GetStateText(aOsL());

        public Q98.Q9a GetStateScope() => njNu().GetStateScope(aOsL());

		/// <summary>
		/// The value text and its scope are written together in one call, but they are read back
		/// separately through GetStateText and GetStateScope.
		/// </summary>
		public void SetStateValue(string value, Q98.Q9a scope)
		{
			njNu().SetStateValue(aOsL(), value, scope);
		}

        /// <summary>
        /// Easing and animation settings cross this class as the integer values of their enums, and
        /// the setters cast the int back to the enum type.
        /// </summary>
        public int GetEnterEasing() => (int)njNu().GetEnterEasing(aOsL());

        public void SetEnterEasing(int easing)
        {
		    njNu().SetEnterEasing(aOsL(), (Quaratia.DocumentModel.Expressions.FadeEasingType)easing);
        }

        public int GetEnterAnimation() => (int)njNu().GetEnterAnimation(aOsL());

        public void SetEnterAnimation(int animation)
		{
			njNu().SetEnterAnimation(aOsL(), (Quaratia.DocumentModel.Expressions.AnimationEasing)animation);
		}

        public double GetEnterDuration() => njNu().GetEnterDuration(aOsL());

        public void SetEnterDuration(double duration)
        {
		    njNu().SetEnterDuration(aOsL(), duration);
        }

        public int GetExitEasing() => (int)njNu().GetExitEasing(aOsL());

        public void SetExitEasing(int easing)
        {
		    njNu().SetExitEasing(aOsL(), (Quaratia.DocumentModel.Expressions.FadeEasingType)easing);
        }

        public int GetExitAnimation() => (int)njNu().GetExitAnimation(aOsL());

        public void SetExitAnimation(int animation)
		    {
			    njNu().SetExitAnimation(aOsL(), (Quaratia.DocumentModel.Expressions.AnimationEasing)animation);
		    }

        public double GetExitDuration() => njNu().GetExitDuration(aOsL());

        public void SetExitDuration(double duration)
		{
			njNu().SetExitDuration(aOsL(), duration);
		}

        public bool GetLoop() => njNu().GetLoop(aOsL());

        public void SetLoop(bool loop)
		{
            njNu().SetLoop(aOsL(), loop);
		}

        public bool Repeat
        {
            get => njNu().GetRepeat(aOsL());
            set => njNu().SetRepeat(aOsL(), value);
        }

        public double GetRepeatInterval() => njNu().GetRepeatInterval(aOsL());

        public void SetRepeatInterval(double interval)
        {
		    njNu().SetRepeatInterval(aOsL(), interval);
        }

        public bool GetRepeatSkipFirst() => njNu().GetRepeatSkipFirst(aOsL());

        public void SetRepeatSkipFirst(bool skipFirst)
        {
		    njNu().SetRepeatSkipFirst(aOsL(), skipFirst);
        }

        public bool GetShowWhenSet() => njNu().GetShowWhenSet(aOsL());

        public void SetShowWhenSet(bool showWhenSet)
        {
		    njNu().SetShowWhenSet(aOsL(), showWhenSet);
        }

        public bool GetCompress() => njNu().GetCompress(aOsL());

        public void SetCompress(bool compress)
        {
		    njNu().SetCompress(aOsL(), compress);
        }

        public int GetCompressEasing() => (int) njNu().GetCompressEasing(aOsL());
        public void SetCompressEasing(int easing) {
			njNu().SetCompressEasing(aOsL(), (Quaratia.DocumentModel.Expressions.AnimationEasing)easing);
		}

        public double GetCompressDuration()=>njNu().GetCompressDuration(aOsL());

        public void SetCompressDuration(double duration) {
			njNu().SetCompressDuration(aOsL(), duration);
		}

        public bool Vertical
        {
            get => njNu().GetVertical(aOsL());
            set => njNu().SetVertical(aOsL(), value);
        }

        public Quaratia.DocumentModel.Interaction.CompressDistance GetCompressDistanceType() => njNu().GetCompressDistanceType(aOsL());

        public void SetCompressDistanceType(Quaratia.DocumentModel.Interaction.CompressDistance distanceType) {
			njNu().SetCompressDistanceType(aOsL(), distanceType);
		}

		/// <summary>
		/// The text and its scope are written together, but they are read back separately through
		/// GetCustomCompressText and GetCustomCompressScope.
		/// </summary>
		public void SetCustomCompressValue(string value, Q98.Q9a scope)
		{
			njNu().SetCustomCompressValue(aOsL(), value, scope);
		}

        public Q98.Q9a GetCustomCompressScope() => njNu().GetCustomCompressScope(aOsL());

        public string GetCustomCompressText() => njNu().GetCustomCompressText(aOsL());

        /// <summary>
        /// When Action is null this returns at once, and base.TFw3 is not called either. For a
        /// DynamicPanel it replaces the map with a fresh one. For any other object the existing map
        /// is left as it was.
        /// </summary>
        protected override void TFw3() {
            if (base.Action == null)
                return;
            if (base.DiagramObject is Quaratia.DocumentModel.Objects.DynamicPanel)
            {
                this.stateIdsByIndex = new hdO.ydF<int, System.Guid>();
                var index = 0;
                foreach (var i in ((Quaratia.DocumentModel.Objects.DynamicPanel)base.DiagramObject).PanelDiagrams)
                    {
                        // The key is the running position, so each id lands at the same position
                        // its name has in GetStateNames.
                        this.stateIdsByIndex.Add(index, i.EmsJ());
                        index += 1;
                    }
            }

            // Called only after the map is rebuilt, or when the object is not a DynamicPanel.
            base.TFw3();
        }

        public SetPanelStateActionModel()
        {
	        Lraj.eraw.uYtZJ6();
        }
    }
}
