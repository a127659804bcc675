/*
 * Provides an undoable edit to ruler guides, of one of five kinds: add, remove, move, lock or
 * unlock. Each constructor fills only the state its kind needs: target and old positions for a
 * move, split horizontal and vertical guide descriptions for an add, and prior lock flags for
 * remove, lock and unlock. Commit applies the change and Undo reverts it, and each finishes by
 * calling the base method. For an add, the first commit creates the guides from their
 * descriptions. A repeated commit puts the same guide objects back instead.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Doc;
using Quaratia.DocumentModel.Edit;
using Quaratia.DocumentModel.Types;
using Quaratia.DocumentModel.Undo;

namespace Quaratia.DocumentModel.Edit
{
	public class RulerGuideEdit : Undoable
	{
		private readonly RulerGuideEditType _editType;
		private readonly PageObjectList _horizontalGuides;
		private readonly PageObjectList _verticalGuides;
		private readonly List<GuideInfo> _horizontalGuideInfos;
		private readonly List<GuideInfo> _verticalGuideInfos;
		private List<Guide> _addedHorizontalGuides;
		private List<Guide> _addedVerticalGuides;
		private readonly List<AssocBool<Guide, int>> _oldGuidePositions;
		private readonly List<AssocBool<Guide, int>> _guidePositions;
		private readonly List<AssocBool<Guide, bool>> _guidesLock;

		public List<Guide> Guides { get; set; }

		/// <summary>
		/// Used for a move. Each pair holds a guide and its target position, and each guide's
		/// current Value is saved as its old position.
		/// </summary>
		public RulerGuideEdit(RulerGuideEditType editType, IEnumerable<AssocBool<Guide, int>> guidePosition)
			: base(true)
		{
			_editType = editType;
			_guidePositions = new List<AssocBool<Guide, int>>(guidePosition);
			_oldGuidePositions = new List<AssocBool<Guide, int>>();
			Guides = new List<Guide>();
			// The input is enumerated a second time here, after being copied above.
			foreach (var assocBool in guidePosition)
			{
				_oldGuidePositions.Add(new AssocBool<Guide, int>(assocBool.First, assocBool.First.Value));
				Guides.Add(assocBool.First);
			}
		}

		/// <summary>
		/// Used for an add. Guides stays null, which lets Commit tell the first commit from a later
		/// one.
		/// </summary>
		public RulerGuideEdit(RulerGuideEditType editType, PageObjectList horizontalGuides, PageObjectList verticalGuides,
			IEnumerable<GuideInfo> guides)
			: base(true)
		{
			_editType = editType;
			_horizontalGuides = horizontalGuides;
			_verticalGuides = verticalGuides;
			_horizontalGuideInfos = new List<GuideInfo>(guides.Where(guideInfo => guideInfo.IsHorizontal));
			_verticalGuideInfos = new List<GuideInfo>(guides.Where(guideInfo => !guideInfo.IsHorizontal));
		}

		/// <summary>
		/// Used for remove, lock and unlock. Saving each guide's own Locked flag lets Undo restore
		/// mixed states exactly instead of flipping them all.
		/// </summary>
		public RulerGuideEdit(RulerGuideEditType editType, IEnumerable<Guide> guides)
			: base(true)
		{
			_editType = editType;
			Guides = new List<Guide>(guides);
			_guidesLock = new List<AssocBool<Guide, bool>>();
			foreach (var guide in guides)
				_guidesLock.Add(new AssocBool<Guide, bool>(guide, guide.Locked));
		}

		public override void Commit()
		{
			switch (_editType)
			{
				case RulerGuideEditType.Add:
					// A null Guides marks the first commit of an add.
					if (Guides == null)
					{
						Guides = new List<Guide>();
						// Both lists start empty so the Count checks in Undo and in a repeated
						// commit work even when one direction had no descriptions.
						_addedHorizontalGuides = new List<Guide>();
						_addedVerticalGuides = new List<Guide>();
						if (_horizontalGuideInfos.Count > 0)
						{
							_addedHorizontalGuides = new List<Guide>(_horizontalGuides.AssignMany(_horizontalGuideInfos));
							Guides.AddRange(_addedHorizontalGuides);
						}
						if (_verticalGuideInfos.Count > 0)
						{
							_addedVerticalGuides = new List<Guide>(_verticalGuides.AssignMany(_verticalGuideInfos));
							Guides.AddRange(_addedVerticalGuides);
						}
					}
					else
					{
						// A repeated commit puts back the guide objects created by the first
						// commit rather than making new ones.
						if (_addedHorizontalGuides.Count > 0)
							_horizontalGuides.ReassignMany(_addedHorizontalGuides);
						if (_addedVerticalGuides.Count > 0)
							_verticalGuides.ReassignMany(_addedVerticalGuides);
					}
					break;
				case RulerGuideEditType.Remove:
					// Each guide is detached from whichever list GetOwner returns for it.
					foreach (Guide guide in Guides)
						guide.GetOwner().Unassign(guide);
					break;
				case RulerGuideEditType.Move:
					foreach (var assocBool in _guidePositions)
						assocBool.First.Value = assocBool.Second;
					break;
				case RulerGuideEditType.Lock:
					foreach (var guide in Guides)
						guide.Locked = true;
					break;
				case RulerGuideEditType.UnLock:
					foreach (var guide in Guides)
						guide.Locked = false;
					break;
			}

			base.Commit();
		}

		public override void Undo()
		{
			switch (_editType)
			{
				case RulerGuideEditType.Add:
					// These lists are set only by Commit, so undoing an add needs a prior commit.
					if (_addedHorizontalGuides.Count > 0)
						_horizontalGuides.UnassignMany(_addedHorizontalGuides);
					if (_addedVerticalGuides.Count > 0)
						_verticalGuides.UnassignMany(_addedVerticalGuides);
					break;
				case RulerGuideEditType.Remove:
					foreach (Guide guide in Guides)
						guide.GetOwner().Reassign(guide);
					break;
				case RulerGuideEditType.Move:
					foreach (var assocBool in _oldGuidePositions)
						assocBool.First.Value = assocBool.Second;
					break;
				case RulerGuideEditType.Lock:
				// Lock and unlock share this restore, so a guide that was already locked before an
				// unlock becomes locked again.
				case RulerGuideEditType.UnLock:
					foreach (var assocBool in _guidesLock)
						assocBool.First.Locked = assocBool.Second;
					break;
			}

			base.Undo();
		}
	}
}
