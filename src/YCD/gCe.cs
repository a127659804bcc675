/*
 * Adapts a set-panel-state interaction action for editing, exposing its settings as getter/setter
 * pairs that forward to ntp7() with VylF() as the key. It also turns the destination choice into a
 * single integer index. cC47 snapshots the panel's sub-diagram Guids into stateIdsByIndex, and
 * qh4c lists the matching choice labels. Nh4S and bh4n convert between a position in that list and
 * the stored state type or destination Guid. Nh4S and bh4n rely on the order qh4c yields, so all
 * three must change together, and cC47 must run before stateIdsByIndex is used.
 */
namespace YCD
{
	using System;
	using System.Collections.Generic;
	
	public class gCe : global::YG1.kGg<global::Quaratia.DocumentModel.Interaction.IxSetPanelStateAction>
	{
		protected override void cC47()
		{
			// With no action the base cC47 is skipped as well, so stateIdsByIndex is left unbuilt.
			if ((object)Action == (object)null) return;
			if (DiagramObject is global::Quaratia.DocumentModel.Objects.DynamicPanel)
			{
				// A new map is built on each run, so it reflects the panel's current diagrams.
				// Keys are 0-based positions matching the order in which qh4c yields names; three
				// diagrams give keys 0, 1 and 2.
				stateIdsByIndex = new global::sPO.LPv<int, global::System.Guid>();
				int index = 0;
				foreach (global::yYd.cYx diagram in ((global::Quaratia.DocumentModel.Objects.DynamicPanel)(object)DiagramObject).PanelDiagrams)
				{
					this.stateIdsByIndex.Add(index, diagram.EmsJ());
					index = index + 1;
				}
			}
			
			base.cC47();
		}
		
		/// <summary>
		/// Labels come in choice-index order: one per panel diagram, then the four special types.
		/// With three diagrams, Next sits at index 3, Previous at 4, Current at 5 and Value at 6,
		/// which are the numbers Nh4S returns and bh4n accepts.
		/// </summary>
		public System.Collections.Generic.IEnumerable<string> qh4c()
		{
			foreach (global::yYd.cYx diagram in ((global::Quaratia.DocumentModel.Objects.DynamicPanel)(object)DiagramObject).PanelDiagrams)
			{
				yield return diagram.Name;
			}
			
			yield return Quaratia.DocumentModel.Interaction.SetStateTypeFunctions.GetDisplaySting(Quaratia.DocumentModel.Interaction.SetStateType.Next);
			yield return Quaratia.DocumentModel.Interaction.SetStateTypeFunctions.GetDisplaySting(Quaratia.DocumentModel.Interaction.SetStateType.Previous);
			yield return Quaratia.DocumentModel.Interaction.SetStateTypeFunctions.GetDisplaySting(Quaratia.DocumentModel.Interaction.SetStateType.Current);
			yield return Quaratia.DocumentModel.Interaction.SetStateTypeFunctions.GetDisplaySting(Quaratia.DocumentModel.Interaction.SetStateType.Value);
		}

		/// <summary>
		/// The special state types map to the positions after the diagram entries (count, count+1,
		/// count+2, count+3). Any other type falls back to the stored destination index.
		/// </summary>
		public int Nh4S()
		{
			Quaratia.DocumentModel.Interaction.SetStateType stateType = ntp7().GetSetStateType(VylF());
		
			// The count comes from the snapshot taken in cC47, not from the live panel.
			int stateCount = stateIdsByIndex.Count;
			if (stateType == Quaratia.DocumentModel.Interaction.SetStateType.Next)
			{
				return stateCount;
			}
			if (stateType == Quaratia.DocumentModel.Interaction.SetStateType.Previous)
			{
				return stateCount + 1;
			}
			if (stateType == Quaratia.DocumentModel.Interaction.SetStateType.Current)
			{
				return stateCount + 2;
			}
			if (stateType == Quaratia.DocumentModel.Interaction.SetStateType.Value)
			{
				return stateCount + 3;
			}
			return ntp7().DestinationStateIndex(VylF());
		}
		
		/// <summary>
		/// This is the reverse of Nh4S: the four slots after the diagrams set a state type, and a
		/// lower key stores the destination Guid snapshotted for that position. A value matching
		/// neither, such as a negative one, changes nothing.
		/// </summary>
		public void bh4n(int value)
		{
			System.Guid stateId;
			int stateCount = stateIdsByIndex.Count;

			if ( (value == stateCount))
			{
				ntp7().SetSetStateType(VylF(), Quaratia.DocumentModel.Interaction.SetStateType.Next);
				return;
			}
			if (value == (stateCount + 1))
			{
				ntp7().SetSetStateType(VylF(), Quaratia.DocumentModel.Interaction.SetStateType.Previous);
				return;
			}
			if (value == stateCount + 2)
			{
				ntp7().SetSetStateType(VylF(), Quaratia.DocumentModel.Interaction.SetStateType.Current);
				return;
			}
			if ( value == stateCount + 3)
			{
				ntp7().SetSetStateType(VylF(), Quaratia.DocumentModel.Interaction.SetStateType.Value);
				return;
			}
			if (stateIdsByIndex.ContainsKey(value))
			{
				stateId = stateIdsByIndex[value];
				ntp7().SetDestinationStateGuid(VylF(), stateId);
				return;
			}
		}
		
