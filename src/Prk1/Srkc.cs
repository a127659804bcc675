/*
 * Defines a check-type command whose value must be a bool. Its constructors set the initial value
 * and the primary, second and extra shortcuts, taken either as shortcut objects or as key
 * combinations split into modifiers and key code.
 */
using Quaratia.Constants;
using Quaratia.Platform.Component.Commands;
using crkW = Quaratia.Commands.Shortcuts.CommandShortcut;
using System;
using Trex;
using fraD;
using crkO = Quaratia.Commands.Command;
using Dix;
using FHt;
using DfF;

namespace Prk1
{
  public class Srkc : crkO
  {
    public Srkc(bool value = false, crkW shortcut = null, crkW secondShortcut = null, params crkW[] altShortcuts)
      : base(CommandType.Check)
    {
      this.Value = value;
      this.Shortcut = shortcut;
      this.XcoJ(secondShortcut);
      // Extra shortcuts are added one by one through AddAltShortcut, but only when jHD.F2en
      // accepts the array.
      if (!jHD.F2en<crkW>(altShortcuts))
        return;
      jHD.y21F<crkW>(altShortcuts, new Action<crkW>(this.AddAltShortcut));
    }

    public Srkc(bool value, AxKeys shortcut)
      : base(CommandType.Check)
    {
      this.Value = value;
      this.Shortcut = new crkW(KeyExtensions.GetModifiers(shortcut), KeyExtensions.GetKeyCode(shortcut));
    }

    public Srkc(bool value, AxKeys shortcut, AxKeys secondShortcut = AxKeys.None)
      : base(CommandType.Check)
    {
      this.Value = value;
      this.Shortcut = new crkW(KeyExtensions.GetModifiers(shortcut), KeyExtensions.GetKeyCode(shortcut));
      // The second shortcut is always built, even from the AxKeys.None default.
      this.XcoJ(new crkW(KeyExtensions.GetModifiers(secondShortcut), KeyExtensions.GetKeyCode(secondShortcut)));
    }

    public override object Value
    {
      set
      {
        // Any non-bool value, including null, throws InvalidOperationException before the base
        // setter runs.
        if (!(value is bool))
          throw new InvalidOperationException(nf1.i2JE(xraI.qESJ(545992)));
        base.Value = value;
      }
    }

    /// <summary>
    /// The notify argument is ignored, and the base always receives false.
    /// </summary>
    public override void VFSo<T>(GreV<T> source, bool notify = true) => base.VFSo<T>(source, false);

    public void Ico2(GreV<bool> state)
    {
      if (object.Equals(this.Value, (object) state.Value) || this.Indeterminate != state.Indeterminate)
      {
        this.Indeterminate = state.Indeterminate;
        this.pcoX = !state.Indeterminate && !state.Value;
        this.vco3(EventArgs.Empty);
      }
      // Fire runs after the check whether or not the state was copied.
      this.Fire();
    }

    private void AddAltShortcut(crkW shortcut) => this.lcod().Add(shortcut);
  }
}
