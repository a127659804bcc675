/*
 * Base for edits on repeater data. It holds the data object and a major flag, and it reports the
 * owning repeater and the data's outer object as the objects it touches. It also has helpers that
 * write a cell and refresh the repeater. The marked flag is plain state that is read through Svhm
 * and set through cvhW.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using BmV;
using NJk;
using UJo;
using VhG;
using YJv;
using global::MelsaVanLib.Edits;
using gzw;

namespace RepeaterDataEdits
{
	public abstract class RepeaterDataEdit : CommandEditBase, ph8
	{
		private readonly BJY data;
		protected readonly bool isMajor;
		private bool isMarked;
		public BJY Data
		{
			get
			{
				return data;
			}
		}
		[System.Runtime.CompilerServices.SpecialName]
		public bool Svhm()
		{
			return isMarked;
		}
		[System.Runtime.CompilerServices.SpecialName]
		public void cvhW(bool value)
		{
			isMarked = value;
		}
		protected RepeaterDataEdit(BJY data, bool major = true)
			: base(true)
		{
			this.data = data;
			isMajor = major;
		}
		public override IEnumerable<oJ2> YCYr()
		{
			Repeater repeater = Data.PTLO() as Repeater;
			// Null is returned when the data's owner is not a Repeater or its base diagram's
			// o0wz() is true; otherwise the result is a one-element array.
			if (repeater == null || repeater.BaseDiagram.o0wz())
			{
				return null;
			}
			return new Repeater[]
			{
				repeater
			};
		}
		public override IEnumerable<qzn> EditedOuterObjects
		{
			get
			{
				yield return Data.Vmsi();
				yield break;
			}
		}
		protected void SetItem(BJN oldItem, BJN newItem, int rowIndex, int columnIndex, bool updateSizeIfNeeded = true)
		{
			SetItemCore(oldItem, newItem, rowIndex, columnIndex, isMajor, updateSizeIfNeeded);
		}
		protected void SetItemCore(BJN oldItem, BJN newItem, int rowIndex, int columnIndex, bool major, bool updateSizeIfNeeded)
		{
			// A row index of -1 writes at column level through xTLm, using oldItem's PTAL value,
			// and skips the image steps below.
			if (rowIndex == -1)
			{
				Data.xTLm(columnIndex, oldItem.PTAL(), updateSizeIfNeeded);
				return;
			}
			// The image steps run before the cell write: the new item's image goes to xTjE, and
			// the old item's image goes to VTj3 with its PTAL value and then to NTjG.
			if (newItem.Type == Quaratia.DocumentModel.DataType.Image)
			{
				Data.xTjE(newItem.aTjw());
			}
			if (oldItem.Type == Quaratia.DocumentModel.DataType.Image)
			{
				ImageAsset oldItemImage = oldItem.aTjw();
				Data.VTj3(oldItemImage, oldItem.PTAL());
				Data.NTjG(oldItemImage);
			}
			Data.yTLW(rowIndex, columnIndex, oldItem, major, updateSizeIfNeeded);
		}
		protected void RefreshRepeater()
		{
			Repeater repeater = Data.PTLO() as Repeater;
			if (repeater == null)
			{
				return;
			}
			repeater.ResetOnBeforeItemLoad();
			// Only major edits call KTLu, after the repeater's ResetOnBeforeItemLoad.
			if (isMajor)
			{
				Data.KTLu();
			}
		}
	}
}
