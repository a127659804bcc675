/*
 * Holds a node reference, a sequence of entries, a text value, six boolean flags and three Guid
 * collections behind paired getter and setter methods. The Guid collections drive P2vi: a first
 * Guid found in the restricted list limits the second Guid to those in the allowed set, and any
 * other first Guid passes. Setters rebuild these collections from their input, and the constructor
 * starts them empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wintellect.PowerCollections;
using FRF;
using mRL;

namespace aRK
{
    public class yRN
    {
        /// <summary>
        /// Only read back by O2vy and replaced by a2vJ; no check here uses it.
        /// </summary>
        private List<Guid> sharedIds;

        private List<Guid> restrictedIds;
        /// <summary>
        /// One set shared by every restricted Guid, not a separate set per restricted key.
        /// </summary>
        private OrderedSet<Guid> allowedIds;

        private NRt pageNode;
        private IEnumerable<sR1> entries;
        private string text;
        private bool firstOption;
        private bool secondOption;
        private bool thirdOption;
        private bool fourthOption;
        private bool fifthOption;
        private bool sixthOption;

        public NRt i2vF()
        {
            return pageNode;
        }

        public void m2vS(NRt a)
        {
            pageNode = a;
        }

        public IEnumerable<Guid> O2vy()
        {
            return sharedIds;
        }

        public void a2vJ(IEnumerable<Guid> a)
        {
            // A new list is built, so later changes to the caller's collection do not reach this
            // field.
            sharedIds = new List<Guid>(a);
        }

        public void W2vd(IEnumerable<Guid> a)
        {
            allowedIds = new OrderedSet<Guid>(a);
        }

        public void s2vA(IEnumerable<Guid> a)
        {
            restrictedIds = new List<Guid>(a);
        }

        /// <summary>
        /// With restricted {X} and allowed {Y}: (X, Y) gives true, (X, Z) gives false, and (W,
        /// anything) gives true.
        /// </summary>
        public bool P2vi(Guid a, Guid b)
        {
            return
                restrictedIds.Contains(a)
                ? allowedIds.Contains(b)
                : true;
        }

        public bool F2v3(Guid a)
        {
            return restrictedIds.Contains(a);
        }

        public IEnumerable<sR1> I2vs()
        {
            return entries;
        }

        public void B2vx(IEnumerable<sR1> a)
        {
            // Keeps the reference as given; a lazy sequence is enumerated again by each caller of
            // I2vs.
            entries = a;
        }

        public string q2vm()
        {
            return text;
        }

        public void u2vU(string a)
        {
            text = a;
        }

        public bool h2vL()
        {
            return firstOption;
        }

        public void G2vh(bool a)
        {
            firstOption = a;
        }

        public bool e2vK()
        {
            return secondOption;
        }

        public void l2vf(bool a)
        {
            secondOption = a;
        }

        public bool M2vZ()
        {
            return thirdOption;
        }

        public void A2vP(bool a)
        {
            thirdOption = a;
        }

        public bool n2vw()
        {
            return fourthOption;
        }

        public void T2vM(bool a)
        {
            fourthOption = a;
        }

        public bool s2vH()
        {
            return fifthOption;
        }

        public void N2vV(bool a)
        {
            fifthOption = a;
        }

        public bool q2vp()
        {
            return sixthOption;
        }

        public void i2vv(bool a)
        {
            sixthOption = a;
        }

        public yRN()
        {
            Lraj.eraw.uYtZJ6();
            // Empty collections make P2vi and F2v3 work before any setter runs.
            sharedIds = new List<Guid>(0);
            restrictedIds = new List<Guid>(0);
            allowedIds = new OrderedSet<Guid>();
        }
    }
}
