using System;

namespace YJv
{
    /// <summary>
    /// Visibility notification and forced drawing of a diagram object. The shape of these members
    /// follows the twins FRF.sR1 (VisibleChanged) and eI6b.FI6j (ForceVisible).
    /// </summary>
    public abstract partial class oJ2 : pxsC.gxsT, uJ0.ILifeCycleItem, SJf.NJO, Gxd9.MxdE
    {
        private rVz.qVm visibleChangedHandlers;

        private bool forceVisible;

        private bool settingStateStyle;

        /// <summary>
        /// True only while the state style is being set. A contained object reports its
        /// container's flag (twins: FRF.Element.SettingStateStyle, Quaratia.widget).
        /// </summary>
        public virtual bool SettingStateStyle
        {
            get { return IsContained ? JCa9().settingStateStyle : settingStateStyle; }
            private set { settingStateStyle = value; }
        }

        public event EventHandler VisibleChanged
        {
            add
            {
                // The handler list is created on the first subscription; OnVisibleChanged does
                // nothing while it is null.
                if (visibleChangedHandlers == null)
                {
                    visibleChangedHandlers = new rVz.qVm();
                }
                visibleChangedHandlers.Add(value, true);
            }
            remove
            {
                rVz.qVm handlers = visibleChangedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>
        /// The label lists and trees show: the name, or the friendly type name while the object
        /// is unnamed (as Jm8.Pma.DisplayName falls back to its default name).
        /// </summary>
        public virtual string DisplayName
        {
            get { return global::MelsaVan.StringExtensions.IfEmptyUse(Name, FriendlyTypeName); }
        }

        /// <summary>The objects this one holds, to walk the object tree; a plain object holds none.</summary>
        public virtual System.Collections.Generic.IEnumerable<Gxd9.MxdE> SubObjects
        {
            get { return new Gxd9.MxdE[0]; }
        }

        public virtual void OnVisibleChanged()
        {
            rVz.qVm handlers = visibleChangedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, EventArgs.Empty);
        }

        /// <summary>
        /// Draws the widget even where it is hidden. Only a widget that is not held by another
        /// stores the flag; a held widget reads and writes its holder's, so the whole tree shares
        /// one value. A change is announced only while the view settings hide the widget (as the
        /// readable GraffleObject, ObjectBase and WidgetBase).
        /// </summary>
        public virtual bool ForceVisible
        {
            get
            {
                oJ2 parent = JCa9();
                return parent == null ? forceVisible : parent.ForceVisible;
            }
            set
            {
                oJ2 parent = JCa9();
                if (parent != null)
                {
                    parent.ForceVisible = value;
                    return;
                }
                if (forceVisible == value)
                {
                    return;
                }
                forceVisible = value;
                // Only while the view settings hide the object does forcing change what is drawn.
                if (!VisibleFromSettings)
                {
                    k0hw(false, null);
                }
            }
        }

        /// <summary>
        /// Shown only while its own flag is set and every holding object is shown too (twins:
        /// Quaratia.DocumentModel.Objects.ObjectBase.Visible on the same flag u0ss, GraffleObject).
        /// The caches are dropped before the flag changes; an overridden value tells no listener.
        /// </summary>
        public bool Visible
        {
            get { return u0ss.Value && (JCa9() == null || JCa9().Visible); }
            set
            {
                if (u0ss.Value == value)
                {
                    return;
                }
                u0hF(false, true);
                u0ss.Value = value;
                if (!u0ss.Overridden)
                {
                    OnVisibleChanged();
                }
            }
        }

        /// <summary>
        /// Whether the view settings show the object (twin: Quaratia.DiagramObject.VisibleFromSettings
        /// on the same flag s0sJ). Changed like Visible.
        /// </summary>
        public bool VisibleFromSettings
        {
            get { return s0sJ.Value; }
            set
            {
                if (s0sJ.Value == value)
                {
                    return;
                }
                u0hF(false, true);
                s0sJ.Value = value;
                if (!s0sJ.Overridden)
                {
                    OnVisibleChanged();
                }
            }
        }

        /// <summary>
        /// VisibleFromSettings, and with includeParents that of the top parent too (twin: readable
        /// DiagramObject.IsVisibleFromSettings). A null top parent ends the walk.
        /// </summary>
        public bool W0hk(bool includeParents = false)
        {
            if (!VisibleFromSettings) return false;
            if (!includeParents) return true;
            return JCa9() == null || JCa9().W0hk(true);
        }

        /// <summary>
        /// True when the object is drawn: visible, placed and shown by the view settings, with its
        /// holder and its layer drawn too (twins: ObjectBase.IsAggregate, GraffleObject.Dynamic).
        /// Kept in K0sm until the caches are cleared; the cache is set before the checks, so a
        /// holder or layer that asks back sees a settled value.
        /// </summary>
        public bool m0yf()
        {
            if (K0sm.HasValue)
            {
                return K0sm.Value;
            }
            K0sm = true;
            if (!Visible || !Placed || !VisibleFromSettings)
            {
                K0sm = false;
                return K0sm.Value;
            }
            oJ2 parent = JCa9();
            if (parent != null && !parent.m0yf())
            {
                K0sm = false;
                return K0sm.Value;
            }
            Quaratia.DocumentModel.Objects.Layer layer = X0TH();
            if (layer != null && !layer.m0yf())
            {
                K0sm = false;
            }
            return K0sm.Value;
        }

        /// <summary>
        /// True when the object may be drawn as forced visible: placed (or unplaced with the
        /// override) and shown by the view settings, then as its holder says, else as its layer is
        /// drawn (twin: readable ObjectBase.UsesForceVisible).
        /// </summary>
        public bool Y0yS()
        {
            if ((!Placed && !UnplacedOverride) || !VisibleFromSettings)
            {
                return false;
            }
            oJ2 parent = JCa9();
            if (parent != null)
            {
                return parent.Y0yS();
            }
            Quaratia.DocumentModel.Objects.Layer layer = X0TH();
            if (layer != null)
            {
                return layer.m0yf();
            }
            return true;
        }

        /// <summary>
        /// Visible as the view settings say; a held object asks no further, a top object also
        /// needs its layer (if any, on a diagram) to be visible this way or be a terminal parent
        /// (twins: readable GraffleObject.IsVisibleInView with TerminallyVisible,
        /// ObjectBase.GetForceVisibleMaybeInChildren; FRF.Element calls it Visible).
        /// </summary>
        public bool j0yY()
        {
            if (!VisibleFromSettings)
            {
                return false;
            }
            if (JCa9() != null)
            {
                return true;
            }
            Quaratia.DocumentModel.Objects.Layer layer = X0TH();
            if (layer == null || M0TD() == null)
            {
                return true;
            }
            return layer.j0yY() || layer.IsTerminalParent;
        }

        /// <summary>
        /// True when the object is placed and so is every layer above it (twin: readable
        /// ObjectBase.HasVisibleChildren).
        /// </summary>
        public bool h0yX()
        {
            if (!Placed)
            {
                return false;
            }
            Quaratia.DocumentModel.Objects.Layer layer = X0TH();
            if (layer == null)
            {
                return true;
            }
            return layer.h0yX();
        }

        /// <summary>
        /// True when the object is placed in the current view and so is the object holding it, else
        /// its layer: the editor keeps only such objects selected and selects up to them (rJw.PJn.Q0sL
        /// with its flag; A's rI6S and B's IgjO are only called). Guess: no build holds the body.
        /// </summary>
        public bool b0hR()
        {
            if (!Placed)
            {
                return false;
            }
            oJ2 holder = JCa9() ?? X0TH();
            return holder == null || holder.b0hR();
        }

        private bool unplacedOverride;

        /// <summary>
        /// Lets panel states list an object whatever its placement; while set, Placed reports
        /// false. Layers pass the flag on to their members. A change drops the caches at once,
        /// since Placed reads it (twin: readable ObjectBase.UnplacedOverride).
        /// </summary>
        public virtual bool UnplacedOverride
        {
            get { return unplacedOverride; }
            set
            {
                if (unplacedOverride == value)
                {
                    return;
                }
                unplacedOverride = value;
                u0hF(false, false);
            }
        }
    }
}
