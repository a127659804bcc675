/*
 * Provides extension methods that answer questions about an object by climbing its oFz parents via
 * h0gM. They find the nearest enclosing yYH set, or test whether one object is above or equal to
 * another in that chain.
 */
using System;

using Quaratia.DocumentModel.Objects;

using OYs;

using pJE;

using YgM;

using YJv;

using zYA;

namespace vFm {
  public static class MFw {
    /// <summary>
    /// A yYH is returned as itself, and an oFz is replaced by its parent and tried again; anything
    /// else, including a null parent, gives null.
    /// </summary>
    public static yYH AsDiagramObjectSet(this object value) {
      switch (value) {
        case yYH set: return set;
        case oFz relationship: return relationship.h0gM().AsDiagramObjectSet();
      }
      return default(yYH);
    }

    public static bool IsDiagramObjectSet(this object value) {
      return value.AsDiagramObjectSet() != null;
    }

    /// <summary>
    /// Returns the nearest yYH whose Repeater passes the predicate; if none passes, the first
    /// non-oFz object reached is cast to tJh.
    /// </summary>
    public static tJh SelectLastRepeater(this object value, igb<IIsolates, bool> predicate) {
      switch (value) {
        case yYH set when predicate.Invoke(set.Repeater): return set;
        case oFz relationship: return relationship.h0gM().SelectLastRepeater(predicate);
      }
      return (tJh)value;
    }

    /// <summary>
    /// Checks the chain from the relationship's parent upward; the climb stops after the first
    /// parent that is not an oFz.
    /// </summary>
    public static bool Ances(this object ancestor, object relationship) {
      var current = ((oFz)relationship).h0gM();

      while (current != null) {
        if (current == ancestor) return true;

        current = (current as oFz)?.h0gM();
      }

      return false;
    }

    /// <summary>
    /// True when value is the relationship's M0TD() diagram, or when that diagram is an oFz with
    /// value among its parents.
    /// </summary>
    public static bool CorrespondsTo(this object value, object relationship) {
      var diagram = ((oJ2)relationship).M0TD();

      if (diagram == value) return true;

      var parent = diagram as oFz;

      if (parent == null) return false;

      return value.Ances(parent);
    }
  }
}
