/*
 * Holds a named Guid option whose current value can be replaced through Update, while the value
 * passed to the constructor is kept separately as the default.
 */
using System;

namespace Options
{
	public class GuidOption : uxsR.yxs6
	{
		private Guid currentValue;

		private readonly string name;

		private readonly Guid defaultValue;

		public Guid Value
		{
			get
			{
				return currentValue;
			}
			private set
			{
				currentValue = value;
			}
		}

		public string Name => name;

		/// <summary>
		/// Returns the construction-time value rather than the current one, so Update calls never
		/// change it.
		/// </summary>
		public override IComparable uCEl()
		{
			return defaultValue;
		}

		public GuidOption(Guid value, string name)
		{
			Value = value;
			defaultValue = value;
			this.name = name;
		}

		public void Update(Guid newValue)
		{
			Value = newValue;
		}
	}
}
