/*
 * Holds a horizontal and a vertical LayoutAlignment in read-only fields, with value equality
 * through ==, != and both Equals overloads, a check that both axes sit at or below Far in the
 * enum's order, and a shared Default of Near on both axes.
 */
using System;
using Quaratia.Platform;

namespace Orkk
{
    public struct AlignmentPair
    {
        public readonly LayoutAlignment Horizontal;
        public readonly LayoutAlignment Vertical;
        public static AlignmentPair Default;

        /// <summary>
        /// The first argument becomes Horizontal and the second Vertical.
        /// </summary>
        public AlignmentPair(LayoutAlignment a, LayoutAlignment b)
        {
            Horizontal = a;
            Vertical = b;
        }

        public static bool operator ==(AlignmentPair a, AlignmentPair b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(AlignmentPair a, AlignmentPair b)
        {
            return !(a == b);
        }

        public bool Equals(AlignmentPair a)
        {
            if (a.Horizontal != Horizontal)
            {
                return false;
            }
            return a.Vertical == Vertical;
        }

        public override bool Equals(object a)
        {
            // Null or any other boxed type gives false before the cast.
            if (!(a is AlignmentPair))
            {
                return false;
            }
            return Equals((AlignmentPair)a);
        }

        public bool IsBasic()
        {
            // Compares by the enum's underlying order, so any value ordered after Far on either
            // axis fails.
            if (Horizontal > LayoutAlignment.Far)
            {
                return false;
            }
            return Vertical <= LayoutAlignment.Far;
        }
        /// <summary>
        /// Runs once at type initialisation, before Default is first read.
        /// </summary>
        static AlignmentPair()
        {
            Default = new AlignmentPair(LayoutAlignment.Near, LayoutAlignment.Near);
        }
    }
}
