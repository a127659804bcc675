/*
 * Adapts a rotate action and a set-opacity action into flat getters and setters. Every member
 * reads or writes one value by calling a method on the object returned by njNu(), passing aOsL()
 * as the first argument. Easing is exposed as an int. Duration is read back as text but written as
 * a double, so callers deal in plain types rather than the model's enum.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using System.Runtime.CompilerServices;
namespace BkF
{
    public class Rk1 : kAu.dAH<Quaratia.DocumentModel.Interaction.IxRotateWidgetAction>
    {
        [SpecialName]
        public StringLiteral F7IY()
        {
          // Degree is read as a StringLiteral, but C7I7 writes it from a string plus a Q98.Q9a
          // value, so the read and write forms differ.
          return this.njNu().GetDegreeLiteral(this.aOsL());
        }

        [SpecialName]
        public string V7Ic()
        {
          // Converted with ToString at read time, while z7IG writes a double, so a caller editing
          // this text must parse it before writing it back.
          return this.njNu().GetDuration(this.aOsL()).ToString();
        }

        public bool Clockwise
        {
          get {
            return this.njNu().IsClockwise(this.aOsL());
          }
          set {
            this.njNu().SetClockwise(this.aOsL(), value);
          }
        }

        [SpecialName]
        public string x7I1()
        {
          // The rotate type leaves as display text, and j7IO turns text back into the model value
          // through DisplayStringToMoveBehavior.
          return IxConstants.ToDisplayString(this.njNu().GetRotateType(this.aOsL()));
        }

        [SpecialName]
        public int p7Il()
        {
          // Easing leaves as its underlying int. E7I2 and V7Iy cast an int straight back to
          // AnimationEasing, and a C# enum cast accepts any int without checking it is a defined
          // member.
          return (int)this.njNu().GetEasing(this.aOsL());
        }

        public StringLiteral OffsetX
        {
          get {
            return this.njNu().GetOffsetX(this.aOsL());
          }
        }

        public StringLiteral OffsetY
        {
          get {
            return this.njNu().GetOffsetY(this.aOsL());
          }
        }

        public string Anchor
        {
          get {
            return this.njNu().GetAnchor(this.aOsL());
          }
          set {
            this.njNu().SetAnchor(this.aOsL(), value);
          }
        }

        public void C7I7(string a, Q98.Q9a b)
        {
          this.njNu().SetDegree(this.aOsL(), a, b);
        }

        public void z7IG(double a)
        {
          this.njNu().SetDuration(this.aOsL(), a);
        }

        public void j7IO(string a)
        {
          this.njNu().SetRotateType(this.aOsL(), IxConstants.DisplayStringToMoveBehavior(a));
        }

        public void E7I2(int a)
        {
          this.njNu().SetEasing(this.aOsL(), (AnimationEasing)a);
        }

        public void G7Ig(string a, Q98.Q9a b)
        {
          this.njNu().SetOffsetX(this.aOsL(), a, b);
        }

        public void A7Iq(string a, Q98.Q9a b)
        {
          this.njNu().SetOffsetY(this.aOsL(), a, b);
        }
    }

}

namespace Mk7
{
    using Quaratia.DocumentModel.Expressions;
    using Quaratia.DocumentModel.Interaction;
    using System.Runtime.CompilerServices;

    public class Fk5 : kAu.dAH<IxSetOpacityAction>
    {
        [SpecialName]
        public string y7I4()
        {
          return this.njNu().GetOpacityText(this.aOsL());
        }

        public StringLiteral Opacity
        {
          get {
            return this.njNu().GetOpacity(this.aOsL());
          }
        }

        [SpecialName]
        public Q98.Q9a j7IA()
        {
          return this.njNu().GetOpacityScope(this.aOsL());
        }

        [SpecialName]
        public int e7Is()
        {
          return (int)this.njNu().GetEasing(this.aOsL());
        }

        [SpecialName]
        public string D7I9()
        {
          return this.njNu().GetDuration(this.aOsL()).ToString();
        }

        public void e7I5(string a, Q98.Q9a b)
        {
          this.njNu().SetOpacity(this.aOsL(), a, b);
        }

        public void V7Iy(int a)
        {
          this.njNu().SetEasing(this.aOsL(), (AnimationEasing)a);
        }

        public void O7IJ(double a)
        {
          this.njNu().SetDuration(this.aOsL(), a);
        }
    }

}
