/*
 * Represents a closed set of alternatives, each a preallocated Uqln instance identified by an
 * integer tag from 0 to 27. The static constructor builds every instance once. The static
 * properties hand out those cached instances, and each paired instance property tests a value by
 * comparing YqaQ with a fixed number. Because the instances are cached, every caller of a given
 * static property gets the same object. Equality and ordering are declared through the standard
 * .NET equality and comparison interfaces on the class.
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
            /// Runs once, before the first access to any static member of Uqln, so every
            /// cached-instance field is assigned before a property below can read it. DLvO.MTTr()
            /// is called first, ahead of building any instance.
            /// </summary>
            static Uqln() {
                DLvO.MTTr();
                // Tags are assigned in sequence, one instance per tag, and the numbering must stay
                // in step with the static properties and the YqaQ tests. For example,
                // Case5Instance gets tag 5, Pqa4 returns it, and YqaJ compares YqaQ with 5.
                Case0Instance = new Uqln(0);
                Case1Instance = new Uqln(1);
                Case2Instance = new Uqln(2);
                Case3Instance = new Uqln(3);
                Case4Instance = new Uqln(4);
                Case5Instance = new Uqln(5);
                Case6Instance = new Uqln(6);
                Case7Instance = new Uqln(7);
                Case8Instance = new Uqln(8);
                Case9Instance = new Uqln(9);
                Case10Instance = new Uqln(10);
                Case11Instance = new Uqln(11);
                Case12Instance = new Uqln(12);
                Case13Instance = new Uqln(13);
                Case14Instance = new Uqln(14);
                Case15Instance = new Uqln(15);
                Case16Instance = new Uqln(16);
                Case17Instance = new Uqln(17);
                Case18Instance = new Uqln(18);
                Case19Instance = new Uqln(19);
                Case20Instance = new Uqln(20);
                Case21Instance = new Uqln(21);
                Case22Instance = new Uqln(22);
                Case23Instance = new Uqln(23);
                Case24Instance = new Uqln(24);
                Case25Instance = new Uqln(25);
                Case26Instance = new Uqln(26);
                // The last tag built is 27, so the cached set holds 28 instances, numbered 0
                // through 27.
                Case27Instance = new Uqln(27);
            }
            
            /// <summary>
            /// The constructor is internal, so only code in the same assembly can call it. The tag
            /// is not checked: a negative value, or one above 27, is stored as given. An object
            /// made here is a separate object from the cached instance with the same tag.
            /// </summary>
            internal Uqln(int tag) {
                DLvO.MTTr();
                // Tag is the only state this constructor sets, and it is set after DLvO.MTTr()
                // returns.
                Tag = tag;
            }
            
            /// <summary>
            /// Returns the instance built with tag 0 in the static constructor rather than
            /// allocating a new one, so repeated reads give the same reference.
            /// </summary>
            public static Uqln mqav {
                get => Case0Instance;
            }
            
            /// <summary>
            /// The check compares a number rather than a reference. A Uqln created separately
            /// through the constructor can still pass this test if its YqaQ is 0.
            /// </summary>
            public bool yqae {
                get => YqaQ == 0;
            }
            
            /// <summary>
            /// Each later pair follows the same pattern: the static property returns the cached
            /// instance for one tag, and the bool property beside it compares YqaQ with that same
            /// number.
            /// </summary>
            public static Uqln MqaW {
                get => Case1Instance;
            }
            
            public bool LqaZ {
                get => YqaQ == 1;
            }
            
            public static Uqln Gqau {
                get => Case2Instance;
            }
            
            public bool vqal {
                get => YqaQ == 2;
            }
            
            public static Uqln Lqak {
                get => Case3Instance;
            }
            
            public bool XqaD {
                get => YqaQ == 3;
            }
            
            public static Uqln cqaR {
                get => Case4Instance;
            }
            
            public bool KqaP {
                get => YqaQ == 4;
            }
            
            public static Uqln Pqa4 {
                get => Case5Instance;
            }
            
            public bool YqaJ {
                get => YqaQ == 5;
            }
            
            public static Uqln Mqap {
                get => Case6Instance;
            }
            
            public bool Hqkx {
                get => YqaQ == 6;
            }
            
            public static Uqln hqkg {
                get => Case7Instance;
            }
            
            public bool wqkc {
                get => YqaQ == 7;
            }
            
            public static Uqln rqkI {
                get => Case8Instance;
            }
            
            public bool Gqk1 {
                get => YqaQ == 8;
            }
            
            public static Uqln bqkO {
                get => Case9Instance;
            }
            
            public bool qqkM {
                get => YqaQ == 9;
            }
            
            /// <summary>
            /// Tags above 9 keep the pattern. XqkL returns the instance built with tag 10, and Jqks
            /// compares YqaQ with 10.
            /// </summary>
            public static Uqln XqkL {
                get => Case10Instance;
            }
            
            public bool Jqks {
                get => YqaQ == 10;
            }
            
            public static Uqln hqkH {
                get => Case11Instance;
            }
            
            public bool Dqkj {
                get => YqaQ == 11;
            }
            
            public static Uqln sqki {
                get => Case12Instance;
            }
            
            public bool EqkY {
                get => YqaQ == 12;
            }
            
            public static Uqln XqkG {
                get => Case13Instance;
            }
            
            public bool Dqkw {
                get => YqaQ == 13;
            }
            
            public static Uqln Tqkd {
                get => Case14Instance;
            }
            
            public bool Bqkh {
                get => YqaQ == 14;
            }
            
            public static Uqln gqkQ {
                get => Case15Instance;
            }
            
            public bool Tqkv {
                get => YqaQ == 15;
            }
            
            public static Uqln aqke {
                get => Case16Instance;
            }
            
            public bool cqkW {
                get => YqaQ == 16;
            }
            
            public static Uqln iqkZ {
                get => Case17Instance;
            }
            
            public bool Hqku {
                get => YqaQ == 17;
            }
            
            public static Uqln rqkl {
                get => Case18Instance;
            }
            
            public bool oqkk {
                get => YqaQ == 18;
            }
            
            public static Uqln HqkD {
                get => Case19Instance;
            }
            
            public bool yqkR {
                get => YqaQ == 19;
            }
            
            public static Uqln xqkP {
                get => Case20Instance;
            }
            
            public bool Mqk4 {
                get => YqaQ == 20;
            }
            
            public static Uqln rqkJ {
                get => Case21Instance;
            }
            
            public bool iqkp {
                get => YqaQ == 21;
            }
            
            /// <summary>
            /// Oq7x returns the instance built with tag 22, and Cq7g compares YqaQ with 22. The
            /// names give no hint of the number, so a maintainer has to match each pair by the tag
            /// in its code.
            /// </summary>
            public static Uqln Oq7x {
                get => Case22Instance;
            }
            
            public bool Cq7g {
                get => YqaQ == 22;
            }
            
            public static Uqln qq7c {
                get => Case23Instance;
            }
            
            public bool Sq7I {
                get => YqaQ == 23;
            }
            
            public static Uqln oq71 {
                get => Case24Instance;
            }
            
            public bool Sq7O {
                get => YqaQ == 24;
            }
            
            public static Uqln Aq7M {
                get => Case25Instance;
            }
            
            public bool Cq7L {
                get => YqaQ == 25;
            }
            
            public static Uqln Tq7s {
                get => Case26Instance;
            }
            
            /// <summary>
            /// This is the final pair. Tq7s returns the tag-26 instance, and rq7H compares YqaQ
            /// with 26.
            /// </summary>
            public bool rq7H {
                get => YqaQ == 26;
            }
        }
    }
}
