/*
 * Padded header cell whose text is stored upper-cased and whose width follows its content. When
 * attached, the content gets padding lUar for empty text or yUag otherwise, unless contentPadding
 * overrides it, and a change handler that recomputes the width each time the content changes.
 */
namespace hUl8 {
  using System;
  using vUEa;
  using B12G;
  using B148;
  using gUig;
  using BAW8;
  using XOFN;
  using f1JK;

  public class cUl4: vUEa.oUEl {
    #region Значения

  public static readonly BAW8.BoundingBox lUar = gUig.yUir.Current.vU3K();

    public static BAW8.BoundingBox yUag = gUig.yUir.Current.XU3a();

    public static BAW8.BoundingBox zUaN = gUig.yUir.Current.oU37();

    #endregion

    #region Поля

    public bool iUac;

    /// <summary>
    /// When set, replaces the text-dependent padding chosen in SLpZ.
    /// </summary>
    private System.Nullable<BAW8.BoundingBox> contentPadding;

    #endregion

    #region Свойства

  private string text;

    public System.Nullable<BAW8.BoundingBox> gUlp() {
      return this.contentPadding;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public void zUlz(System.Nullable<BAW8.BoundingBox> a) {
      this.contentPadding = a;
    }

    #endregion

    #region Методы

  /// <summary>
  /// rLpS removes the same handler from the content it receives, so attach and detach stay paired.
  /// </summary>
  protected override void SLpZ(B148.r144 a) {
    this.Content.KO99(this.gUlp() ?? (string.IsNullOrEmpty(this.Text) ? lUar : yUag));
    this.Content.rOHf(new System.EventHandler(this.OnContentChanged));
    this.UpdateWidth();
    base.SLpZ(a);
  }

  protected override void rLpS(B148.r144 a) {
    a.o147().zOHv(new System.EventHandler(this.OnContentChanged));
    base.rLpS(a);
  }

  private void OnContentChanged(object a, System.EventArgs b) {
    this.UpdateWidth();
  }

  private void UpdateWidth() {
    // Width is the content's PO9q plus WO9s plus Padding.
    this.BO9L(this.Content.PO9q() + this.Content.WO9s() + this.Padding);
  }

    public override string Text {
      get {
        return this.text;
      }
      set {
        // Null stays null, and null or empty text selects lUar padding.
        this.text = value?.ToUpper();
        if (this.Content != null) {
          this.Content.KO99(string.IsNullOrEmpty(this.text) ? lUar : yUag);
        }
        this.COF6(false, false);
      }
    }

  public override void OnPaint(f1JK.i1Ju a) {
    // Text is drawn before the base paint runs.
    B12G.C123.v128().fUiY(a.a1Jl(), this.wO9U(), this.Text, this.Font, zUaN.Left + yUag.Left, false);
    base.OnPaint(a);
  }

    #endregion
  }
}
