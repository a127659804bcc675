/*
 * LAAh describes one paragraph's list formatting as an indent level plus a list type. It derives a
 * marker string from that pair and a marker rectangle from the indent width. A list level counts
 * as active only when IndentLevel is above zero. Equality compares the indent level and the
 * derived marker string, so ListType matters only through that marker. HAAk and MAA7 are prebuilt
 * values for level 0 and level 1.
 */
using System;
using System.Collections.Generic;
using pA5n = global::Geometry.Rect;
namespace DAAo {
    public struct LAAh {
        public static readonly string[] UAAa;
        public static readonly LAAh HAAk;
        public static readonly LAAh MAA7;
        /// <summary>
        /// Builds a bullet list item at the given level; no range check is made, so a level of 0 or
        /// below gives a value whose DAAX is null.
        /// </summary>
        public static LAAh kAAQ(int level) {
            LAAh result;
            result = new LAAh();
            result.IndentLevel = level;
            result.ListType = Quaratia.Platform.ObjectPersistanceContext.TextListType.Bullet;
            return result;
        }

        public override string ToString() => string.Format(lLQ0.ELQe.ULf1(423280), IndentLevel, DAAX());

        int indentLevel; public int IndentLevel {
            readonly get => indentLevel;
            set {
                indentLevel = value;
            }
        }
        Quaratia.Platform.ObjectPersistanceContext.TextListType listType; public Quaratia.Platform.ObjectPersistanceContext.TextListType ListType {
            readonly get => listType;
            set {
                listType = value;
            }
        }
        
        /// <summary>
        /// Returns an empty rect when IndentLevel is 0. Otherwise the rect is built from -40, top,
        /// a width and height, where the width is 40 + XAAS() minus offset/2 rounded away from
        /// zero. Example: level 2 and offset 15 give 40 + 80 - 8 = 112.
        /// </summary>
        public pA5n zAAf(double top, double offset, double height = 100) {
            if (IndentLevel != 0) {
                return (pA5n)new System.ValueTuple<double, double, double, double>(-40, top, 40 + (float)XAAS() - global::Utilities.Numerics.NumericExtensions.Round(offset / 2d, 0, MidpointRounding.AwayFromZero), height);
            }
            return pA5n.Empty;
        }
        /// <summary>
        /// Bullet markers cycle through UAAa by level: level 1 uses index 0 and level 4 uses
        /// (4-1)%3 = 0 again. A non-bullet type or a level of 0 or below gives null.
        /// </summary>
        public string DAAX() {
            if (IndentLevel > 0) {
                if (ListType == Quaratia.Platform.ObjectPersistanceContext.TextListType.Bullet) {
                    return UAAa[(IndentLevel - 1) % UAAa.Length];
                }
                return null;
            }
            return null;
        }
        /// <summary>
        /// Each indent level adds 40 units, so level 3 gives 120.
        /// </summary>
        public float XAAS() => (float)(IndentLevel * 40);
        public bool oAAK() => IndentLevel > 0;

        public override bool Equals(System.Object obj) => obj is LAAh other ? SAAv(other) : false;
        /// <summary>
        /// Two non-bullet values at the same level are equal whatever their ListType, because both
        /// markers are null.
        /// </summary>
        public bool SAAv(LAAh other) {
            if (((IndentLevel == other.IndentLevel) && (DAAX() == other.DAAX()))) {
                return true;
            }
            return false;
        }
        public override int GetHashCode() =>  (((unchecked(1033721324 * -1521134295)) + base.GetHashCode()) * -1521134295 + IndentLevel.GetHashCode()) * -1521134295 + System.Collections.Generic.EqualityComparer<string>.Default.GetHashCode(DAAX());
        public static bool operator == (LAAh left, LAAh right) =>  left.SAAv(right);
        public static bool operator != (LAAh left, LAAh right) => !(left==right);
        /// <summary>
        /// HAAk is level 0. MAA7 is level 1 but keeps the default ListType value rather than the
        /// Bullet type that kAAQ(1) would set.
        /// </summary>
        static LAAh() {
            LAAh none = default;
            none.IndentLevel = 0;
            HAAk = none;
            var first = default(LAAh);
            first.IndentLevel = 1;
            UAAa = new[] { lLQ0.ELQe.ULf1(31852), lLQ0.ELQe.ULf1(423326), lLQ0.ELQe.ULf1(423332) };
            MAA7 = first;
        }
    }
}
