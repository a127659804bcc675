/*
 * Describes one list level by an indent level and a list type, and derives from them a bullet
 * marker string, an indent width of 40 per level, and a layout value for placing the bullet. The
 * static constructor fills the shared marker table and the two presets before any member is used.
 * Equality and hashing compare the derived marker, not the stored type.
 */
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace TextLists
{
    public struct TextListStyle
    {
        static TextListStyle()
        {
            TextListStyle loc;

            VxDz.txDm.oWct5B();

            BulletMarkers = new string[] { wxDc.FxDB.bJku(33078), wxDc.FxDB.bJku(412506), wxDc.FxDB.bJku(412512) };

            // Both presets keep the default ListType and differ only in IndentLevel.
            loc = default;
            loc.IndentLevel = 0;
            Unindented = loc;

            loc = default;
            loc.IndentLevel = 1;
            Indented = loc;
        }

        // Primary

        public int IndentLevel
        {
            readonly get
            {
                return indentLevel;
            }
            set
            {
                indentLevel = value;
            }
        }

        public TextListType ListType
        {
            readonly get
            {
                return listType;
            }
            set
            {
                listType = value;
            }
        }

        // Secondary

        public static TextListStyle CreateBullet(int indent)
        {
            return new TextListStyle
            {
                ListType = TextListType.Bullet,
                IndentLevel = indent
            };
        }

        public override string ToString()
        {
            return string.Format(wxDc.FxDB.bJku(412460), IndentLevel, GetMarker());
        }

        public gxqi.Qxqy GetBulletLayout(double x, double width, double y = 100d)
        {
            if (IndentLevel is 0) return gxqi.Qxqy.rWyH;                   // no list, no bullet

            // For example, IndentLevel 2 and width 16 give 40 + 80 - 8 = 112.
            var bc = 40f + GetIndentWidth() - global::Shared.Numerics.NumberExtensions.Round(width / 2d, 0, MidpointRounding.AwayFromZero);   // indent minus half the width

            return (gxqi.Qxqy)(-40d,
                    x,
                    bc,
                    y);
        }

        [SpecialName]
        public string GetMarker()
        {
            switch (ListType)
            {
                // The level guard keeps the index from going negative. Levels cycle through the
                // three-entry table, so level 4 gives (4 - 1) % 3 = 0 and reuses the first marker.
                case TextListType.Bullet when IndentLevel > 0: return BulletMarkers[(IndentLevel - 1) % BulletMarkers.Length];  // max index is 2
                // Any non-bullet type has no marker, and so does a bullet at level 0 or below.
                default:
                    return null;
            }
        }

        [SpecialName]
        public float GetIndentWidth()
        {
            // The width grows linearly with the level, so level 3 gives 120. A negative level
            // gives a negative width.
            return IndentLevel * 40f;
        }

        [SpecialName]
        public bool HasIndent()
        {
            return IndentLevel > 0;
        }

        // Equality

        public override bool Equals(object other)
        {
            // A boxed value of any other type is never equal.
            return other is TextListStyle c ? IsEqualTo(c) : false;
        }

        public bool IsEqualTo(TextListStyle other)
        {
            if (IndentLevel != other.IndentLevel) return false;

            // ListType is not compared directly. Two non-bullet styles with the same indent both
            // have a null marker, so they are equal whatever their types.
            return GetMarker() == other.GetMarker();                                  // by default, use string equality
        }

        public override int GetHashCode()
        {
            var f = unchecked(1033721324 * -1521134295) + base.GetHashCode();
            f = f * -1521134295 + IndentLevel.GetHashCode();
            // The hash mixes the same indent and marker that IsEqualTo compares.
            return f * -1521134295 + EqualityComparer<string>.Default.GetHashCode(GetMarker());
        }

        public static bool operator ==(TextListStyle a, TextListStyle b)
        {
            return a.IsEqualTo(b);
        }

        public static bool operator !=(TextListStyle a, TextListStyle b)
        {
            return !(a == b);
        }

        // Static values

        public static readonly string[] BulletMarkers;                                 // bullet symbols, cycled by indent level

        // Presets

        public static readonly TextListStyle Unindented;                                     // indent level 0
        public static readonly TextListStyle Indented;                                       // indent level 1

        // Fields

        private int indentLevel;
        private TextListType listType;
    }
}
