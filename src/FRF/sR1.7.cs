using System;

namespace FRF
{
    public abstract partial class sR1 : MryA.pryg, gR7.TR5, uRC.iRO, Nrec.ereL
    {
        /// <summary>The stored type name the object shows itself as; kinds that share a stored type override it.</summary>
        public virtual string ActualTypeName
        {
            get { return TypeName; }
        }

        /// <summary>
        /// Placed in the current view: only an explicit TRUE in the style chain counts, and never
        /// while the unplaced override (aggz) is set.
        /// </summary>
        public bool Placed
        {
            get
            {
                if (aggz)
                {
                    return false;
                }
                return Quaratia.Constants.BoolOverrideExtensions.True(GetStyleChain().Placed);
            }
        }

        /// <summary>Translates the object's texts; objects without texts have nothing to do.</summary>
        public virtual void Translate()
        {
        }

        /// <summary>The texts of the object that a translation covers; none by default.</summary>
        public virtual System.Collections.Generic.IEnumerable<string> GetTranslationStrings()
        {
            yield break;
        }

        /// <summary>The readable name of the object's type, looked up from ActualTypeName.</summary>
        public virtual string FriendlyTypeName
        {
            get { return llg.GlS.RYNU(ActualTypeName); }
        }

        public event EventHandler VisibleChanged
        {
            add
            {
                // The handler list is created on the first subscription; OnVisibleChanged does
                // nothing while it is null.
                if (Igg0 == null)
                {
                    Igg0 = new EventHelpers.WeakEvent();
                }
                Igg0.Add(value, true);
            }
            remove
            {
                Igg0?.Remove(value);
            }
        }

        public virtual void OnVisibleChanged()
        {
            Igg0?.Raise(this, EventArgs.Empty);
        }

        public event EventHandler Resized
        {
            add
            {
                if (sgqG == null)
                {
                    sgqG = new EventHelpers.WeakEvent();
                }
                sgqG.Add(value, true);
            }
            remove
            {
                sgqG?.Remove(value);
            }
        }

        protected virtual void OnResized(EventArgs e)
        {
            sgqG?.Raise(this, e);
        }

        /// <summary>
        /// The location, rounded to whole units: a contained object keeps its own value and rounds
        /// halves to even, the others read it from the style chain and round halves away from zero.
        /// </summary>
        public virtual irxv.srxh Location
        {
            get
            {
                irxv.srxh location = IsContained ? Egq7.Value : GetStyleChain().Location;
                return location.kcrv(0, IsContained ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero);
            }
        }

        public virtual xrnm.wrnp Size
        {
            get
            {
                xrnm.wrnp size = IsContained ? Ygq2.Value : GetStyleChain().Size;
                return size.IcIE(0, MidpointRounding.AwayFromZero);
            }
        }

        public virtual DrxM.prxs Rect
        {
            get { return new DrxM.prxs(Location, Size); }
        }

        public double X
        {
            get { return Location.X; }
        }

        public double Y
        {
            get { return Location.Y; }
        }

        public double Height
        {
            get { return Size.Height; }
        }

        public double Width
        {
            get { return Size.Width; }
        }

        public double Right
        {
            get { return Location.X + Size.Width; }
        }

        public double Bottom
        {
            get { return Location.Y + Size.Height; }
        }

        /// <summary>
        /// Ygqg at its default value (the one O1W restores) means no rotation override is active;
        /// then the rotation comes from the style chain for objects that can rotate, and is zero
        /// for the others.
        /// </summary>
        public virtual double Rotation
        {
            get
            {
                if (Ygqg != -3.702276e+07)
                {
                    return Ygqg;
                }
                if (Capabilities.HasFlag(Quaratia.Platform.Controls.Capabilities.Rotation))
                {
                    return GetStyleChain().Rotation;
                }
                return 0d;
            }
        }

        /// <summary>The location on the editing surface of the root diagram.</summary>
        public irxv.srxh qgO7()
        {
            return LocationInDiagram + OffsetToEditorDiagram(null);
        }

        /// <summary>The location relative to the outermost parent object.</summary>
        public virtual irxv.srxh LocationInDiagram
        {
            get
            {
                sR1 parent = GetParentObject();
                if (parent == null)
                {
                    return Location;
                }
                return Location + parent.LocationInDiagram;
            }
        }
    }
}
