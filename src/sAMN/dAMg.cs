/*
 * dAMg is a lAMw.UAME implementing FAAz.uAAp and YAA2.NAAJ.
 */
namespace sAMN {
  public class dAMg : lAMw.UAME, FAAz.uAAp, YAA2.NAAJ {
      /// <summary>
      /// The context argument is accepted but nothing from it is stored.
      /// </summary>
      public dAMg(hOS0.ProjectObjectReference context) {}
  }
}
