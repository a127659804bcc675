/*
 * Implements an interaction mode that drags the editor's view with the pointer. HO53 turns the
 * mode on only while Control or Alt is held and U0i.vOF3 accepts the editor's dGCA value, and it
 * calls editor.kGVS only when that state changes. eFjT records the drag origin on the first press,
 * LFjJ moves the editor's cGCU value against the pointer's travel, and KFjn or pFjZ end the drag.
 * The dragging flag shared by these calls means LFjJ does nothing until eFjT has run.
 */
using System.Runtime.CompilerServices;
using C7v = K7T.C7v;
using Cib = Dix.KeyExtensions;
using FrbA = lrbk.FrbA;
using frkx = srkn.frkx;
using HQ4 = sQP.HQ4;
using O78 = B7o.O78;
using srxh = irxv.srxh;
using T0R = P09.T0R;
using U0i = q0Y.U0i;

namespace OBy
{
  public class P0z : T0R
  {
    private bool dragging = false;
    private srxh dragOrigin;
    private bool enabled;
    /// <summary>
    /// Set only around the jGCQ call in LFjJ, so a move that arrives while that call is running is
    /// ignored.
    /// </summary>
    private bool scrolling;

    [SpecialName]
    public override frkx NFj4() => frkx.tc9m();

    [SpecialName]
    public override bool dFjw() => true;

    [SpecialName]
    public override bool hFjE() => true;

    [SpecialName]
    public override bool pFjj() => true;

    [SpecialName]
    public override bool yFj8() => true;

    public P0z(HQ4 editor)
      : base(editor)
    {
    }

    [SpecialName]
    public bool xO5F() => this.enabled;

    [SpecialName]
    private void SetEnabled(bool value) => this.enabled = value;

    public void HO53(HQ4 editor)
    {
      // Both the key check and the U0i.vOF3 check must pass for the mode to be on.
      bool flag = (Cib.HasControl(O78.jq5V().TFR2()) || Cib.HasAlt(O78.jq5V().TFR2())) && U0i.vOF3(editor.dGCA());
      if (this.xO5F() == flag)
        return;
      this.SetEnabled(flag);
      editor.kGVS();
    }

    public override bool eFjT(HQ4 editor, C7v message, FrbA g)
    {
      if (!this.dragging)
      {
        this.dragging = true;
        // The origin is captured only on the first press, so repeated presses during one drag keep
        // the same reference point.
        this.dragOrigin = editor.EG8k();
        editor.MGXN(frkx.pc9Q());
      }
      return true;
    }

    public override bool LFjJ(HQ4 editor, C7v message, FrbA g)
    {
      if (this.dragging && !this.scrolling)
      {
        this.scrolling = true;
        // Subtracts the pointer's offset from the origin, e.g. cGCU 100 with a 30 offset gives 70.
        editor.jGCQ(editor.cGCU() - (editor.eGtk() - this.dragOrigin));
        this.scrolling = false;
        editor.vGVs();
      }
      return true;
    }

    public override bool KFjn(HQ4 editor, C7v message, FrbA g)
    {
      this.dragging = false;
      editor.FGX0();
      return true;
    }

    /// <summary>
    /// Also clears the drag, so a later LFjJ does nothing after the mode is left.
    /// </summary>
    public override void pFjZ(HQ4 editor, T0R nowActions)
    {
      this.dragging = false;
      editor.FGX0();
    }
  }
}
