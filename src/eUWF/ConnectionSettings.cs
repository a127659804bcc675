/*
 * Holds two static integer settings on a YOL6.TOLR subclass: a maximum length and a network port.
 */
using System;
using NOib;

namespace eUWF {
    public class ConnectionSettings: YOL6.TOLR {
        public static readonly cOiT<int> MaximumLength = new cOiT<int>("Maximum length", 60, 1, Int32.MaxValue, c: 1);
        public static readonly cOiT<int> Port = new cOiT<int>("Port", 60, 0, 65535);
    }
}
