/*
 * Defines a spin-style command argument whose range and increment are fixed when it is
 * constructed: minimum 0, because that field is never assigned, maximum 100 and step 1, plus a
 * point string read from the resources. Value accepts only a boxed float that lies within the
 * range and is a whole multiple of the step. Anything else throws InvalidOperationException.
 */
using System;
using Quaratia.Platform.Component.Commands;

namespace Quaratia.Platform.UI.Controls
{
    using Quaratia.Platform.Properties;

    public class ProgressBar : CommandArgument
    {
        private readonly string _point;
        private readonly double _minimum;
        private readonly double _maximum;
        private readonly double _step;

        public ProgressBar()
            : base(CommandType.Spin)
        {
            _step = 1.0;
            _maximum = 100.0;
            _point = Resources.APP_COMPONENT_COMMANDS_SPIN_POINT;
        }

        public string Point => _point;

        public double Minimum => _minimum;

        public double Maximum => _maximum;

        public double Step => _step;

        public override object Value
        {
            set
            {
                // Only a boxed float passes, so a double or an int holding an allowed number is
                // rejected.
                if (!(value is float))
                    throw new InvalidOperationException(Resources.APP_COMPONENT_COMMANDS_SET_SPIN_VALUE_IS_NOT_FLOAT);
                float val1 = (float) value;
                // The negated <= also rejects NaN, since NaN compares false with every number.
                if (!(val1 <= Maximum))
                    throw new InvalidOperationException(Resources.APP_COMPONENT_COMMANDS_SPIN_VALUE_LESS_THAN_MIN);
                if (val1 < Minimum)
                    throw new InvalidOperationException(Resources.APP_COMPONENT_COMMANDS_SPIN_VALUE_LESS_THAN_MIN);
                // With step 1, the value 42.0 passes, while 42.5 leaves a remainder of 0.5 and is
                // rejected.
                if (val1 % Step != 0)
                    throw new InvalidOperationException(Resources.APP_COMPONENT_COMMANDS_SPIN_VALUE_LESS_THAN_MIN);
                base.Value = value;
            }
        }
    }
}
