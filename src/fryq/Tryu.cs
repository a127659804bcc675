/*
 * Boolean BryG scalar with exactly two instances, created in the static constructor and reached
 * through Gnqh for true and MnqK for false.
 */
using Dry3;
using System;


using Quaratia.Platform.ObjectPersistanceContext;

namespace fryq
{
    public class Tryu : BryG
    {
        public override ScalarType Type { get { return ScalarType.Boolean; } }
        protected override Object Value { get { return flag; } }
        private readonly bool flag;

        private static readonly Tryu trueValue;
        public static Tryu Gnqh() { return trueValue; }
        
        private static readonly Tryu falseValue;
        public static Tryu MnqK() { return falseValue; }

        static Tryu()
        {
            falseValue = new Tryu(false);
            trueValue = new Tryu(true);
        }

        /// <summary>
        /// The private constructor stops outside code from creating more instances, so callers
        /// reuse the two shared ones.
        /// </summary>
        private Tryu(bool flag)
        {
            this.flag = flag;
        }

        /// <summary>
        /// Only the bool accessor is overridden here; the other accessors are inherited unchanged.
        /// </summary>
        public override Boolean BF5c() { return flag; }
    }
}
