/*
 * Describes a paragraph's indentation as a level plus a list type. From these it derives a bullet
 * symbol, an indent width of 40 units per level and the bounds of the bullet area. The symbol
 * comes from a fixed set that repeats as levels go deeper, and it is null unless the list type is
 * Bullet and the level is positive. Equals and both operators compare the level and that derived
 * symbol.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace zalrevo
{
	public struct TextIndent
	{
        #region STATICS
        /// <summary>
        /// GetBulletSymbol picks from these in a cycle: with three entries, levels 1 and 4 both get
        /// the first symbol.
        /// </summary>
        public static readonly string[] BulletSymbols = new string[] {
            fraD.xraI.qESJ(32714),
            fraD.xraI.qESJ(412428),
            fraD.xraI.qESJ(412434)
        };
        public static readonly TextIndent NoIndent = new TextIndent { IndentLevel = 0},
                             FirstIndent = new TextIndent { IndentLevel = 1};
        #endregion
        #region FIELDS

        //------- INDENTS-------//
        private int indentLevel;
        private Quaratia.Platform.ObjectPersistanceContext.TextListType listType;

        #endregion
        #region PROPS

        //------- INDENTS-------//
        public static TextIndent CreateBullet(int level)
		{
			var indent = new TextIndent();
			indent.IndentLevel = level;
			// Only this factory sets Bullet; a plain constructor leaves ListType at its enum
			// default, so no symbol is shown.
			indent.ListType = Quaratia.Platform.ObjectPersistanceContext.TextListType.Bullet;
			return indent; 
		}
		//------- INDENTS-------//
		public int IndentLevel
		{
			get { return indentLevel; }
			set { indentLevel = value; }
		}
		//------- INDENTS-------//
		public Quaratia.Platform.ObjectPersistanceContext.TextListType ListType 
		{
			get { return listType; }
			set { listType = value; }
		}
		#endregion
		#region METHODS

        public override string ToString()
        {
            return string.Format(fraD.xraI.qESJ(412382),IndentLevel,GetBulletSymbol()); 
        }
        public DrxM.prxs GetBulletBounds
            (double top, double lineHeight, double height = 100)
        {
            // Level 0 gets a fixed bounds value instead of a computed one.
            if (IndentLevel == 0) return DrxM.prxs.Pc7C;
            // The area starts 40 units left of the text; for example, level 1 with lineHeight 20
            // gives a width of 40 + 40 - 10 = 70.
            return (-40, top, 40 + GetIndentWidth() - Math.Round(lineHeight / 2), height);
        }
        //------- INDENTS-------//
        public string GetBulletSymbol()
        {
            if (ListType != Quaratia.Platform.ObjectPersistanceContext.TextListType.Bullet)
                return null;
            if (IndentLevel <= 0)
                return null;
            return BulletSymbols[(IndentLevel-1) % BulletSymbols.Length];
        }
		//------- INDENTS-------//
		public float GetIndentWidth()
		{
			return IndentLevel * 40;
		}
		//------- INDENTS-------//
		public bool HasIndent()
		{
			return IndentLevel > 0;
		}
		#endregion
		#region OVERRIDES

		public override bool Equals(object obj)
		{
			if (!(obj is TextIndent))
				return false;
			var other = (TextIndent)obj;
			return Equals(other);
		}
		//------- INDENTS-------//
		public bool Equals(TextIndent other)
		{
			// ListType counts only through the derived symbol, so two non-bullet indents of the
			// same level compare equal.
			if (IndentLevel != other.IndentLevel)
				return false;
			else return GetBulletSymbol() == other.GetBulletSymbol();
		}
		//------- INDENTS-------//
		public override int GetHashCode()
		{
			var hash = 1033721324;
			hash = hash * -1521134295 + base.GetHashCode();
			hash = hash * -1521134295 + IndentLevel.GetHashCode();
			hash = hash * -1521134295 + EqualityComparer<string>.Default.GetHashCode(GetBulletSymbol());
			return hash;
		}
		#endregion
		#region OPERATOR OVERLOADS

		//------- INDENTS-------//
		public static bool operator==(TextIndent left,TextIndent right)
		{
			return left.Equals(right);
		}
		//------- INDENTS-------//
		public static bool operator!=(TextIndent left,TextIndent right)
		{
			return !(left == right);
		}
		#endregion
    }
	
}
