/*
 * Lazily filters a sequence by membership in another sequence, a set, or a set of keys selected
 * from each element, keeping source order and duplicates.
 */
using System.Collections.Generic;
using zVPW;
using LVaf;
namespace eVaz{
 public static partial class mVap{
  public static IEnumerable<T> Intersection<T> 
  (this IEnumerable<T> source,IEnumerable<T> other){
   foreach(var x in source){
    // Yields x when IVRU(other, x) is true, passing the whole other sequence for each element.
    if(IVRU(other,x)) yield return x;
   }
  }
  public static IEnumerable<T> Intersection<T> 
  (this IEnumerable<T> source,PVPe<T> set){
   foreach(var x in source){
    if(set.Contains(x)) yield return x;
   }
  }
  public static IEnumerable<T> IntersectAny<T> 
  (this IEnumerable<T> source,IEnumerable<T>[] others){
   foreach(var x in source){
    foreach(var other in others){
     // Yields x once for each matching other, so two matches yield it twice.
     if(IVRU(other,x)) yield return x;
    }
   }
  }
  public static IEnumerable<T> IntersectBy<T,TVal>
  (IEnumerable<T> source,Dictionary<T,TVal> dict){
   // Keys goes in as a plain sequence, so this uses the IVRU overload.
   return source.Intersection(dict.Keys);
  } 
  public static IEnumerable<T> IntersectBy<T,TOther>
  (this IEnumerable<T> source,PVPe<TOther> set,
   gVah<T,TOther> selector){    
   foreach(var x in source){
    if(set.Contains(selector.Invoke(x))) yield return x;
   }
  }
 }
}
