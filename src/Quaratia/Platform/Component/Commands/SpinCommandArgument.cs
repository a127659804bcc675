/*
 * A spin command argument whose value must be a float inside a fixed range that falls on a fixed
 * step. The limits are set once in the constructor and exposed read-only.
 */
using System;

namespace Quaratia.Platform.Component.Commands
{
    public class SpinCommandArgument : CommandArgument
    {
        private readonly string _format;
        private readonly double _minimum;
        private readonly double _maximum;
        private readonly double _increment;

        public SpinCommandArgument()
            : base(CommandType.Spin)
        {
            // _minimum keeps its default of 0, so valid values run from 0 to 100 in steps of 1.
            _increment = 1d;
            _maximum = 100d;
            _format = string.Empty;
        }

        public string Format => _format;

        public double Minimum => _minimum;

        public double Maximum => _maximum;

        public double Increment => _increment;

        public override object Value
        {
            set
            {
                // Only a boxed float passes; an int 5 or a double 5.0 throws, while 5f is
                // accepted.
                if (!(value is float)) throw new InvalidOperationException();
                float number = (float) value;
                // The negated comparisons also reject NaN; 101f fails the maximum, and 2.5f fails
                // the step test because 2.5 % 1 is 0.5.
                if (!(number <= Maximum) || !(number >= Minimum) || number % Increment != 0d)
                    throw new InvalidOperationException();
                base.Value = value;
            }
        }
    }
}
