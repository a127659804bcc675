/*
 * Holds one row of import matching state: a source and a target item, the import action, the match
 * type and a checked flag. Each value is read and written through a plain getter and setter pair,
 * with no checks or side effects.
 */
using System;
using Quaratia.Client.Import;
using VxDz;
using vzf;

namespace DCw
{
	public class aCn
	{
		public wzO fhPw()
		{
			return this.sourceItem;
		}

		public void ihPt(wzO value)
		{
			this.sourceItem = value;
		}

		public wzO DhPM()
		{
			return this.targetItem;
		}

		public void YhPy(wzO value)
		{
			this.targetItem = value;
		}

		public ImportPackageAction Action
		{
			get
			{
				return this.action;
			}
			set
			{
				this.action = value;
			}
		}

		public MatchType AhPs()
		{
			return this.matchType;
		}

		public void EhPm(MatchType value)
		{
			this.matchType = value;
		}

		public bool UhPB()
		{
			return this.isChecked;
		}

		public void chPJ(bool value)
		{
			this.isChecked = value;
		}

		/// <summary>
		/// Until they are set, both items are null, the flag is false and both enums hold their
		/// default values.
		/// </summary>
		public aCn()
		{
			txDm.oWct5B();
		}

		private wzO sourceItem;

		private wzO targetItem;

		private ImportPackageAction action;

		private MatchType matchType;

		private bool isChecked;
	}
}
