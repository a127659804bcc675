using System.Collections.Generic;

namespace Quaratia.Platform
{
    /// <summary>
    /// The stack panel under the name the readable callers use: the build's stack of controls
    /// (yw0.gwm), with its members under readable names.
    /// </summary>
    public class StackPanel : yw0.gwm<Qw3.kwG>
    {
        public StackPanel(bool vertical = true, double spacing = 0.0, bool stretch = true, params Qw3.kwG[] controls) : base(vertical, spacing, stretch, controls)
        {
        }

        public StackPanel(bool vertical = true, double spacing = 0.0, bool stretch = true, IEnumerable<Qw3.kwG> controls = null) : base(vertical, spacing, stretch, controls)
        {
        }

        /// <summary>The space between two neighbouring children.</summary>
        public double Spacing
        {
            get { return YYx0(); }
            set { NYxC(value); }
        }

        public void SetSpacing(double value)
        {
            NYxC(value);
        }

        /// <summary>Adds one control at the end of the stack.</summary>
        public void Add(Qw3.kwG control, bool refresh = true)
        {
            AddControl(control, refresh);
        }

        /// <summary>Adds the controls in order at the end of the stack.</summary>
        public void Add(params Qw3.kwG[] controls)
        {
            AddControls(controls);
        }

        public void AddChild(Qw3.kwG control, bool refresh = true)
        {
            AddControl(control, refresh);
        }

        public void AddRange(IEnumerable<Qw3.kwG> controls)
        {
            AddControlRange(controls);
        }

        /// <summary>Replaces the controls of the stack with these, in order.</summary>
        public void SetChildren(params Qw3.kwG[] controls)
        {
            ClearControls();
            AddControls(controls);
        }

        /// <summary>Removes every control.</summary>
        public void Clear()
        {
            ClearControls();
        }

        public void ClearChildren()
        {
            ClearControls();
        }

        /// <summary>The control at this place in the stack, counted from 0.</summary>
        public Qw3.kwG GetChild(int index)
        {
            return GetControl(index);
        }

        /// <summary>Set in an initializer: whether children are stretched across the stack.</summary>
        public bool StretchChildren
        {
            set { GYxz(value); }
        }

        public void SetWidth(double value)
        {
            Width = value;
        }

        public void SetVisible(bool value)
        {
            Visible = value;
        }
    }
}
