/*
 * Event data pairing a column index with its ColumnInfo, both fixed at construction and exposed
 * read-only.
 */
using System;
namespace QuaratiaRP {
    public class ColumnEventArgs : EventArgs {
        private readonly int _column;
        private readonly ColumnInfo _info;

        public int Column {
            get {
                return _column;
            }
        }

        public ColumnInfo Info {
            get {
                return _info;
            }
        }

        /// <summary>
        /// Stores both arguments as given, without range or null checks.
        /// </summary>
        public ColumnEventArgs(int column, ColumnInfo info) {
            _column = column;
            _info = info;
        }
    }
}
