using System;
using System.Collections.Generic;
using YJv;

namespace tcJ
{
	/// <summary>
	/// Build C's undoable swap of an object's interaction map (build B's DLi.ELX). Commit gives the
	/// target the new map and swaps the mapped ids in the document's id set; RollBack undoes both.
	/// </summary>
	public class hck : global::MelsaVanLib.Edits.CommandEditBase
	{
		private readonly IFe.lFK newPreviewMap;

		private readonly IFe.lFK oldPreviewMap;

		private readonly doj.UoC idRegistry;

		private readonly bool isScreenshot;

		private readonly uJ0.ILifeCycleItem target;

		private readonly Dictionary<Guid, Guid> idMap;

		private bool mapFlag;

		public hck(uJ0.ILifeCycleItem target, IFe.lFK oldPreviewMap, IFe.lFK newPreviewMap, Dictionary<Guid, Guid> idMap, doj.UoC idRegistry, bool isScreenshot, Guid ownerId = default(Guid), bool mapFlag = false)
			: base(true)
		{
			this.isScreenshot = isScreenshot;
			this.target = target;
			this.oldPreviewMap = oldPreviewMap;
			this.newPreviewMap = newPreviewMap;
			this.idMap = idMap ?? new Dictionary<Guid, Guid>();
			this.idRegistry = idRegistry;
			this.mapFlag = mapFlag;
		}

		/// <summary>True when the target is a screenshot, whose preview map is swapped.</summary>
		public bool ivtR() => isScreenshot;

		public uJ0.ILifeCycleItem Gvta() => target;

		public void NvtG(bool value) => mapFlag = value;

		public override void Commit()
		{
			// Each old id is swapped for its mapped id only while the old id is still in the set,
			// so committing twice leaves the set as it is.
			foreach (Guid id in idMap.Keys)
			{
				if (idRegistry.C0o4().Contains(id))
				{
					idRegistry.V07Q(id);
					idRegistry.K07G(idMap[id]);
				}
			}
			SetMap(newPreviewMap);
			base.Commit();
		}

		public override void RollBack()
		{
			// The swap is undone only while the new id is in the set: the old id goes back before
			// the new one is removed.
			foreach (Guid id in idMap.Keys)
			{
				Guid mapped = idMap[id];
				if (idRegistry.C0o4().Contains(mapped))
				{
					idRegistry.K07G(id);
					idRegistry.V07Q(mapped);
				}
			}
			SetMap(oldPreviewMap);
			base.RollBack();
		}

		/// <summary>
		/// A screenshot gets the map as its preview map, other targets through their own setters;
		/// targets of any other type are left unchanged.
		/// </summary>
		private void SetMap(IFe.lFK map)
		{
			if (isScreenshot) ((Quaratia.DocumentModel.Objects.Screenshot)(object)target).PreviewMap = map;
			else if (target is oJ2 obj) obj.SetIxMap(map, true, mapFlag);
			else if (target is yFn.SFf page) page.SetIxMap(map);
		}

		/// <summary>Only a target that is an oJ2 is reported for selection.</summary>
		public override IEnumerable<oJ2> GetObjectsToSelect(bool toSelectIfEmpty = false)
		{
			if (target is oJ2 obj) yield return obj;
		}

		public override IEnumerable<gzw.qzn> EditedOuterObjects
		{
			get
			{
				yield return target.KCcA();
			}
		}
	}
}
