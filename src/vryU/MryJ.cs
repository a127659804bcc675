/*
 * Double-precision BryG scalar with a shared zero from mnq6, whose accessors narrow the double to
 * int, long or float.
 */
using System;
using Quaratia.Platform.ObjectPersistanceContext;
using Dry3;

namespace vryU
{
    public class MryJ : BryG
    {
        public override ScalarType Type { get { return ScalarType.Double; } }
        protected override object Value { get { return number; } }
        private readonly double number;

        private static readonly MryJ zero;
        public static MryJ mnq6() { return zero; } 
        static MryJ() 
        {
            // Created once by the static constructor, so every mnq6 call returns the same
            // instance.
            zero = new MryJ(0.0);
        }
        public MryJ(double value) 
        {
            number = value;
        }

        /// <summary>
        /// The casts truncate toward zero (7.8 gives 7). The float cast rounds to the nearest
        /// float, so 0.1 doesn't round-trip to exactly the same double.
        /// </summary>
        public override int TF5l() { return (int)number; }
        public override long PF59() { return (long)number; }
        public override float tF5D() { return (float)number; }
        public override double SF5L() { return number; }
    }
}
