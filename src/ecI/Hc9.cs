/*
 * Carries out one reversible change to ruler guides, chosen by a RulerGuideEditType: Add, Remove,
 * Move, Lock or UnLock. Each constructor prepares the state that certain edit kinds read:
 * guide/value pairs for Move, guide infos split by IsGlobal for Add, and guide objects with their
 * current Locked flags for Lock and UnLock. Commit applies the change and RollBack reverses it
 * from the saved state, and both then call the base implementation. For Add, the first Commit
 * creates guides through YgyM on the two targets and keeps them, so later Commits pass those same
 * guide objects to sgyH instead of creating new ones.
 */
namespace ecI
{
	public class Hc9 : CL3.EditBase
	{
		private readonly Quaratia.DocumentModel.Edit.RulerGuideEditType _editType;

		private readonly FIZ.BIB _matchingTarget;

		private readonly FIZ.BIB _otherTarget;

		private readonly System.Collections.Generic.List<RulerGuides.RulerGuideInfo> _matchingInfos;

		private readonly System.Collections.Generic.List<RulerGuides.RulerGuideInfo> _otherInfos;

		/// <summary>
		/// Guides created from MatchingInfos by the first Add Commit. It stays null until that
		/// Commit, which then sets it to at least an empty list even when MatchingInfos is empty.
		/// </summary>
		private System.Collections.Generic.List<RulerGuides.RulerGuide> _createdMatching;

		private System.Collections.Generic.List<RulerGuides.RulerGuide> _createdOther;

		private System.Collections.Generic.List<RulerGuides.RulerGuide> _guides;

		/// <summary>
		/// Each guide's Value as read when the Move constructor ran. RollBack writes these back, so
		/// it also undoes any change made to a guide between construction and Commit.
		/// </summary>
		private readonly System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>> _originalValues;

		private readonly System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>> _newValues;

		/// <summary>
		/// Locked flag of each guide, captured at construction. RollBack for both Lock and UnLock
		/// restores these per guide rather than inverting them, so a guide that was already locked
		/// stays locked after Lock is undone.
		/// </summary>
		private readonly System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, bool>> _originalLockStates;

		/// <summary>
		/// Move constructor: each pair holds a guide and the Value that Commit assigns to it.
		/// Guides and OriginalValues are built from the same pairs in the same order. Only this
		/// constructor fills NewValues and OriginalValues.
		/// </summary>
		public Hc9(Quaratia.DocumentModel.Edit.RulerGuideEditType crossingMode, System.Collections.Generic.IEnumerable<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>> guides) : base(true)
		{
			_editType = crossingMode;
			_newValues = new System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>>(guides);
			_originalValues = new System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>>();
			Guides = new System.Collections.Generic.List<RulerGuides.RulerGuide>();
			foreach (ValueTypes.ValuePair<RulerGuides.RulerGuide, int> pair in guides)
			{
				OriginalValues.Add(new ValueTypes.ValuePair<RulerGuides.RulerGuide, int>(pair.First, pair.First.Value));
				Guides.Add(pair.First);
			}
		}

		/// <summary>
		/// Add constructor: guide infos are split by IsGlobal() into the matching and other targets;
		/// Guides stays null until the first Commit.
		/// </summary>
		public Hc9(Quaratia.DocumentModel.Edit.RulerGuideEditType crossingMode, FIZ.BIB matchingTarget, FIZ.BIB otherTarget, System.Collections.Generic.IEnumerable<RulerGuides.RulerGuideInfo> guides) : base(true)
		{
			_editType = crossingMode;
			_matchingTarget = matchingTarget;
			_otherTarget = otherTarget;
			_matchingInfos = new System.Collections.Generic.List<RulerGuides.RulerGuideInfo>(FHt.jHD.G2Em<RulerGuides.RulerGuideInfo>(guides, (RulerGuides.RulerGuideInfo guideInfo) => guideInfo.IsGlobal()));
			_otherInfos = new System.Collections.Generic.List<RulerGuides.RulerGuideInfo>(FHt.jHD.G2Em<RulerGuides.RulerGuideInfo>(guides, (RulerGuides.RulerGuideInfo guideInfo) => !guideInfo.IsGlobal()));
		}

		/// <summary>
		/// Builds an edit that acts on whole guides. Guides keeps the given order, and each Locked
		/// flag is saved before any Commit changes it.
		/// </summary>
		public Hc9(Quaratia.DocumentModel.Edit.RulerGuideEditType crossingMode, System.Collections.Generic.IEnumerable<RulerGuides.RulerGuide> guideObjects) : base(true)
		{
			_editType = crossingMode;
			Guides = new System.Collections.Generic.List<RulerGuides.RulerGuide>(guideObjects);
			_originalLockStates = new System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, bool>>();
			foreach (RulerGuides.RulerGuide lockData in guideObjects)
			{
				OriginalLockStates.Add(new ValueTypes.ValuePair<RulerGuides.RulerGuide, bool>(lockData, lockData.Locked));
			}
		}

		private Quaratia.DocumentModel.Edit.RulerGuideEditType EditType => _editType;

