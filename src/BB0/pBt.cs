using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using dxd7;
using nxxY;
using Rxx1;
using Sxxh;
using Wgh;

namespace BB0
{
    /// <summary>
    /// Represents an object we can render, and its relevant properties.
    /// Eventually, this should become imutable (i.e. all the various render functions shouldn't have to worry
    /// that some value they're using is changing).
    /// This class is continually changing and is an artifact of earlier development. Eventually, properties
    /// assigned to a renderable object should become immutable and are part of the CSS.
    /// </summary>
    public abstract class pBt
    {
        private static readonly List<PName> OtherPropertyNames = new List<PName>
        {
            PName.SKETCH_FACTOR,
            PName.COLOR_STYLE,
            PName.BORDER_WIDTH
        };

        private readonly List<object> renderValues;

        /// <summary>
        /// Other properties, compared after the render properties.
        /// </summary>
        private readonly List<object> otherValues;

        private readonly MasterOverrides overrides;

        protected pBt(ixxc context, StyleStack<cxx5> otherProps, MasterOverrides masterOverrides)
        {
            // Must be set before the next line, because VCYB reads it while the render values are
            // being collected.
            overrides = masterOverrides;
            renderValues = zgc.ITqD<object>(zgc.Select<PropertyValue, object>(context.SelectProps(HCYX()), VCYB));
            // A null otherProps yields an empty list, so Equals always has a list to compare.
            otherValues = otherProps != null
                ? zgc.ITqD<object>(zgc.Select<PropertyValue, object>(otherProps.SelectProps(OtherPropertyNames), prop => prop.xCyo()))
                : new List<object>();
        }

        /// <summary>
        /// Properties to use for rendering (Fill Color, Border Width, Text, etc.)
        /// </summary>
        protected abstract IEnumerable<PName> HCYX();

        public virtual object VCYB(PropertyValue a)
        {
            if (a.Name == PName.IMAGE)
            {
                // The image from the master overrides is used only when overrides exist and report
                // HasImage; otherwise the item's own value is kept.
                return (overrides == null || !overrides.HasImage) ? a.xCyo() : overrides.Image;
            }
            return a.xCyo();
        }

        public static pBt n0Nz(object source, StyleStack<cxx5> otherProps, object masterOverrides)
        {
            switch (source)
            {
                case VectorShape vs:
                    // Placeholder vector shapes produce no renderable, so the caller gets null.
                    return vs.Shape == Quaratia.Platform.Shape.Placeholder
                        ? null
                        : new VectorShapeStyles.VectorShapeStyle(vs, otherProps, (MasterOverrides) masterOverrides);
                case ImageBox ib:
                    return new ImageShapeStyles.ImageShapeStyle(ib, otherProps, (MasterOverrides) masterOverrides);
                case PlainTextObject pto:
                    // Text objects are built without master overrides.
                    return new rBz.pBm(pto, otherProps);
                default:
                    return null;
            }
        }

        public static bool op_Equality(object a, object b)
        {
            if (a != null)
            {
                return ((pBt) a).Equals((pBt) b);
            }
            return b == null;
        }

        public static bool op_Inequality(object a, object b)
        {
            return !op_Equality(a, b);
        }

        public override bool Equals(object a)
        {
            return Equals(a as pBt);
        }

        protected virtual bool Equals(pBt a)
        {
            if (a is null)
            {
                return false;
            }
            // Render values are compared first; other values are compared only when these match.
            if (!renderValues.LTqb(a.renderValues, true))
            {
                return false;
            }
            return otherValues.LTqb(a.otherValues, true);
        }

        public override int GetHashCode()
        {
            // Only the first render value is hashed, so items that differ only in later values
            // share a hash and Equals separates them.
            return zgc.First<object>(renderValues).GetHashCode();
        }

        public override string ToString()
        {
            return string.Format(wxDc.FxDB.bJku(321952), GetType().Name, zgc.First<object>(renderValues));
        }
    }
}
