/*
 * Defines an interaction action that holds one string value and shows it inside its editor text.
 */
using AIVB;
using dLvA;
using eLxi;
using nLx6;
using aLrA;
using EVXj;
using lLQ0;
using Quaratia.DocumentModel.Expressions;
using Quaratia.StringFunctionsParser;
using System;

namespace Quaratia.DocumentModel.Interaction
{
	public class IxOnLoadVariableAction : IxAction
	{
		public string StringValue
		{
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
				// Passes the field and a text from UIVh to IfEmpty. EditorText hands the result to
				// nv4v as its only argument.
				return StringExtensions.IfEmpty(this.stringValue, AIVB.sIVi.UIVh(ELQe.ULf1(79572)));
			}
		}

		public override string EditorText
		{
			get
			{
				return Y2a.I2u.nv4v(AIVB.sIVi.UIVh(ELQe.ULf1(353006)), new string[]
				{
					this.StringValueText
				});
			}
		}

		public override string TypeName
		{
			get
			{
				return ELQe.ULf1(306860);
			}
		}

		public IxOnLoadVariableAction(gzw.qzn globalVars) : base(globalVars)
		{
			// Both constructors start the value as "" rather than null.
			this.stringValue = "";
		}

		public IxOnLoadVariableAction(gzw.qzn globalVars, Guid interactionId) : base(globalVars, interactionId)
		{
			this.stringValue = "";
		}

		private string stringValue;
	}
}
