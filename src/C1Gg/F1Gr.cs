/*
 * Wraps a diagram change as a reversible edit that holds the diagram's state before and after. The
 * static factories build the after-state by copying the current state and altering the copy, and
 * some return null when nothing would change. Commit installs the after-state through WLCZ, and
 * vLCy reinstalls the before-state. O1G1 leaves the after-state empty, so Commit instead records
 * whatever state the diagram holds at that moment.
 */
using System.Collections.Generic;
using System.Linq;
using cOam;
using eI6b;
using KIK0;
using pIlu;
using SIDp;
using wORE;

namespace C1Gg
{
    public class F1Gr : R1w1.D1wy
    {
        private readonly xID2 _diagram;
        private rIlS _newState;
        private readonly rIlS _oldState;

        private F1Gr(xID2 diagram, rIlS newState, rIlS oldState) : base(true)
        {
            _diagram = diagram;
            _newState = newState;
            _oldState = oldState;
        }

        public static F1Gr P1GN(object diagram, IEnumerable<FI6j> shapes)
        {
            // Works on a copy so the diagram's live state can serve as the before-state. A zero
            // result from rIla means nothing changed, so no edit is made.
            var newState = (rIlS) ((xID2)diagram).tLCX().Copy();
            if (newState.rIla(shapes.Select(obj => obj.bORZ()).ToList()) == 0)
                return null;

            return new F1Gr((xID2)diagram, newState, ((xID2)diagram).tLCX());
        }

        public static IEnumerable<F1Gr> r1Gc(object diagram, IEnumerable<AnnotationCollection> frags)
        {
            // This is read once, when enumeration starts. Every fragment's edit starts from this
            // same state, because CreateForFragment never reassigns it.
            var oldState = ((xID2)diagram).tLCX();

            foreach (var frag in frags)
                yield return CreateForFragment(diagram, ref oldState, frag);
        }

        public static F1Gr d1GV(object diagram, object fragment, IEnumerable<FI6j> objectsToRemove = null)
        {
            var oldState = ((xID2)diagram).tLCX();
            return CreateForFragment(diagram, ref oldState, fragment, objectsToRemove);
        }

        private static F1Gr CreateForFragment(object diagram, ref rIlS oldState, object fragment, IEnumerable<FI6j> objectsToRemove = null)
        {
            rIlS newState = (rIlS) oldState.Copy(oldState.FORD(), out var idMap);

            // The copy gets new ids and idMap maps old ids to them. The fragment's Root is
            // remapped to the copied object before yIl7 uses it.
            if (idMap.ContainsKey(((AnnotationCollection) fragment).Root))
                ((AnnotationCollection) fragment).Root = idMap[((AnnotationCollection) fragment).Root];

            if (objectsToRemove != null)
            {
                foreach (var objToRemove in objectsToRemove)
                    newState.yIl7((AnnotationCollection) fragment, objToRemove.bORZ());
            }
            else
            {
                // When no objects are given, yIl7 is called once with null.
                newState.yIl7((AnnotationCollection) fragment, null);
            }

            return new F1Gr((xID2)diagram, newState, oldState);
        }

        public static F1Gr C1Gy(object diagram)
        {
            F1Gr result;

            // WICJ supplies the after-state directly. A false success flag yields null instead of
            // an edit.
            var objectsByIdToRemove = ((xID2) diagram).WICJ(out var success);
            if(success)
                result = new F1Gr((xID2)diagram, objectsByIdToRemove, ((xID2)diagram).tLCX());
            else
                result = null;

            return result;
        }

        public static F1Gr O1G1(object diagram)
        {
            var currentState = ((xID2) diagram).tLCX();
            rIlS oldState = (rIlS) currentState.Copy(currentState.FORD(), out _);

            return new F1Gr((xID2) diagram, null, oldState);
        }

        public override void Commit()
        {
            // A null after-state, as from O1G1, is filled from the diagram's current state. This
            // path applies nothing and skips base.Commit.
            if (_newState == null)
            {
                _newState = _diagram.tLCX();
                return;
            }

            _diagram.WLCZ(_newState);

            base.Commit();
        }

        public override void vLCy()
        {
            // Restores the before-state captured when the edit was created.
            _diagram.WLCZ(_oldState);

            base.vLCy();
        }

        public override IEnumerable<GOad> EditedOuterObjects
        {
            get
            {
                // The diagram's PFrl result is the only object reported as edited.
                yield return _diagram.PFrl();
            }
        }
    }
}
