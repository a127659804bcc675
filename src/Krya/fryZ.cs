/*
 * Holds an immutable long as a ScalarType.Long scalar; ynqS returns one shared zero instance made
 * in the static constructor, and overrides convert the value to other numeric types.
 */
using Dry3;
using System;
using System.Diagnostics.CodeAnalysis;
using Quaratia.Platform.ObjectPersistanceContext;
using Yry4;
using uzg;


namespace Krya
{
    public class fryZ : BryG
    {
        public override ScalarType Type { get { return ScalarType.Long; } }
        protected override Object Value { get { return number; } }
        private readonly long number;

        private static readonly fryZ zero;
        public static fryZ ynqS() { return zero; } 
        static fryZ()
        {
            zero = new fryZ(0L);
        }

        public fryZ(long value)
        {
            number = value;
        }

        /// <summary>
        /// In an unchecked context this keeps only the low 32 bits, so 4294967297 gives 1.
        /// </summary>
        public override int TF5l() { return (int)number; }
        public override long PF59() { return number; }
        public override float tF5D() { return number; }
        public override double SF5L() { return number; }
    }
}
