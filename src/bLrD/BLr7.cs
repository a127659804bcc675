/*
 * Subclass of eLxi.mLxb with a static factory that writes its argument to the console and builds
 * an error-typed instance, plus accessors for a shared static instance.
 */
using System;

namespace bLrD {
    public class BLr7 : eLxi.mLxb {
        internal static BLr7 s_instance;
        public static eLxi.mLxb lLrC(object value)
        {
            System.Console.WriteLine(lLQ0.ELQe.ULf1(555104), value);
            // The returned object's fields come only from fixed lookups, not from value.
            return new BLr7(lLQ0.ELQe.ULf1(555180), Quaratia.StringFunctionsParser.Type.Error, lLQ0.ELQe.ULf1(555198));
        }
        public BLr7(string name, Quaratia.StringFunctionsParser.Type type, string description) : base(name, type, description)
        {
            dLvA.DLvO.MTTr();
        }
        /// <summary>
        /// True while s_instance is still null.
        /// </summary>
        internal static bool IsInstanceMissing()
        {
            return s_instance == null;
        }
        internal static BLr7 GetInstance()
        {
            return s_instance;
        }
    }
}
