/*
 * Holds an arbitrary value together with a selection flag kept in an overridable bool, and derives
 * a display name from whichever kind of value it holds.
 */
using System;
using gzw;
using pxsC;
using IxHz = global::DocumentNames.DocumentNameProperty;
using XxxR;

namespace Selection
{
	public class SelectableItem : gxsT
	{
		private object itemValue;

		private readonly global::Overrides.OverridableValue<bool> selectedState;

		public object Value => itemValue;

		private void SetValue(object value)
		{
			itemValue = value;
		}

		public bool Selected
		{
			get
			{
				return selectedState.Value;
			}
			set
			{
				selectedState.Value = value;
			}
		}

		public SelectableItem(qzn owner, object value, bool selected)
			: base(owner)
		{
			selectedState = new global::Overrides.OverridableValue<bool>(false, true);
			SetValue(value);
			Selected = selected;
		}

		/// <summary>
		/// This constructor sets neither the value nor the selection, so Value stays null until
		/// SetDisplayName stores a string.
		/// </summary>
		public SelectableItem(qzn owner, Guid guid)
			: base(owner, guid)
		{
			selectedState = new global::Overrides.OverridableValue<bool>(false, true);
		}

		public void RegisterSelected(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest propertyName)
		{
			selectedState.fTWE(propertyName, null);
		}

		public string GetDisplayName()
		{
			if (Value is jxx6 style)
			{
				return style.Name;
			}
			if (!(Value is string text))
			{
				return ((IxHz)Value).Name;
			}
			return text;
		}

		/// <summary>
		/// Replaces the held value with the string itself, so afterwards GetDisplayName returns
		/// that string and the original object is no longer held.
		/// </summary>
		public void SetDisplayName(string value)
		{
			SetValue(value);
		}

		public override string TypeName => wxDc.FxDB.bJku(299754);
	}
}
