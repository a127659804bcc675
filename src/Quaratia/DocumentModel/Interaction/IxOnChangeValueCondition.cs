/*
 * Defines an interaction condition that holds one optional string value and exposes it through the
 * base condition's editor, description and type-name texts.
 */
using AIVB;
using dLvA;
using eLxi;
using nLx6;
using aLrA;
using EVXj;
using wORE;
using lLQ0;
using Quaratia.DocumentModel.Expressions;
using Quaratia.StringFunctionsParser;
using System;

namespace Quaratia.DocumentModel.Interaction
{
	public class IxOnChangeValueCondition : IxCondition
	{
		public string StringValue
		{
			// Gives "" in place of a null field, so callers of StringValue never receive null.
			get
			{
				string text = this.stringValue;
				if (text != null)
				{
					return text;
				}
				return "";
			}
		}

		private string StringValueText
		{
			get
			{
				return StringExtensions.IfEmpty(this.stringValue, AIVB.sIVi.UIVh(ELQe.ULf1(79572)));
			}
		}

		public override string EditorText
		{
			get
			{
				// EditorText and Description share the format from ELQe.ULf1(352912). The editor
				// text fills it with a fixed ELQe.ULf1(352948) argument, and the description fills
				// it with StringValueText.
				return AIVB.sIVi.CIVm(ELQe.ULf1(352912), new object[]
				{
					ELQe.ULf1(352948)
				});
			}
		}

		public override string Description
		{
			get
			{
				return AIVB.sIVi.CIVm(ELQe.ULf1(352912), new object[]
				{
					this.StringValueText
				});
			}
		}

		public override string TypeName
		{
			get
			{
				return ELQe.ULf1(307022);
			}
		}

		public IxOnChangeValueCondition(gzw.qzn globalVars) : base(globalVars)
		{
		}

		public IxOnChangeValueCondition(gzw.qzn globalVars, Guid interactionId) : base(globalVars, interactionId)
		{
		}

		private string stringValue;
	}
}
