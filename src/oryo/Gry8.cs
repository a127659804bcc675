/*
 * Holds an immutable float as a ScalarType.Single scalar, with a shared zero instance from jnq4
 * and overrides converting the value to int, long, float and double.
 */
using System;
using Quaratia.Platform.ObjectPersistanceContext;
using Dry3;

namespace oryo
{
    public class Gry8 : BryG
    {
        public override ScalarType Type { get { return ScalarType.Single; } }
        protected override object Value { get { return number; } }
        private readonly float number;
        private static readonly Gry8 zero;
        public static Gry8 jnq4() { return zero; }
        static Gry8()
        {
            zero = new Gry8(0f);
        }

        public Gry8(float value)
        {
            number = value;
        }

        /// <summary>
        /// The cast truncates toward zero, so 2.9 gives 2 and -2.9 gives -2.
        /// </summary>
        public override int TF5l() { return (int)number; }
        public override long PF59() { return (long)number; }
        public override float tF5D() { return number; }
        public override double SF5L() { return number; }
    }
}
