/*
 * Popup editor for a pair of arrow styles, one for each line end. Each ArrowStyle owns a button
 * group in a two-way dictionary, so a clicked button's group maps back to its style; button 0 of a
 * group stands for the first end and button 2 for the second. A click rebuilds the stored frkh
 * pair with one end replaced, while sFr9 selects the buttons for a loaded pair. The isUpdating
 * flag separates changes made by code from user clicks.
 */
namespace YNc
{
	#region Usings

	using System;
	using System.Collections.Generic;
	using Quaratia.Platform;
	using Trex;

	#endregion

	public partial class ArrowStylePopup : CNI.PopupPropertyEditor
	{
		readonly TwoWayCollections.TwoWayDictionary<ArrowStyle, Qw3.kwG> groupsByStyle = new TwoWayCollections.TwoWayDictionary<ArrowStyle, Qw3.kwG>();
		readonly List<ArrowStyle> arrowStyles;

		#region Instance Members
		[System.Runtime.CompilerServices.SpecialName]
		Rrkv.frkh GetArrows()
		{
			return (Rrkv.frkh)Value;
		}

		[System.Runtime.CompilerServices.SpecialName]
		void SetArrows(Rrkv.frkh a)
		{
			Value = a;
		}

		void OnArrowButtonClick(object a, EventArgs b)
		{
			sWC.MWO button = (sWC.MWO)a;
			Qw3.kwG group = button.xYQN();
			ArrowStyle arrowStyle = groupsByStyle.GetKeyFromValue(group);
			int index = group.RYUm(button);

			IEnumerable<KeyValuePair<ArrowStyle, Qw3.kwG>> matching = FHt.jHD.n2EQ<KeyValuePair<ArrowStyle, Qw3.kwG>>(groupsByStyle, pair => pair.Key == arrowStyle);
			foreach (Qw3.kwG other in FHt.jHD.Select<KeyValuePair<ArrowStyle, Qw3.kwG>, Qw3.kwG>(matching, pair => pair.Value))
			{
				((sWC.MWO)(object)other.YYUQ(index)).GYkV(false);
			}

			Rrkv.frkh arrows;
			// Index 0 replaces the first end (Icms) and keeps the second; any other index keeps
			// Icms and replaces dcmx. With arrows (A, B), a click on button 2 in style S's group
			// gives (A, S).
			if (index != 0)
			{
				arrows = new Rrkv.frkh(GetArrows().Icms, arrowStyle);
			}
			else
			{
				arrows = new Rrkv.frkh(arrowStyle, GetArrows().dcmx);
			}
			SetArrows(arrows);

			// While isUpdating is set, as inside sFr9 or OnApplyToBoth, the pair still changes but
			// nothing is raised here; those callers raise the event themselves.
			if (!isUpdating)
			{
				Indeterminate = false;
				valueChangedHandlers.Raise(this, EventArgs.Empty);
			}
		}

		static void SelectButton(object a, object b)
		{
			((sWC.MWO)a).lYka(true);
		}

		void OnApplyToBoth(object a, P57.H55 b)
		{
			// The isUpdating scope stops any click handling of the two selections below from
			// raising its own events, so only one event is raised after the scope ends.
			using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdating), isUpdating))
			{
				Qw3.kwG group = ((sWC.MWO)a).xYQN();
				((sWC.MWO)(object)group.YYUQ(0)).lYka(true);
				((sWC.MWO)(object)group.YYUQ(2)).lYka(true);
				ArrowStyle arrowStyle = groupsByStyle.GetKeyFromValue(group);
				// Both ends take the style of the clicked button's group.
				SetArrows(new Rrkv.frkh(arrowStyle, arrowStyle));
			}
			Indeterminate = false;
			valueChangedHandlers.Raise(this, EventArgs.Empty);
		}

		static Quaratia.Platform.WindowlessControls.CustomDrawType GetDrawType(ArrowStyle a, bool b = false)
		{
			// Only styles numbered 2 to 29 have entries in the two tables, and b picks the second
			// table; every other style draws as NoArrow.
			if ((int)a >= 2 && (int)a <= 29)
			{
				if (!b)
				{
					return hOX.TOf.YqDK[a];
				}
				return hOX.TOf.pqDf[a];
			}
			return Quaratia.Platform.WindowlessControls.CustomDrawType.NoArrow;
		}

		public override void sFr9(qreK.PropertyValue a)
		{
			using (Disposal.DisposableAction.Set(new sHu.JHH<bool>(SetUpdatingOnLoad), isUpdating))
			{
				Indeterminate = a.Indeterminate;
				// The property value must carry a frkh, and both of its styles need groups in
				// groupsByStyle for the lookups below.
				Rrkv.frkh arrows = ((GreV<Rrkv.frkh>)(object)a).Value;
				((sWC.MWO)(object)groupsByStyle[arrows.Icms].YYUQ(0)).lYka(true);
				((sWC.MWO)(object)groupsByStyle[arrows.dcmx].YYUQ(2)).lYka(true);
				valueChangedHandlers.Raise(this, EventArgs.Empty);
			}
		}

		public override object CFrD()
		{
			// Returns the pair stored by the click handlers as it is.
			return Value;
		}

		void SetUpdating(bool a)
		{
			isUpdating = a;
		}

		void SetUpdatingOnLoad(bool a)
		{
			isUpdating = a;
		}

		#endregion Instance Members
	}
}
