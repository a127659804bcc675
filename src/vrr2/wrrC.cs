/*
 * Extension methods that cast their receiver to PropertyValue and read or set its Overridden and
 * Indeterminate flags; a null cast makes the readers return false (Ignore returns true) and the
 * setters do nothing. Jn55 and Kn5y report a value that is both overridden and determinate; Un5J,
 * en54, zn5d, Nn5k and Sn5A build on that test, and hn56 recomputes one value's Overridden flag by
 * comparing it with another value.
 */
using Quaratia.Constants;

using qreK;
using Trex;
using Trru;
using Quaratia.Platform;

namespace vrr2
{
  public static class wrrC
  {
    
    public static bool Overridden(this object prop)
    {
      if((PropertyValue)prop!=null)
      {
        return ((PropertyValue)prop).Overridden;
      }

      return false;
    }

    public static void Override(this object prop)
    {
      if((PropertyValue)prop!=null)
      {
        ((PropertyValue)prop).Overridden=true;
      }
    }

    public static bool Jn55(this object a) {
      if((PropertyValue)a!=null && ((PropertyValue)a).Overridden)
      {
        return !((PropertyValue)a).Indeterminate;
      }

      return false;
    }

    public static bool Kn5y(this object a) {
      if((PropertyValue)a!=null && ((PropertyValue)a).Overridden)
      {
        return !((PropertyValue)a).Indeterminate;
      }

      return false;
    }

    /// <summary>
    /// With b false, being overridden is enough; with b true, the value must also be determinate.
    /// </summary>
    public static bool Un5J(this object a,bool b) {
      if((PropertyValue)a!=null && ((PropertyValue)a).Overridden)
      {
        if(!b)
        {
          return true;
        }

        return !((PropertyValue)a).Indeterminate;
      }

      return false;
    }

    public static bool Ignore(this object prop)
    {
      if((PropertyValue)prop==null)
      {
        return true;
      }

      // The receiver must be a GreV<BoolOverride> here, not just a PropertyValue.
      return StyleProperties.PropertyKeyExtensions.Ignore(((GreV<BoolOverride>)prop).Value);
    }

    public static bool en54(this object a)
    {
      if(a.Kn5y()&&!a.Ignore())
      {
        return true;
      }

      return false;
    }

    public static object zn5d(this object a)
    {
      if(!a.Kn5y())
      {
        return null;
      }

      return ((PropertyValue)a).fF50();
    }

    /// <summary>
    /// Falls back to jrrj unless the value is overridden and determinate.
    /// </summary>
    public static T Nn5k<T>(this GreV<T> a,T jrrj=default)
    {
      if(!Kn5y(a))
      {
        return jrrj;
      }
      
      return a.Value;
    }

    public static bool Sn5A<T>(this GreV<T> a,T Qrey)
    {
      if(!a.Overridden())
      {
        return false;
      }

      // An overridden but indeterminate value matches only a null Qrey.
      if(a.Indeterminate)
      {
        return Qrey==null;
      }

      return a.HasValue((object)Qrey);
    }

    /// <summary>
    /// Passing c as true recomputes the flag even when a is not currently overridden.
    /// </summary>
    public static void hn56(this object a,object b,bool c=false)
    {
      if((PropertyValue)a==null)
      {
        return;
      }

      if(!c && !((PropertyValue)a).Overridden)
      {
        return;
      }

      bool overridden;
      // An indeterminate b leaves a overridden only if a is determinate; otherwise a stays
      // overridden if it is indeterminate or differs from b, so two determinate equal values give
      // false.
      if(((PropertyValue)b).Indeterminate)
      {
        overridden=!((PropertyValue)a).Indeterminate;
      }
      else
      {
        overridden=((PropertyValue)a).Indeterminate || !((PropertyValue)a).HasSameValue((PropertyValue)b);
      }

      ((PropertyValue)a).Overridden=overridden;
    }
  }
}
