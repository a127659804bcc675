/*
 * Hands out entries with sequential ids from one static counter shared by both factory methods;
 * each entry records whether it is numbered, and its two flags are always opposites.
 */
namespace GeneratePrototype.Function.Export {
    public class SequenceEntry {
        private static int _nextId;
        private readonly int _id;
        private readonly bool _unnumbered;
        private readonly bool _numbered;
        /// <summary>
        /// Resets the shared counter, so the next entry created takes this value; for example,
        /// setting 5 gives the next three entries ids 5, 6 and 7.
        /// </summary>
        public static int NextId {
            set {
                _nextId = value;
            }
        }
        public int Id {
            get {
                return _id;
            }
        }
        public bool Unnumbered {
            get {
                return _unnumbered;
            }
        }
        public bool Numbered {
            get {
                return _numbered;
            }
        }
        public static SequenceEntry CreateUnnumbered() {
            int id = _nextId;
            _nextId = id + 1;
            return new SequenceEntry(id, true);
        }
        public static SequenceEntry CreateNumbered() {
            int id = _nextId;
            _nextId = id + 1;
            return new SequenceEntry(id, false);
        }
        private SequenceEntry(int id, bool unnumbered) {
            dLvA.DLvO.MTTr();
            _id = id;
            _unnumbered = unnumbered;
            _numbered = !unnumbered;
        }
    }
}