		private FIZ.BIB MatchingTarget => _matchingTarget;

		private FIZ.BIB OtherTarget => _otherTarget;

		private System.Collections.Generic.List<RulerGuides.RulerGuideInfo> MatchingInfos => _matchingInfos;

		private System.Collections.Generic.List<RulerGuides.RulerGuideInfo> OtherInfos => _otherInfos;

		private System.Collections.Generic.List<RulerGuides.RulerGuide> CreatedMatching
		{
			get => _createdMatching;
			set => _createdMatching = value;
		}

		private System.Collections.Generic.List<RulerGuides.RulerGuide> CreatedOther
		{
			get => _createdOther;
			set => _createdOther = value;
		}

		public System.Collections.Generic.List<RulerGuides.RulerGuide> Guides
		{
			get => _guides;
			set => _guides = value;
		}

		private System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>> OriginalValues => _originalValues;

		private System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, int>> NewValues => _newValues;

		private System.Collections.Generic.List<ValueTypes.ValuePair<RulerGuides.RulerGuide, bool>> OriginalLockStates => _originalLockStates;

		public override void Commit()
		{
			switch (EditType)
			{
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.Add:
				// A null Guides marks the first Commit. The Add constructor never sets Guides, so
				// this branch runs once, and later Commits take the else branch with the guides
				// created here.
				if (Guides == null)
				{
					Guides = new System.Collections.Generic.List<RulerGuides.RulerGuide>();
					CreatedMatching = new System.Collections.Generic.List<RulerGuides.RulerGuide>();
					CreatedOther = new System.Collections.Generic.List<RulerGuides.RulerGuide>();
					// A target is only called when it has infos. With 2 global infos and 0 other
					// infos, only MatchingTarget.YgyM runs and CreatedOther stays an empty list,
					// which the Count checks in the else branch and in RollBack depend on.
					if (MatchingInfos.Count > 0)
					{
						System.Collections.Generic.List<RulerGuides.RulerGuide> created = new System.Collections.Generic.List<RulerGuides.RulerGuide>(MatchingTarget.YgyM(MatchingInfos));
						CreatedMatching = created;
						// Matching guides are added first and the others after them, so the order
						// of Guides follows the target, not the order of the infos passed in.
						Guides.AddRange(created);
					}
					if (OtherInfos.Count > 0)
					{
						System.Collections.Generic.List<RulerGuides.RulerGuide> created = new System.Collections.Generic.List<RulerGuides.RulerGuide>(OtherTarget.YgyM(OtherInfos));
						CreatedOther = created;
						Guides.AddRange(created);
					}
				}
				else
				{
					if (CreatedMatching.Count > 0)
					{
						MatchingTarget.sgyH(CreatedMatching);
					}
					if (CreatedOther.Count > 0)
					{
						OtherTarget.sgyH(CreatedOther);
					}
				}
				break;
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.Remove:
				// Each guide is passed to QgyD on the object its own xg5w returns, so guides with
				// different owners in one edit each go to their own owner. RollBack passes them to
				// hgya on that same object.
				foreach (RulerGuides.RulerGuide guide in Guides)
				{
					guide.xg5w().QgyD(guide);
				}
				break;
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.Move:
				// Assigns the values from NewValues. For the pair (guide, 120), the guide's Value
				// becomes 120 whatever it was before.
				foreach (ValueTypes.ValuePair<RulerGuides.RulerGuide, int> keyValuePair in NewValues)
				{
					keyValuePair.First.Value = keyValuePair.Second;
				}
				break;
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.Lock:
				foreach (RulerGuides.RulerGuide aiIs in Guides)
				{
					aiIs.Locked = true;
				}
				break;
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.UnLock:
				foreach (RulerGuides.RulerGuide aiIs in Guides)
				{
					aiIs.Locked = false;
				}
				break;
			}
			base.Commit();
		}

		public override void RollBack()
		{
			switch (EditType)
			{
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.Add:
				// Passes the lists that the first Commit kept to LgyV. A later Commit passes the
				// same objects to sgyH.
				if (CreatedMatching.Count > 0)
				{
					MatchingTarget.LgyV(CreatedMatching);
				}
				if (CreatedOther.Count > 0)
				{
					OtherTarget.LgyV(CreatedOther);
				}
				break;
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.Remove:
				foreach (RulerGuides.RulerGuide aiIs in Guides)
				{
					aiIs.xg5w().hgya(aiIs);
				}
				break;
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.Move:
				foreach (ValueTypes.ValuePair<RulerGuides.RulerGuide, int> keyValuePair in OriginalValues)
				{
					keyValuePair.First.Value = keyValuePair.Second;
				}
				break;
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.Lock:
			case Quaratia.DocumentModel.Edit.RulerGuideEditType.UnLock:
				// Both kinds restore from the same snapshot, so one list serves to undo Lock and
				// UnLock alike.
				foreach (ValueTypes.ValuePair<RulerGuides.RulerGuide, bool> keyValuePair2 in OriginalLockStates)
				{
					keyValuePair2.First.Locked = keyValuePair2.Second;
				}
				break;
			}
			base.RollBack();
		}
	}
}
