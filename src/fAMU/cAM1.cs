/*
 * cAM1 is a lAMw.UAME subtype holding an id read through hAMO and a settable Diagram.
 */
using System;
namespace fAMU {
  public class cAM1 : lAMw.UAME  {
      private readonly System.Guid id; public System.Guid hAMO() => id;

      nAMp.HAM2 diagram; public nAMp.HAM2 Diagram { get => diagram; set {diagram=value;}}
  }
}
