/*
 * Builds a fixed set of shared Uqln instances, each created once in the static constructor with an
 * integer tag from 0 to 27 and stored in a static field. Static getters return the instances
 * tagged 0 through 26, one getter per tag. Each getter is paired with an instance flag that
 * compares YqaQ against that getter's tag number. A caller can get a shared instance from a getter
 * or test an existing instance with the matching flag.
 */
using dLvA;
using System;


namespace mqZo
{
    
    public abstract partial class TqZh
    {
        public sealed partial class Uqln : IEquatable<TqZh.Uqln>, System.Collections.IStructuralEquatable, IComparable<TqZh.Uqln>, IComparable, System.Collections.IStructuralComparable
        {
            /// <summary>
            /// Runs once, before the first access to any static member of Uqln, so the fields read
            /// by the getters below are filled before any getter returns.
            /// </summary>
            static Uqln() {
                // Both constructors call DLvO.MTTr() as their first step, before any field is
                // assigned.
                DLvO.MTTr();
                // Tags follow assignment order, so each field gets the next number. For example,
                // Rq7Y gets 0 and is returned by mqav, and the paired flag yqae compares YqaQ with
                // that same 0.
                Rq7Y = new Uqln(0);
                Mq73 = new Uqln(1);
                kq7G = new Uqln(2);
                Gq7E = new Uqln(3);
                aq7w = new Uqln(4);
                Qq7t = new Uqln(5);
                fq7d = new Uqln(6);
                kq7m = new Uqln(7);
                uq7h = new Uqln(8);
                wq7o = new Uqln(9);
                aq7Q = new Uqln(10);
                Kq7f = new Uqln(11);
                Tq7v = new Uqln(12);
                wq7n = new Uqln(13);
                iq7e = new Uqln(14);
                Wq70 = new Uqln(15);
                hq7W = new Uqln(16);
                kq7X = new Uqln(17);
                Sq7Z = new Uqln(18);
                Yq7S = new Uqln(19);
                bq7u = new Uqln(20);
                Iq7K = new Uqln(21);
                Nq7l = new Uqln(22);
                sq7a = new Uqln(23);
                rq7k = new Uqln(24);
                Vq77 = new Uqln(25);
                Jq7D = new Uqln(26);
                // The instance tagged 27 is stored in Vq7C, and no getter or flag in this file
                // refers to it.
                Vq7C = new Uqln(27);
            }
            
            /// <summary>
            /// Being internal, further instances can be created only from this assembly. The tag is
            /// stored as given, with no range check, so negative values or values above 27 are
            /// accepted.
            /// </summary>
            internal Uqln(int tag) {
                DLvO.MTTr();
                // Hq7B keeps the number the instance was created with.
                Hq7B = tag;
            }
            
            /// <summary>
            /// Each static getter returns its stored field as is, so repeated calls give back
            /// whatever object that field holds and create nothing new.
            /// </summary>
            public static Uqln mqav {
                get => Rq7Y;
            }
            
            /// <summary>
            /// The flags each test one distinct number. For a given YqaQ value at most one flag is
            /// true, and a value outside 0 to 26 makes every flag false.
            /// </summary>
            public bool yqae {
                get => YqaQ == 0;
            }
            
            public static Uqln MqaW {
                get => Mq73;
            }
            
            public bool LqaZ {
                get => YqaQ == 1;
            }
            
            public static Uqln Gqau {
                get => kq7G;
            }
            
            public bool vqal {
                get => YqaQ == 2;
            }
            
            public static Uqln Lqak {
                get => Gq7E;
            }
            
            public bool XqaD {
                get => YqaQ == 3;
            }
            
            public static Uqln cqaR {
                get => aq7w;
            }
            
            public bool KqaP {
                get => YqaQ == 4;
            }
            
            public static Uqln Pqa4 {
                get => Qq7t;
            }
            
            public bool YqaJ {
                get => YqaQ == 5;
            }
            
            public static Uqln Mqap {
                get => fq7d;
            }
            
            public bool Hqkx {
                get => YqaQ == 6;
            }
            
            public static Uqln hqkg {
                get => kq7m;
            }
            
            public bool wqkc {
                get => YqaQ == 7;
            }
            
            public static Uqln rqkI {
                get => uq7h;
            }
            
            public bool Gqk1 {
                get => YqaQ == 8;
            }
            
            public static Uqln bqkO {
                get => wq7o;
            }
            
            public bool qqkM {
                get => YqaQ == 9;
            }
            
            /// <summary>
            /// Follows the same pattern: XqkL returns the instance created with 10, and the next
            /// flag, Jqks, checks YqaQ == 10.
            /// </summary>
            public static Uqln XqkL {
                get => aq7Q;
            }
            
            public bool Jqks {
                get => YqaQ == 10;
            }
            
            public static Uqln hqkH {
                get => Kq7f;
            }
            
            public bool Dqkj {
                get => YqaQ == 11;
            }
            
            public static Uqln sqki {
                get => Tq7v;
            }
            
            public bool EqkY {
                get => YqaQ == 12;
            }
            
            public static Uqln XqkG {
                get => wq7n;
            }
            
            public bool Dqkw {
                get => YqaQ == 13;
            }
            
            public static Uqln Tqkd {
                get => iq7e;
            }
            
            public bool Bqkh {
                get => YqaQ == 14;
            }
            
            public static Uqln gqkQ {
                get => Wq70;
            }
            
            public bool Tqkv {
                get => YqaQ == 15;
            }
            
            public static Uqln aqke {
                get => hq7W;
            }
            
            public bool cqkW {
                get => YqaQ == 16;
            }
            
            public static Uqln iqkZ {
                get => kq7X;
            }
            
            public bool Hqku {
                get => YqaQ == 17;
            }
            
            public static Uqln rqkl {
                get => Sq7Z;
            }
            
            public bool oqkk {
                get => YqaQ == 18;
            }
            
            public static Uqln HqkD {
                get => Yq7S;
            }
            
            public bool yqkR {
                get => YqaQ == 19;
            }
            
            public static Uqln xqkP {
                get => bq7u;
            }
            
            public bool Mqk4 {
                get => YqaQ == 20;
            }
            
            public static Uqln rqkJ {
                get => Iq7K;
            }
            
            public bool iqkp {
                get => YqaQ == 21;
            }
            
            /// <summary>
            /// Getter names do not track the field names. Here Oq7x returns Nq7l, which was created
            /// with tag 22.
            /// </summary>
            public static Uqln Oq7x {
                get => Nq7l;
            }
            
            public bool Cq7g {
                get => YqaQ == 22;
            }
            
            public static Uqln qq7c {
                get => sq7a;
            }
            
            public bool Sq7I {
                get => YqaQ == 23;
            }
            
            /// <summary>
            /// oq71 returns rq7k, the instance created with 24. Its flag Sq7O tests YqaQ == 24.
            /// </summary>
            public static Uqln oq71 {
                get => rq7k;
            }
            
            public bool Sq7O {
                get => YqaQ == 24;
            }
            
            public static Uqln Aq7M {
                get => Vq77;
            }
            
            public bool Cq7L {
                get => YqaQ == 25;
            }
            
            /// <summary>
            /// Tq7s is the last getter and returns Jq7D, created with tag 26.
            /// </summary>
            public static Uqln Tq7s {
                get => Jq7D;
            }
            
            /// <summary>
            /// rq7H is true only when YqaQ equals 26, the highest number any flag in this file
            /// tests.
            /// </summary>
            public bool rq7H {
                get => YqaQ == 26;
            }
        }
    }
}
