/*
 * Concrete Err1 over errH.zrrU; its Create override returns a new instance built from an empty
 * style array.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.Platform;
using Trru;
using errR;
using Crr5;

namespace KrrO
{
  public class Orr7:Crr5.Err1<errH.zrrU>
  {
     
    public Orr7(params errH.zrrU[] styles)
      : base(styles) { }
    public Orr7(IEnumerable<errH.zrrU> a)
      : base(a) { }

     public override jrri<errH.zrrU> Create() {
       return new Orr7(Array.Empty<errH.zrrU>());
     }
   } 
}
