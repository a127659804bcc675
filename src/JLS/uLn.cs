/*
 * Converts PrototypeLinkStyle values to strings and back, using the same qESJ integer keys in both
 * directions so that a round trip returns the original value; an unrecognised value in either
 * direction throws.
 */
using Quaratia.DocumentModel.Generators;  

namespace JLS
{
  public static class uLn
  {
    public static string SgBm(this PrototypeLinkStyle style) 
    {
      switch(style)
      {
        case PrototypeLinkStyle.AlwaysDisplayTargets:
          return fraD.xraI.qESJ(353426);
        case PrototypeLinkStyle.DisplayMultipleTargetsOnly:
          return fraD.xraI.qESJ(353470);
        case PrototypeLinkStyle.NeverDisplayTargets:
          return fraD.xraI.qESJ(353526);
        default:
          // Reached for any numeric value cast to PrototypeLinkStyle outside the three named
          // members.
          throw new System.Exception(fraD.xraI.qESJ(353568)); 
      }
    }
    
    public static PrototypeLinkStyle QgBU(object value) 
    {
      // The cast throws InvalidCastException for a value that is not a string.
      if((string)value==fraD.xraI.qESJ(353426))
        return PrototypeLinkStyle.AlwaysDisplayTargets;
      if((string)value==fraD.xraI.qESJ(353470))
        return PrototypeLinkStyle.DisplayMultipleTargetsOnly;
      if((string)value==fraD.xraI.qESJ(353526))
        return PrototypeLinkStyle.NeverDisplayTargets;
      throw new System.Exception(fraD.xraI.qESJ(353568));
    }
  }
}
