/*
 * Defines the base for literal expressions, each of which exposes a value and its display text and
 * always reports itself constant. Two literals follow: one whose value is always null and one for
 * a key press. The key-press literal keeps a modifier-and-key code and a character, hands them out
 * as a pair and accepts the same pair back through LiteralValue. It also turns them into readable
 * text such as Ctrl + Shift followed by the key's text.
 */
using System;
using Quaratia.Constants;
using Quaratia.Input;
using ValueTypes;

namespace Quaratia.DocumentModel.Expressions
{
    public abstract class LiteralExpr : Expr
    {
        protected LiteralExpr(gzw.qzn parent, Guid obgId)
            : base(parent, obgId)
        {
        }
        protected LiteralExpr(gzw.qzn parent)
            : base(parent)
        {
        }

        /// <summary>
        /// The value object differs per literal: the null literal ignores writes, and the key-press
        /// literal requires a pair of keys and character.
        /// </summary>
        public abstract object LiteralValue { get; set; }

        public abstract string LiteralTextValue { get; }

        public override bool IsConstant()
        {
            return true;
        }
    }

    public class NullLiteral : LiteralExpr
    {
        public NullLiteral(gzw.qzn parent, Guid obgId)
            : base(parent, obgId)
        {
        }

        public NullLiteral(gzw.qzn parent)
            : base(parent)
        {
        }

        public override object LiteralValue
        {
            get
            {
                return null;
            }
            // Writes are ignored, so the value stays null.
            set { }
        }

        public override string LiteralTextValue
        {
            get
            {
                return "";
            }
        }


        public override string TypeName
        {
            get { return "null literal"; }
        }

    }

    public class KeyPressLiteral : LiteralExpr
    {
        private char _character;
        private Quaratia.Constants.AxKeys _keys;

        public KeyPressLiteral(gzw.qzn parent, Guid obgId)
            : base(parent, obgId)
        {
        }

        /// <summary>
        /// With the defaults the key code is None, so LiteralTextValue is an empty string.
        /// </summary>
        public KeyPressLiteral(gzw.qzn parent, char character = '\0', Quaratia.Constants.AxKeys keys = Constants.AxKeys.None)
            : base(parent)
        {
            this.Character = character;
            this.Keys = keys;
        }

        public char Character
        {
            get { return _character; }
            private set { _character = value; }
        }

        public Quaratia.Constants.AxKeys Keys
        {
            get { return _keys; }
            private set { _keys = value; }
        }

        /// <summary>
        /// The keys and the character as one pair (keys first), the value the key-press picker of
        /// the value editors stores and reads back with First and Second.
        /// </summary>
        public ValueTypes.ValuePair<Quaratia.Constants.AxKeys, char> GetPair()
        {
            return new ValueTypes.ValuePair<Quaratia.Constants.AxKeys, char>(Keys, Character);
        }

        public override string LiteralTextValue
        {
            get
            {
                // need to return: "Ctrl+Shift+A", "Delete", "a", "8", etc
                string res = "";
                // Either HasControl or HasMacControl yields the same Ctrl text.
                if (Keys.HasControl() || Keys.HasMacControl())
                {
                    res += "Ctrl";
                }
                if (Keys.HasShift())
                {
                    // Parts are joined with spaces around the plus, so Control and Shift give
                    // "Ctrl + Shift".
                    if (res != "")
                        res += " + ";
                    res += "Shift";
                }
                if (Keys.HasAlt())
                {
                    if (res != "")
                        res += " + ";
                    res += "Alt";
                }
                Quaratia.Constants.AxKeys keyNoModifier = Keys.GetKeyCode();
                // When the key code is itself a modifier key, System or None, only the modifier
                // text built so far is returned, and that text is empty when no modifier flag is
                // set.
                if (keyNoModifier == Constants.AxKeys.LeftCtrl
                    || keyNoModifier == Constants.AxKeys.RightCtrl
                    || keyNoModifier == Constants.AxKeys.LeftAlt
                    || keyNoModifier == Constants.AxKeys.RightAlt
                    || keyNoModifier == Constants.AxKeys.LeftShift
                    || keyNoModifier == Constants.AxKeys.RightShift
                    || keyNoModifier == Constants.AxKeys.System
                    || keyNoModifier == Constants.AxKeys.None)
                {
                    return res;
                }
                if (res != "")
                    res += " + ";
                // The final key's text comes from Cvq.gv7.TextOf, which is given both the
                // character and the key code.
                res += Cvq.gv7.TextOf(Character, keyNoModifier);
                return res;
            }
        }

        public override object LiteralValue
        {
            get
            {
                return new ValuePair<Quaratia.Constants.AxKeys, char>(Keys, Character);
            }
            set
            {
                // The value must be the same keys-and-character pair the getter returns; anything
                // else fails the cast.
                var val = (ValuePair<Quaratia.Constants.AxKeys, char>)value;
                Keys = val.First;
                Character = val.Second;
            }
        }

        public override string TypeName
        {
            get { return "key press literal"; }
        }

        /// <summary>
        /// Returns a new keys-and-character pair equal to LiteralValue, not a new literal.
        /// </summary>
        public object Clone()
        {
            return new ValuePair<Constants.AxKeys, char>(Keys, Character);
        }
    }
}
