using System;
using Prototype.Library;

namespace eUWF {
    public class ConnectionSettings: YOL6.TOLR {
        /// <summary>
        /// The grid row an element sits in; -1 where none was set (build C's twin is
        /// GridLayout.RowProperty).
        /// </summary>
        public static readonly PropertyKey<int> gUWs = new PropertyKey<int>(nameof(gUWs), -1);
        /// <summary>
        /// The grid column an element sits in; -1 where none was set (build C's twin is
        /// GridLayout.ColumnProperty).
        /// </summary>
        public static readonly PropertyKey<int> bUW9 = new PropertyKey<int>(nameof(bUW9), -1);
    }
}
