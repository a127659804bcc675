/*
 * Groups edits into one composite that reads its data and its ELC1 and EL5b results from the first
 * item of c1G9(), and calls Data.NI7Y() once after the base commit or undo.
 */
using System.Collections.Generic;
using FuXR;
using hUXG;
using MV8j;
using RIkh;

namespace v1mK
{
    public class M1mu : v1Gq.CompositeEdit, M1dF.M1dL
    {
        private readonly ValueTypes.ValuePair<int, int>? selectionStart;
        private readonly ValueTypes.ValuePair<int, int>? selectionEnd;

        public ValueTypes.ValuePair<int, int>? sL5t()
        {
            return selectionStart;
        }

        public ValueTypes.ValuePair<int, int>? xL5d()
        {
            return selectionEnd;
        }

        public override IEnumerable<eI6b.FI6j> ELC1(bool a = false)
        {
            return eVaz.mVap.First(c1G9()).ELC1(a);
        }

        public override IEnumerable<eI6b.FI6j> EL5b()
        {
            return eVaz.mVap.First(c1G9()).EL5b();
        }

        /// <summary>
        /// Forwards to the base Add; the new modifier hides the base overloads.
        /// </summary>
        public new void Add(R1w1.D1wy edit)
        {
            base.Add(edit);
        }

        public new void Add(R1w1.D1wy[] edits)
        {
            base.Add(edits);
        }

        public override void Commit()
        {
            base.Commit();

            Finish();
        }

        public override void vLCy()
        {
            base.vLCy();

            Finish();
        }

        private void Finish()
        {
            Data.NI7Y();
        }

        /// <summary>
        /// The first item of c1G9() must be a t1dH.n1d9; otherwise the as cast yields null and
        /// reading Data throws NullReferenceException.
        /// </summary>
        public WIkm Data => (eVaz.mVap.First(c1G9()) as t1dH.n1d9).Data;
    }
}
