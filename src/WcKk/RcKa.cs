/*
 * Holds eleven public readonly references in one object, including the Pcl5 pan tool; being
 * readonly, each can only be assigned during construction.
 */
using ecnZ;
using ecZ0;
using fcZD;
using nceo;
using Qcev;
using scKh;
using ucEy;
using vcX9;
using wcKt;
using Ycl4;

namespace WcKk
{
    public class RcKa
    {
        public readonly ucKm tcK7;
        public readonly jcZ7 icKD;
        public readonly pcXs FcKC;
        public readonly Pcl5 jcKR;
        public readonly XcZe UcK6;
        public readonly wcEI OcKP;
        public readonly ocKw LcK5;
        /// <summary>
        /// bcK4 and KcKJ share the type pcnX, so swapping them still compiles.
        /// </summary>
        public readonly pcnX bcK4;
        public readonly Pcef bcK8;
        public readonly pcnX KcKJ;
        public readonly Uceh TcK2;
    }
}
