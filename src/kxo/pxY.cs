/*
 * A model carrying an optional flow and footnote. It answers custom form field questions by
 * fetching the mJD instance through q0F on each call. EmptyModel is a placeholder with a null
 * instance; it overrides only the field list and the adaptive width.
 */
using System.Collections.Generic;

namespace kxo
{
	public class pxY : txn.gxf
	{
		private readonly pX.Lp _flow;

		private readonly string _footnote;

		public pX.Lp Flow => _flow;

		public string Footnote => _footnote;

		internal pxY(YJW.mJD instance, pX.Lp flow = null, string footnote = null)
			: base(instance)
		{
			_flow = flow;
			_footnote = footnote;
		}

		/// <summary>
		/// Lazily yields each field's name, and the instance is fetched again every time the
		/// sequence is enumerated.
		/// </summary>
		public virtual IEnumerable<string> CustomFormFields
		{
			get
			{
				YJW.mJD vhInstance = this.q0F<YJW.mJD>();
				foreach (global::DocumentNames.DocumentNameProperty formField in vhInstance.aTXC().cmld())
				{
					yield return formField.Name;
				}
			}
		}

		public bool IsCustomFormAvailable(string name)
		{
			return this.q0F<YJW.mJD>().ETXm(name);
		}

		public object GetCustomFormValue(string name)
		{
			return this.q0F<YJW.mJD>().mTXB(name);
		}

		public virtual string GetAdaptiveWidth(string name)
		{
			return this.q0F<YJW.mJD>().TTXJ(name);
		}

		public bool GetAdaptiveEditable(string name)
		{
			// Returns true for any name without consulting the instance.
			return true;
		}

		public bool IsTextStaticValue()
		{
			return G2e.a2K.Text(this.q0F<YJW.mJD>().StaticFields);
		}

		public bool ICheckboxStaticValue()
		{
			return G2e.a2K.Ix(this.q0F<YJW.mJD>().StaticFields);
		}

		/// <summary>
		/// The flow argument is cast, so a non-null object that is not a pX.Lp throws
		/// InvalidCastException.
		/// </summary>
		public static pxY CreateEmptyModel(object flow)
		{
			return new EmptyModel((pX.Lp)flow);
		}

		/// <summary>
		/// Built with a null instance and an empty footnote. The methods it does not override still
		/// call q0F.
		/// </summary>
		private class EmptyModel : pxY
		{
			public EmptyModel(pX.Lp flow)
				: base(null, flow, "")
			{
			}

			public override IEnumerable<string> CustomFormFields => new string[0];

			public override string GetAdaptiveWidth(string name)
			{
				return "";
			}
		}
	}
}
