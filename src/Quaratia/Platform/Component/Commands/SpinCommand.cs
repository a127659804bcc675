/*
 * A spin command with a fixed range of 0 to 100 and step 1; min keeps its default of zero. The
 * Value setter accepts only a boxed float that lies within that range and is a whole multiple of
 * the step.
 */
using System;
using Quaratia.Platform.Component.Commands;

namespace Quaratia.Platform.Component.Commands
{
	public class SpinCommand : BasicCommand
	{
		private readonly string cls;
		private readonly double min;
		private readonly double max;
		private readonly double smallChange;

		public SpinCommand()
			: base(CommandType.Spin)
		{
			this.smallChange = 1;
			this.max = 100;
			this.cls = "button-spin";
		}

		public string CssClass
		{
			get { return this.cls; }
		}

		public double Min
		{
			get { return this.min; }
		}

		public double Max
		{
			get { return this.max; }
		}

		public double SmallChange
		{
			get { return this.smallChange; }
		}

		public override object Value
		{
			set
			{
				// The type test runs first, so the later casts cannot fail; a double or int value
				// is rejected here.
				if (!(value is float)) { throw new InvalidOperationException("SpinCommand.Value: It has to be a float."); }
				if (!((float)value >= this.Min)) { throw new InvalidOperationException("SpinCommand.Value: It has to be float and can not be less than Min."); }
				if (!((float)value <= this.Max)) { throw new InvalidOperationException("SpinCommand.Value: It has to be float and can not be more than Max."); }
				// The quotient is compared with its integer truncation: 3f gives 3 == 3 and is
				// accepted, while 2.5f gives 2.5 != 2 and throws.
				if ((float)value / this.SmallChange != (double)((int)((float)value / this.SmallChange))) { throw new InvalidOperationException("SpinCommand.Value: It has to be float and should be mulitable to SmallChange."); }
				base.Value = value;
			}
		}
	}
}
