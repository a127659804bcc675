/*
 * Keeps a spin box and a slider in step: text edits and commits copy into the slider, slider moves
 * write back to the spin box, and the slider's enabled state follows the spin box.
 */
using System;

namespace wKd
{
  public class sK3 : cwp.AwM
  {
    public readonly Quaratia.NumericSpinBox phf;
    public readonly kwV.XwK ghT;
    private bool updatingInput;

    private void OnInputTextChanged(object sender, EventArgs e)
    {
      if (this.updatingInput || hUM.aUs.D2qK(this.phf.Text))
        return;
      this.ghT.Value = this.phf.Value;
    }

    private void OnSliderValueChanged(object sender, EventArgs e)
    {
      // The flag stops the spin box's text-change handler from writing this value back into the
      // slider.
      this.updatingInput = true;
      this.phf.Value = this.ghT.Value;
      this.updatingInput = false;
    }

    private void OnInputEnabledChanged(object sender, EventArgs e)
    {
      this.ghT.VYLW(this.phf.yYLP());
    }

    private void OnInputCommitted(object sender, EventArgs e)
    {
      this.ghT.Value = this.phf.Value;
    }
  }
}
