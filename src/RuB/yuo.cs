using System;
using System.Collections.Generic;
using System.Linq;

namespace RuB
{
    /// <summary>
    /// Build C's widget search over the loaded libraries (readable copy: GrXf.WidgetSearch; build A's
    /// library manager holds one as its library group). The library manager (g7n.P7f) owns one and
    /// sets its libraries; the widget list (fQj.rQC) listens for changes. Only the library list and
    /// the change event are written here; the categories, search and row lookup (Count, EtbQ, ctbG,
    /// btb1, which fQj.rQC uses) are not yet.
    /// </summary>
    public class yuo
    {
        private readonly global::Events.WeakEvent<EventArgs> changed = new global::Events.WeakEvent<EventArgs>();

        /// <summary>
        /// The libraries to search through.
        /// </summary>
        private List<FGa.TGu> libraries = new List<FGa.TGu>();

        public void gtb8(Hg3.agl<object, EventArgs> value)
        {
            changed.Add(value, true);
        }

        public void Ktbd(Hg3.agl<object, EventArgs> value)
        {
            changed.Remove(value);
        }

        public IEnumerable<FGa.TGu> etbZ()
        {
            return libraries;
        }

        /// <summary>
        /// The sequence is copied to a list, so later changes to the caller's collection don't
        /// change what is searched; listeners are told on every assignment.
        /// </summary>
        public void qtbC(IEnumerable<FGa.TGu> value)
        {
            libraries = value.ToList();
            changed.Raise(this, EventArgs.Empty);
        }
    }
}
