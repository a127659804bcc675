using System.Diagnostics;
using System;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Model;
using irxv;
using FHt;

namespace P7V {
  /// <summary>
  /// EventArgs with a key.
  /// </summary>
  [DebuggerDisplay("{ToString()}")]
  public class y7K : System.EventArgs {
    /// <summary>
    /// Keys are mutable so the modifier setters can rewrite them, but the character given at
    /// construction never changes.
    /// </summary>
    private bool handled;
    private AxKeys keys;
    private readonly char? character;
    private bool keyFlag;

    /// <summary>
    /// Initializes a new instance of the <see cref="y7K"/> class.
    /// </summary>
    public y7K(AxKeys keys, char? character = null) {
      SetKeys(keys);
      this.character = character;
    }

    /// <summary>
    /// Get or set whether the event has been handled
    /// </summary>
    /// <value>
    /// <c>true</c> if the event has been handled; otherwise, <c>false</c>.
    /// </value>
    public bool GqFH() => handled;
    public void uqFV(bool handled) => this.handled = handled;

    /// <summary>
    /// Derived from the current keys each time, so it follows any change made by the modifier
    /// setters.
    /// </summary>
    public int yqFp() => Dix.KeyExtensions.ToVirtualKey(sqFb());

    public string rqFX() => bqFa(XqFC(), bqSG());
    /// <summary>
    /// Returns the character itself when printable and the key name otherwise, so a caller always
    /// gets some text for display.
    /// </summary>
    public static string bqFa(char character, AxKeys key) {
      // Control characters, delete and the private-use range U+F700..U+F7FF are not printable
      bool isNonPrintable;
      // Space and below, DEL and the C1 range U+0080..U+009F count as non-printable; for example a
      // space yields the key name, not " ".
      if (character <= ' ' || character == '\x007f' || (character >= '\x0080' && character < '\x00a0'))
        isNonPrintable = true;
      else
        isNonPrintable = character >= '\xf700' && character < '\xf800';
      // Non-printable characters are represented by the key name
      if (isNonPrintable)
        return key.ToString() ?? "";
      // Else return the key's character representation
      return character.ToString() ?? "";
    }

    public AxKeys sqFb() => this.keys;
    private void SetKeys(AxKeys keys) => this.keys = keys;

    /// <summary>
    /// An explicit character from the constructor takes priority; only without one is a character
    /// worked out from the keys.
    /// </summary>
    public char XqFC() {
      var nullable = this.character;
      if (nullable.HasValue)
        return nullable.GetValueOrDefault();
      else
        return B7o.O78.jq5V().rF7s(this.sqFb());
    }

    public bool sqFt() => this.keyFlag;
    public void CqFz(bool value) => this.keyFlag = value;
    public AxKeys MqSj() => Dix.KeyExtensions.GetModifiers(sqFb());
    public AxKeys bqSG() => Dix.KeyExtensions.GetKeyCode(sqFb());
    public bool HqS2() => Dix.KeyExtensions.HasAlt(sqFb());
    /// <summary>
    /// Sets or clears the Alt modifier in the stored keys; Control and Shift below follow the same
    /// pattern.
    /// </summary>
    public void OqSg(bool value) => SetKeys(Dix.KeyExtensions.SetModifiers(this.sqFb(), AxKeys.Alt, value));
    public bool zqSY() => Dix.KeyExtensions.HasControl(sqFb());
    public void mqSn(bool value) => SetKeys(Dix.KeyExtensions.SetModifiers(this.sqFb(), AxKeys.Control, value));
    public bool WqSI() => Dix.KeyExtensions.HasShift(sqFb());
    public void GqSE(bool value) => SetKeys(Dix.KeyExtensions.SetModifiers(this.sqFb(), AxKeys.Shift, value));
    public bool KqS1() => Dix.KeyExtensions.IsModifierKey(sqFb());

    public override string ToString() => String.Format(fraD.xraI.qESJ(368786), Dix.KeyExtensions.Name(sqFb()), this.sqFt());
  }
}
