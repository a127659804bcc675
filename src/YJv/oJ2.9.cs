using System;
using Quaratia.Constants;

namespace YJv
{
    /// <summary>
    /// Layout, state flags and naming of a diagram object. The shape of these members follows the
    /// readable twins Quaratia.RP.Controls.Shapes.DiagramObject (layout) and
    /// Quaratia.DocumentModel.Objects.ObjectBase (state flags).
    /// </summary>
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        /// <summary>
        /// Area invalidated since the last GetAndClearInvalidArea; grows by union.
        /// </summary>
        private gxqi.Qxqy l0si;

        public fFj.WidgetStateStyleManager q0sS
        {
            get { return InteractionStyles; }
        }

        public IFe.lFK jCaS()
        {
            return R0sA;
        }

        /// <summary>
        /// The resolved value of a property in the current style chain.
        /// </summary>
        private T StyleValue<T>(PName name)
        {
            return ((yxda.Cxdq<T>)r00O()[name]).Value;
        }

        private global::Geometry.Vector2D LocalLocation
        {
            // A contained object keeps its own location; its style chain is the container's.
            get { return !IsContained ? StyleValue<global::Geometry.Vector2D>(PName.LOCATION) : cachedPoint.Value; }
        }

        public virtual global::Geometry.Vector2D Location
        {
            // Contained objects round half to even and others half away from zero, so a stored 2.5
            // reads as 2 inside a container but 3 outside it.
            get { return LocalLocation.Round(0, IsContained ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero); }
        }

        public virtual global::Quaratia.SizeD Size
        {
            get { return (!IsContained ? StyleValue<global::Quaratia.SizeD>(PName.SIZE) : cachedGeometry.Value).Round(0, MidpointRounding.AwayFromZero); }
        }

        public virtual gxqi.Qxqy Rect
        {
            get { return new gxqi.Qxqy(Location, Size); }
        }

        public double X
        {
            get { return Location.X; }
        }

        public double Y
        {
            get { return Location.Y; }
        }

        public double Width
        {
            get { return Size.Width; }
        }

        public double Height
        {
            get { return Size.Height; }
        }

        public double Left
        {
            get { return X; }
        }

        public double Top
        {
            get { return Y; }
        }

        public double Right
        {
            get { return Location.X + Size.Width; }
        }

        public double Bottom
        {
            get { return Location.Y + Size.Height; }
        }

        public virtual double Rotation
        {
            get
            {
                // Any value other than the sentinel overrides the stored rotation, even when the
                // object does not support rotation.
                if (a0sx != -3.702276e+07)
                {
                    return a0sx;
                }
                if (!Quaratia.Platform.Controls.CapabilitiesHelper.Rotation(Capabilities))
                {
                    return 0d;
                }
                return StyleValue<double>(PName.ROTATION);
            }
        }

        /// <summary>The text turns with the object (twins: readable DiagramObject.TextRotation, FRF.ShapeWidget).</summary>
        public double TextRotation => Rotation;

        /// <summary>
        /// Sets the rotation on the current style; kinds without rotation support ignore the call
        /// and invalidate nothing. dR is not used.
        /// </summary>
        public void SetRotation(double r, double dR = 0)
        {
            if (!Quaratia.Platform.Controls.CapabilitiesHelper.Rotation(Capabilities)) return;
            InvalidateArea();
            r00O().SetProp(Quaratia.Constants.PName.ROTATION, r);
        }

        public virtual double Opacity
        {
            get { return StyleValue<double>(PName.OPACITY); }
        }

        public GxQJ.NxQk Fill
        {
            get { return StyleValue<GxQJ.NxQk>(PName.FILL); }
            set { r00O().SetProp(PName.FILL, value); }
        }

        public GxQJ.NxQk BorderFill
        {
            get { return StyleValue<GxQJ.NxQk>(PName.BORDER_FILL); }
            set { r00O().SetProp(PName.BORDER_FILL, value); }
        }

        /// <summary>The text colour fill of the resolved style (twin: FRF.Element.ForeGroundFill).</summary>
        public GxQJ.NxQk ForeGroundFill
        {
            get { return StyleValue<GxQJ.NxQk>(PName.FORE_GROUND_FILL); }
        }

