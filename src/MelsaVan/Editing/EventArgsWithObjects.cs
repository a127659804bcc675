/*
 * Event arguments that carry a fixed list of diagram items and a Cancel flag, which handlers can
 * set and the raiser can read back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelsaVan.Editing
{
    public class EventArgsWithObjects : EventArgs
    {
        private readonly IEnumerable<DiagramItem> _objects;
        private bool _cancel;

        public EventArgsWithObjects(IEnumerable<DiagramItem> objects)
        {
            // ToList copies the items, so later changes to the caller's sequence aren't seen, and
            // a null argument throws.
            _objects = objects.ToList();
        }

        public IEnumerable<DiagramItem> Objects
        {
            get { return _objects; }
        }

        public bool Cancel
        {
            set { _cancel = value; }
            get { return _cancel; }
        }
    }
}
