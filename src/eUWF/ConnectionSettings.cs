using System;
using NOib;

namespace eUWF {
    public class ConnectionSettings: YOL6.TOLR {
        /// <summary>
        /// The grid row an element sits in; -1 where none was set (build C's twin is
        /// GridLayout.RowProperty).
        /// </summary>
        public static readonly cOiT<int> gUWs = new cOiT<int>(nameof(gUWs), -1);
        /// <summary>
        /// The grid column an element sits in; -1 where none was set (build C's twin is
        /// GridLayout.ColumnProperty).
        /// </summary>
        public static readonly cOiT<int> bUW9 = new cOiT<int>(nameof(bUW9), -1);
    }
}