        public double BorderWidth
        {
            get { return StyleValue<double>(PName.BORDER_WIDTH); }
            set { r00O().SetProp(PName.BORDER_WIDTH, value); }
        }

        public Quaratia.Platform.LineStyle LinePattern
        {
            get { return StyleValue<Quaratia.Platform.LineStyle>(PName.LINE_PATTERN); }
            set { r00O().SetProp(PName.LINE_PATTERN, value); }
        }

        public Uxqk.uxqN OuterShadow
        {
            get { return StyleValue<Uxqk.uxqN>(PName.OUTER_SHADOW); }
        }

        public Uxqk.uxqN InnerShadow
        {
            get { return StyleValue<Uxqk.uxqN>(PName.INNER_SHADOW); }
        }

        /// <summary>
        /// Locations are relative to the parent object, so a parent at (10, 20) and a child at
        /// (5, 5) gives (15, 25) in the diagram.
        /// </summary>
        public virtual global::Geometry.Vector2D LocationInDiagram
        {
            get
            {
                oJ2 parent = JCa9();
                return parent == null ? Location : Location + parent.LocationInDiagram;
            }
        }

        /// <summary>
        /// The location in editor coordinates: the location in the diagram plus the diagram's
        /// offset in the editor. Subtracting it turns an editor rect into one local to this object.
        /// </summary>
        public global::Geometry.Vector2D W0Tq()
        {
            return LocationInDiagram + OffsetToEditorDiagram(null);
        }

        public bool Disabled
        {
            get
            {
                // A contained object always reports its container's state.
                if (IsContained)
                {
                    return JCa9().Disabled;
                }
                return S0sy.Value;
            }
            set
            {
                if (S0sy.Value == value)
                {
                    return;
                }
                S0sy.Value = value;
                q0sS.ResetStyleCache(true);
            }
        }

        public bool Selected
        {
            get { return e0sT.Value; }
            set
            {
                if (e0sT.Value == value)
                {
                    return;
                }
                e0sT.Value = value;
                q0sS.ResetStyleCache(true);
            }
        }

        public bool Error
        {
            get { return d0s0.Value; }
            set
            {
                if (d0s0.Value == value)
                {
                    return;
                }
                d0s0.Value = value;
                q0sS.ResetStyleCache(true);
            }
        }

        /// <summary>
        /// True when a layer or dynamic panel above the object is disabled, so the object shows the
        /// disabled style too (the twins of the next two: readable ObjectBase.ShouldShowSelected-
        /// and ShouldShowErrorPermission).
        /// </summary>
        public bool E0yl()
        {
            return Wgh.zgc.WTqi<Quaratia.DocumentModel.Objects.Layer>(V0Td(), ajx.ied.ifj) || Wgh.zgc.WTqi<Quaratia.DocumentModel.Objects.DynamicPanel>(c0To(), ajx.ied.ifk);
        }

        /// <summary>True when a layer or dynamic panel above the object is selected.</summary>
        public bool V0yD()
        {
            return Wgh.zgc.WTqi<Quaratia.DocumentModel.Objects.Layer>(V0Td(), ajx.ied.ifl) || Wgh.zgc.WTqi<Quaratia.DocumentModel.Objects.DynamicPanel>(c0To(), ajx.ied.ifm);
        }

        /// <summary>True when a layer or dynamic panel above the object is in the error state.</summary>
        public bool F0yd()
        {
            return Wgh.zgc.WTqi<Quaratia.DocumentModel.Objects.Layer>(V0Td(), ajx.ied.ifn) || Wgh.zgc.WTqi<Quaratia.DocumentModel.Objects.DynamicPanel>(c0To(), ajx.ied.ifo);
        }

        /// <summary>
        /// Placed is read from the style chain, where unplacing writes BoolOverride.FALSE.
        /// </summary>
        public bool Placed
        {
            // True only when the style places the object and no unplaced override is set (twin:
            // readable ObjectBase.Placed).
            get { return BoolOverrideExtensions.True(StyleValue<BoolOverride>(PName.PLACED)) && !UnplacedOverride; }
        }

        public virtual string ActualTypeName
        {
            get { return TypeName; }
        }

        public virtual string FriendlyTypeName
        {
            get { return hmT.NmG.XsAJ(ActualTypeName); }
        }
    }
}
