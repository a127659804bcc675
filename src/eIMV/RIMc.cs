/*
 * RIMc is a custom attribute with a parameterless constructor and a string constructor, both of
 * which call dLvA.DLvO.MTTr.
 */
using System;

namespace eIMV
{
    public class RIMc : Attribute
    {
        internal static RIMc instance;
        public RIMc()
        {
            dLvA.DLvO.MTTr();
        }

        /// <summary>
        /// The value argument is not kept, so both forms of the attribute act the same way.
        /// </summary>
        public RIMc( string value )
        {
            dLvA.DLvO.MTTr();
        }

        internal static bool HasNoInstance()
        {
            return instance == null;
        }

        internal static RIMc GetInstance()
        {
            return instance;
        }
    }
}
