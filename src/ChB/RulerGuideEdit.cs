/*
 * Records enough about ruler guides to apply and reverse one add, remove, move, lock or unlock,
 * with the work chosen by EditType. Each constructor captures the data for its kind of edit: a
 * guide-to-value list for moves, a ruler pair with guide infos for adds, or a guide list for lock
 * changes. Commit applies the change and RollBack reverses it from the values captured at
 * construction or on the first commit. Both finish by calling the base class.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Edit;
using CoordRuler = BYW.RulerGuideSpecification;
using GuideInfo = rYS.RulerGuideInfo;
using RulerGuide = TYi.RulerGuide;

namespace ChB
{
    /// <summary>
    /// Adds, moves, locks, unlocks or deletes ruler guides
    /// </summary>
    public class RulerGuideEdit : MelsaVanLib.Edits.CommandEditBase
    {
        /// <summary>
        /// Picks the branch both Commit and RollBack take, so it has to match the constructor used:
        /// Add needs the ruler constructor, Move the value-pair one, Lock and UnLock the guide-list
        /// one, and Remove needs Guides, which both of those last two constructors fill.
        /// </summary>
        private RulerGuideEditType EditType { get; }

        /// <summary>
        /// Set only by the ruler constructor; receives the guides whose info reports IsGlobal(),
        /// while SecondaryRuler receives the rest.
        /// </summary>
        private CoordRuler PrimaryRuler { get; }

        private CoordRuler SecondaryRuler { get; }

        private List<GuideInfo> PrimaryGuideInfos { get; }

        private List<GuideInfo> SecondaryGuideInfos { get; }

        /// <summary>
        /// Filled on the first Add commit and kept afterwards, so RollBack removes, and any later
        /// Commit reinserts, these same guide objects rather than creating new ones.
        /// </summary>
        private List<RulerGuide> AddedPrimaryGuides { get; set; }

        private List<RulerGuide> AddedSecondaryGuides { get; set; }

        /// <summary>
        /// Primary guides effected in this edit
        /// </summary>
        public List<RulerGuide> Guides { get; set; }

        /// <summary>
        /// Each guide's Value as it was at construction, before any Commit, so RollBack for Move
        /// can restore it.
        /// </summary>
        private List<ValueTypes.ValuePair<RulerGuide, int>> OriginalValues { get; }

        private List<ValueTypes.ValuePair<RulerGuide, int>> NewValues { get; }

        /// <summary>
        /// Each guide's Locked flag at construction; RollBack for both Lock and UnLock restores
        /// these instead of inverting the change.
        /// </summary>
        private List<ValueTypes.ValuePair<RulerGuide, bool>> OriginalLocks { get; }

        /// <summary>
        /// Creates a new edit object for changes to RulerGuides, one that cares about changes in index
        /// </summary>
        /// <param name="editType">The operation type</param>
        /// <param name="newValues">The guides with their new values</param>
        public RulerGuideEdit(RulerGuideEditType editType, IEnumerable<ValueTypes.ValuePair<RulerGuide, int>> newValues)
            : base(true)
        {
            EditType = editType;
            // The new values stay as given; the loop below reads each guide's current Value as its
            // original. For example, a pair (guide at 120, 200) stores 120 here, so Commit sets
            // 200 and RollBack sets 120 again.
            NewValues = new List<ValueTypes.ValuePair<RulerGuide, int>>(newValues);
            OriginalValues = new List<ValueTypes.ValuePair<RulerGuide, int>>();
            Guides = new List<RulerGuide>();
            foreach (ValueTypes.ValuePair<RulerGuide, int> item in newValues)
            {
                OriginalValues.Add(new ValueTypes.ValuePair<RulerGuide, int>(item.First, item.First.Value));
                Guides.Add(item.First);
            }
        }

        /// <summary>
        /// Creates a new edit object for adding RulerGuides to a pair of rulers
        /// </summary>
        /// <param name="editType">The operation type</param>
        /// <param name="primaryRuler">The ruler receiving the primary guides</param>
        /// <param name="secondaryRuler">The ruler receiving the other guides</param>
        /// <param name="guideInfos">The guides to add</param>
        public RulerGuideEdit(RulerGuideEditType editType, CoordRuler primaryRuler, CoordRuler secondaryRuler, IEnumerable<GuideInfo> guideInfos)
            : base(true)
        {
            EditType = editType;
            PrimaryRuler = primaryRuler;
            SecondaryRuler = secondaryRuler;
            // Splits the infos with the IsGlobal() predicate: matching infos go to the primary
            // list and the rest, through the negated predicate, to the secondary one.
            PrimaryGuideInfos = new List<GuideInfo>(Wgh.zgc.bTuF(guideInfos, guideInfo => guideInfo.IsGlobal()));
            SecondaryGuideInfos = new List<GuideInfo>(Wgh.zgc.bTuF(guideInfos, guideInfo => !guideInfo.IsGlobal()));
        }

        /// <summary>
        /// Creates a new edit object for changes to RulerGuides, one that cares about changes in locked status
        /// </summary>
        /// <param name="editType">The operation type</param>
        /// <param name="guides">The guides being changed</param>
        public RulerGuideEdit(RulerGuideEditType editType, IEnumerable<RulerGuide> guides)
            : base(true)
        {
            EditType = editType;
            Guides = new List<RulerGuide>(guides);
            OriginalLocks = new List<ValueTypes.ValuePair<RulerGuide, bool>>();
            foreach (RulerGuide item in guides)
            {
                OriginalLocks.Add(new ValueTypes.ValuePair<RulerGuide, bool>(item, item.Locked));
            }
        }

        /// <summary>
        /// Commits any changes made since the edit was created or rolled back to its state.
        /// </summary>
        public override void Commit()
        {
            switch (EditType)
            {
                case RulerGuideEditType.Remove:
                    {
                        foreach (RulerGuide guide in Guides)
                        {
                            guide.GetCollection().RemoveRulerGuide(guide);
                        }
                        break;
                    }
                case RulerGuideEditType.Add:
                    {
                        // Guides is null only before the first commit of an edit built by the
                        // ruler constructor, since that constructor never sets it. So the first
                        // commit creates the guides and every later commit reinserts them. For
                        // example, two global infos and one other give a Guides list of three,
                        // with the two primary guides first.
                        if (Guides == null)
                        {
                            Guides = new List<RulerGuide>();
                            AddedPrimaryGuides = new List<RulerGuide>();
                            AddedSecondaryGuides = new List<RulerGuide>();
                            // A ruler is only asked to create guides when its info list is
                            // non-empty; otherwise its Added list stays empty.
                            if (PrimaryGuideInfos.Count > 0)
                            {
                                AddedPrimaryGuides = new List<RulerGuide>(PrimaryRuler.CreateAndAddRulerGuides(PrimaryGuideInfos));
                                Guides.AddRange(AddedPrimaryGuides);
                            }
                            if (SecondaryGuideInfos.Count > 0)
                            {
                                AddedSecondaryGuides = new List<RulerGuide>(SecondaryRuler.CreateAndAddRulerGuides(SecondaryGuideInfos));
                                Guides.AddRange(AddedSecondaryGuides);
                            }
                        }
                        else
                        {
                            // Redo path after a RollBack: the guides created on the first commit
                            // go back onto their rulers.
                            if (AddedPrimaryGuides.Count > 0)
                            {
                                PrimaryRuler.InsertRulerGuides(AddedPrimaryGuides);
                            }
                            if (AddedSecondaryGuides.Count > 0)
                            {
                                SecondaryRuler.InsertRulerGuides(AddedSecondaryGuides);
                            }
                        }
                        break;
                    }
                case RulerGuideEditType.Move:
                    {
                        foreach (ValueTypes.ValuePair<RulerGuide, int> item in NewValues)
                        {
                            // Sets each guide to the value paired with it at construction.
                            item.First.Value = item.Second;
                        }
                        break;
                    }
                case RulerGuideEditType.Lock:
                    {
                        foreach (RulerGuide guide2 in Guides)
                        {
                            guide2.Locked = true;
                        }
                        break;
                    }
                case RulerGuideEditType.UnLock:
                    {
                        foreach (RulerGuide guide3 in Guides)
                        {
                            guide3.Locked = false;
                        }
                        break;
                    }
            }
            // The base class runs only after the guide changes above are done.
            base.Commit();
        }

        /// <summary>
        /// Undoes any changes made since the edit was created or last committed or rolled back.
        /// </summary>
        public override void RollBack()
        {
            switch (EditType)
            {
                case RulerGuideEditType.Add:
                    {
                        // Relies on an earlier Commit, because the Added lists are only created
                        // there; each ruler takes back exactly the guides it received.
                        if (AddedPrimaryGuides.Count > 0)
                        {
                            PrimaryRuler.RemoveRulerGuides(AddedPrimaryGuides);
                        }
                        if (AddedSecondaryGuides.Count > 0)
                        {
                            SecondaryRuler.RemoveRulerGuides(AddedSecondaryGuides);
                        }
                        break;
                    }
                case RulerGuideEditType.Remove:
                    {
                        foreach (RulerGuide guide in Guides)
                        {
                            // Each guide goes back into the collection its own GetCollection()
                            // reports.
                            guide.GetCollection().AddRulerGuide(guide);
                        }
                        break;
                    }
                case RulerGuideEditType.Move:
                    {
                        foreach (ValueTypes.ValuePair<RulerGuide, int> item in OriginalValues)
                        {
                            // Restores the value captured at construction, whatever NewValues
                            // held.
                            item.First.Value = item.Second;
                        }
                        break;
                    }
                case RulerGuideEditType.Lock:
                case RulerGuideEditType.UnLock:
                    {
                        // For example, if one guide was already locked and another unlocked before
                        // a Lock edit, rolling back leaves the first locked and unlocks only the
                        // second.
                        foreach (ValueTypes.ValuePair<RulerGuide, bool> item2 in OriginalLocks)
                        {
                            item2.First.Locked = item2.Second;
                        }
                        break;
                    }
            }
            // As in Commit, the base class runs after the guides are restored.
            base.RollBack();
        }
    }
}
