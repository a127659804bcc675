using System;

namespace EO07 {
    /// <summary>
    /// Holds a reference to one item with the id it was built from. Disposing it disposes the held
    /// item and clears the source and context.
    /// </summary>
    public class QO0k : IDisposable {
        private BODs.jODF _source;

        private wORE.RORG _item;

        private cOam.GOad _context;

        private readonly Guid _id;

        private bool _isMarked;

        public QO0k(wORE.RORG item) {
            dLvA.DLvO.MTTr();
            SetContext(item.FORD());
            _id = item.bORZ();
            _item = item;
            _source = null;
        }

        /// <summary>
        /// Built from an id alone, the holder starts with no item, so FO0J reports false until an
        /// item is set.
        /// </summary>
        public QO0k(Guid id) {
            dLvA.DLvO.MTTr();
            _id = id;
        }

        public void Dispose() {
            _source = null;
            SetContext(null);
            // The null check keeps a second Dispose call from disposing the item twice.
            if (_item != null) {
                _item.Dispose();
                _item = null;
            }
        }

        public void HO0D(BODs.jODF source, cOam.GOad context) {
            SetContext(context);
            _source = source;
        }

        public cOam.GOad sO06() {
            return _context;
        }

        private void SetContext(cOam.GOad context) {
            _context = context;
        }

        public Guid RO04() {
            return _id;
        }

        public bool FO0J() {
            return (_item != null);
        }

        public bool gO0p() {
            return _isMarked;
        }

        private void SetMarked(bool value) {
            _isMarked = value;
        }

        public void GO0C() {
            SetMarked(true);
        }

        /// <summary>
        /// May return null, because EnsureItem does not assign an item here.
        /// </summary>
        public wORE.RORG NOWr() {
            if (_item == null) {
                EnsureItem();
            }
            return _item;
        }

        private void EnsureItem() {
        }
    }
}
