/*
 * Carries a group of ruler guides for an event, copied into a private list when the object is
 * built.
 */
using System;
using System.Collections.Generic;
using TYi;

namespace kYe {
  public class RulerGuidesEventArgs : EventArgs {
    public IEnumerable<RulerGuide> Guides { get { return this.guides; } }
    private readonly List<RulerGuide> guides;

    public RulerGuidesEventArgs(IEnumerable<RulerGuide> guides) {
      this.guides = new List<RulerGuide>(guides);
    }
  }
}