		public string Kh4Y()
		{
			return ntp7().StateValueRaw(VylF());
		}

		public global::lFX.aFp Yh4r()
		{
			return ntp7().StateValueScope(VylF());
		}
		
		public void qh45(string value, global::lFX.aFp scope)
		{
			ntp7().SetStateValueExpression(VylF(), value, scope);
		}

		/// <summary>
		/// Easing settings cross this class as int and are cast straight to FadeEasingType or
		/// AnimationEasing. Callers must pass values those enums define, because a C# enum cast
		/// does not check the range.
		/// </summary>
		public int uh4X()
		{
			return (int)ntp7().EaseInType(VylF());
		}
		
		public void ph4A(int value)
		{
			ntp7().SetEaseInType(VylF(), (Quaratia.DocumentModel.Expressions.FadeEasingType)value);
		}

		public int oh4L()
		{
			return (int)ntp7().EaseInAnimation(VylF());
		}
		
		public void wh4z(int value)
		{
			ntp7().SetEaseInAnimation(VylF(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value);
		}

		public double bhOt()
		{
			return ntp7().EaseInDuration(VylF());
		}
		
		public void YhOh(double value)
		{
			ntp7().SetEaseInDuration(VylF(), value);
		}

		public int YhOy()
		{
			return (int)ntp7().EaseOutType(VylF());
		}
		
		public void lhOT(int value)
		{
			ntp7().SetEaseOutType(VylF(), (Quaratia.DocumentModel.Expressions.FadeEasingType)value);
		}

		public int WhOv()
		{
			return (int)ntp7().EaseOutAnimation(VylF());
		}
		
		public void ahOs(int value)
		{
			ntp7().SetEaseOutAnimation(VylF(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value);
		}

		public double NhOW()
		{
			return ntp7().EaseOutDuration(VylF());
		}
		
		public void ChOB(double value)
		{
			ntp7().SetEaseOutDuration(VylF(), value);
		}

		public bool ChOu()
		{
			return ntp7().LoopSubPanels(VylF());
		}
		
		public void XhOq(bool value)
		{
			ntp7().SetLoopSubPanels(VylF(), value);
		}

		public bool Repeat
		{
			get { return ntp7().Repeat(VylF()); }
			set { ntp7().SetRepeat(VylF(), value); }
		}
		
		public double UhOx()
		{
			return ntp7().RepeatInterval(VylF());
		}
		
		public void uhOa(double value)
		{
			ntp7().SetRepeatInterval(VylF(), value);
		}

		public bool fhOg()
		{
			return ntp7().RepeatSkipFirst(VylF());
		}
		
		public void ihOP(bool value)
		{
			ntp7().SetRepeatSkipFirst(VylF(), value);
		}

		public bool QhO3()
		{
			return ntp7().ShowWhenSet(VylF());
		}
		
		public void dhO1(bool value)
		{
			ntp7().SetShowWhenSet(VylF(), value);
		}

		public bool IhOQ()
		{
			return ntp7().Compress(VylF());
		}
		
		public void AhOG(bool value)
		{
			ntp7().SetCompress(VylF(), value);
		}

		public int ThOI()
		{
			return (int)ntp7().CompressEasing(VylF());
		}
		
		public void XhOl(int value)
		{
			ntp7().SetCompressEasing(VylF(), (Quaratia.DocumentModel.Expressions.AnimationEasing)value);
		}

		public double WhOC()
		{
			return ntp7().CompressDuration(VylF());
		}
		
		public void RhOb(double value)
		{
			ntp7().SetEasingDuration(VylF(), value);
		}

		public bool Vertical
		{
			get { return ntp7().Vertical(VylF()); }
			set { ntp7().SetVertical(VylF(), value); }
		}
		
		public Quaratia.DocumentModel.Interaction.CompressDistance FhO8()
		{
			return ntp7().CompressDistanceType(VylF());
		}
		
		public void HhOd(Quaratia.DocumentModel.Interaction.CompressDistance value)
		{
			ntp7().SetCompressDistanceType(VylF(), value);
		}

		public void oh4e(string value, global::lFX.aFp scope)
		{
			ntp7().SetCustomCompressValue(VylF(), value, scope);
		}
		
		public global::lFX.aFp FhOH()
		{
			return ntp7().CustomCompressValueScope(VylF());
		}
		
		public string thOV()
		{
			return ntp7().CustomCompressValueRaw(VylF());
		}
		
		public gCe()
		{
			global::VxDz.txDm.oWct5B();
		}

		/// <summary>
		/// Filled by cC47, keyed by panel diagram position and holding the Guid that EmsJ() returns
		/// for that diagram.
		/// </summary>
		private sPO.LPv<int, System.Guid> stateIdsByIndex;
	}
}
