/*
 * TAAT is a VAAB built from properties whose Text is read from WAAb().
 */
namespace mAAj {
  public class TAAT : UAAY.VAAB {
      public TAAT(qOZB.iOZi properties) : base(properties){}
      /// <summary>
      /// Assigning Text has no effect, because the setter discards the value.
      /// </summary>
      public string Text {get => WAAb().Text; set {}}
  }
}
