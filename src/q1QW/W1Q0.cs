/*
 * Changes the Name of one object. The constructor records the object's current name and the new
 * one. Commit applies the new name and vLCy writes the recorded name back, each before calling the
 * base. ELC1 yields the object unless iL5i returns true, and EditedOuterObjects yields FORD of it.
 */
using cOam;
using eI6b;
using R1w1;
using System.Collections.Generic;
using wORE;

namespace q1QW
{
    public class W1Q0 : D1wy
    {
        private readonly string originalName;
        private readonly string changedName;

        private readonly FI6j renamedObject;

        public W1Q0(FI6j target, string newName) : base(true)
        {
            // Read at construction, so vLCy restores this value even if the name changed again
            // before Commit.
            originalName = target.Name;
            renamedObject = target;
            changedName = newName;
        }

        public FI6j s1QX() { return renamedObject; }

        public override void Commit()
        {
            s1QX().Name = changedName;

            base.Commit();
        }

        public override void vLCy()
        {
            s1QX().Name = originalName;

            base.vLCy();
        }

        public override System.Collections.Generic.IEnumerable<FI6j> ELC1(bool granular = false)
        {
            if (iL5i()) yield break;
            yield return s1QX();
        }

        public override System.Collections.Generic.IEnumerable<GOad> EditedOuterObjects
        {
            get
            {
                yield return s1QX().FORD();
            }
        }
    }
}
