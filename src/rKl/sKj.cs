/*
 * Keeps a property's value and a text box in step in both directions. When the property value
 * changes, the box is refreshed; leaving the box or pressing Enter calls OYUP on the box and icmQ
 * on the client's controller. Committed text is written back to the property only if it passes a
 * check, and otherwise the box reverts to the property's value.
 */
using NK9;
using System;

namespace rKl
{
  public class sKj : KKR
  {
    private iej.eew client;
    private readonly DrkD.irkI property;
    private readonly wWE.mWT textBox;

    private iej.eew Client
    {
      get
      {
        return this.client;
      }
      set
      {
        this.client = value;
      }
    }

    private DrkD.irkI GetProperty()
    {
      return this.property;
    }

    private wWE.mWT GetTextBox()
    {
      return this.textBox;
    }

    private void OnPropertyEnabledChanged(object a, EventArgs b) => this.VYLW(((DrkD.irkI) a).echZ());

    private void OnPropertyValueChanged(object a, EventArgs b)
    {
      // A null value shows as empty text, and the box is only rewritten when its text differs, so
      // value 5 with text "5" leaves the box alone.
      object obj = this.GetProperty().Info.Value;
      string str = obj != null ? obj.ToString() : (string) null;
      if (str == null)
        str = "";
      if (!str.Equals(this.GetTextBox().Text))
      {
        // The property info is cast to drhn.Xrhx, and its iFHc result goes to the box's fYS0
        // before the new text is set.
        drhn.Xrhx xrhx = (drhn.Xrhx) (object) this.GetProperty().Info;
        this.GetTextBox().fYS0(xrhx.iFHc());
        this.GetTextBox().Text = str;
      }
    }

    private void OnTextBoxLeave(object a, B5z.g5l b)
    {
      ((wWE.mWT) a).OYUP();
      this.Client.Controller.icmQ();
      b.IqF5(true);
    }

    private void OnTextBoxKeyDown(object a, P7V.y7K b)
    {
      // Keys other than Enter pass through, while Enter does the same steps as leaving the box.
      if (b.sqFb() != Quaratia.Constants.AxKeys.Enter)
        return;
      ((wWE.mWT) a).OYUP();
      this.Client.Controller.icmQ();
      b.CqFz(true);
    }

    private void OnTextBoxTextCommitted(object a, EventArgs b)
    {
      double result;
      // Text is accepted if D21i holds for EYyK and the text, or if it parses as a double once a
      // fixed string is removed; for example, "abc" fails both and is replaced by the property's
      // value.
      if (!FHt.jHD.D21i<string>(this.GetTextBox().EYyK(), this.GetTextBox().Text)
          && !double.TryParse(this.GetTextBox().Text.Replace(fraD.xraI.qESJ(19288), ""), out result))
      {
        this.GetTextBox().Text = this.GetProperty().Info.Value.ToString();
        return;
      }
      this.GetProperty().Info.Value = (object) this.GetTextBox().Text;
    }

    public override void Dispose()
    {
      base.Dispose();
      this.Client = (iej.eew) null;
    }
  }
}
