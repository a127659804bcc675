using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;

namespace eI6b
{
    public abstract partial class FI6j : wORE.RORG, BIpd.yIpt, VIph.eIpm, YAA2.NAAJ
    {
        /// <summary>
        /// The area that needs redrawing, gathered by vIPg and OIPr and handed out (and reset) by
        /// LLRE.
        /// </summary>
        internal global::Geometry.Rect MI2P = global::Geometry.Rect.Empty;

        /// <summary>The container that holds this widget: a diagram, or another widget.</summary>
        public Quaratia.DocumentModel.Objects.IDiagramObjectContainer wI8j()
        {
            return this.SIpN;
        }

        /// <summary>
        /// The widget that holds this one (a group, a table holding its cells, a shape holding its
        /// parts); null when the container is a diagram or there is none.
        /// </summary>
        public FI6j iLRZ()
        {
            return this.SIpN as FI6j;
        }

        /// <summary>The layer the widget is placed in, or null.</summary>
        public Quaratia.DocumentModel.Objects.Layer yI8y()
        {
            return this.cIpg;
        }

        /// <summary>
        /// The diagram that holds the widget, directly or through the widgets that hold it; null
        /// while it is detached.
        /// </summary>
        public SIDp.xID2 OI4z()
        {
            Quaratia.DocumentModel.Objects.IDiagramObjectContainer parent = this.wI8j();
            if (parent == null)
            {
                return null;
            }
            SIDp.xID2 diagram = parent as SIDp.xID2;
            if (diagram != null)
            {
                return diagram;
            }
            // Any other container is a widget, and the search goes on from there.
            return ((FI6j)parent).OI4z();
        }

        /// <summary>
        /// The location as stored: a contained widget keeps its own (observablePoint), any other
        /// widget reads it from its style tuple.
        /// </summary>
        private global::Quaratia.Geometry.Vector2D LocalLocation
        {
            get
            {
                return !this.IsContained ? this.wI8D().RAg6().Value : this.observablePoint.Value;
            }
        }

        /// <summary>
        /// The location relative to the container, in whole units. Contained widgets round half to
        /// even and others half away from zero (as build C's twin YJv.oJ2 does).
        /// </summary>
        public virtual global::Quaratia.Geometry.Vector2D Location
        {
            get
            {
                return this.LocalLocation.Round(0, this.IsContained ? MidpointRounding.ToEven : MidpointRounding.AwayFromZero);
            }
        }

        public virtual global::Geometry.Size2D Size
        {
            get
            {
                return (!this.IsContained ? this.wI8D().eAg5().Value : this.observableMeasure.Value).Round(0, MidpointRounding.AwayFromZero);
            }
        }

        public virtual global::Geometry.Rect Rect
        {
            get
            {
                return new global::Geometry.Rect(this.Location, this.Size);
            }
        }

        /// <summary>
        /// The rotation in degrees. A value set through k1nl (sI2R other than its sentinel) wins;
        /// a widget that does not support rotation reports 0.
        /// </summary>
        public virtual double Rotation
        {
            get
            {
                if (this.sI2R != -3.702276E+07)
                {
                    return this.sI2R;
                }
                if (!StyleSupport.CapabilityExtensions.Rotation(this.Capabilities))
                {
                    return 0d;
                }
                return this.wI8D().rAcV().Value;
            }
        }

        public Dast.Effects.Shadow OuterShadow
        {
            get
            {
                return this.wI8D().vAcy().Value;
            }
        }

        public Dast.Effects.Shadow InnerShadow
        {
            get
            {
                return this.wI8D().WAcU().Value;
            }
        }

        /// <summary>
        /// Locations are relative to the holding widget, so a group at (10, 20) and a child at
        /// (5, 5) gives (15, 25) in the diagram.
        /// </summary>
        public virtual global::Quaratia.Geometry.Vector2D LocationInDiagram
        {
            get
            {
                FI6j parent = this.iLRZ();
                return parent == null ? this.Location : this.Location + parent.LocationInDiagram;
            }
        }

        /// <summary>The widgets this one holds, to walk the object tree; a plain widget holds none.</summary>
        public virtual IEnumerable<YAA2.NAAJ> SubObjects
        {
            get
            {
                return new YAA2.NAAJ[0];
            }
        }

        /// <summary>The style features the widget supports; a plain widget supports none.</summary>
        public virtual Quaratia.Platform.Controls.Capabilities Capabilities
        {
            get
            {
                return Quaratia.Platform.Controls.Capabilities.None;
            }
        }

        /// <summary>The stored type name a widget shows itself as; kinds that share a stored type override it.</summary>
        public virtual string ActualTypeName
        {
            get
            {
                return this.TypeName;
            }
        }

        public virtual string FriendlyTypeName => bOe7.NOek.fOeR(this.ActualTypeName);

        /// <summary>Whether the widget keeps its own styles per adaptive view.</summary>
        protected virtual bool AllowAdaptive => true;

        /// <summary>The style tuple in force for the widget (its container's when it is contained).</summary>
        public gAg0.QAge wI8D()
        {
            return this.GetStyleTuple();
        }

        /// <summary>The holder of that tuple, with its base value and the overrides laid on it.</summary>
        public SVST.kVS9<gAg0.QAge> PI8l()
        {
            return this.GetEffectiveStyleTupleHolder();
        }

        /// <summary>The style state (normal, hover, selected...) the widget shows.</summary>
        public Quaratia.Platform.ObjectPersistanceContext.IxStyleState VIJ1()
        {
            return this.oIps.Value;
        }

        /// <summary>The outermost widget of the chain of holding widgets (see GetOutermostObject).</summary>
        public FI6j iI83()
        {
            return this.GetOutermostObject();
        }

        /// <summary>
        /// Draws the widget even where it is hidden. Only a widget that is not held by another
        /// stores the flag; a held widget reads and writes its holder's, so the whole tree shares
        /// one value. A change is announced like any other change of the widget.
        /// </summary>
        public virtual bool ForceVisible
        {
            get
            {
                FI6j parent = this.iLRZ();
                return parent == null ? this.forceVisible : parent.ForceVisible;
            }
            set
            {
                FI6j parent = this.iLRZ();
                if (parent != null)
                {
                    parent.ForceVisible = value;
                    return;
                }
                if (this.forceVisible == value)
                {
                    return;
                }
                this.forceVisible = value;
                this.lI6G(false, null);
            }
        }

        /// <summary>
        /// The widget shows its disabled style. A held widget always reports its holder's state.
        /// A change drops the cached style so the state style is picked again.
        /// </summary>
        public bool Disabled
        {
            get
            {
                if (this.IsContained)
                {
                    return this.iLRZ().Disabled;
                }
                return this.disabledFlag.Value;
            }
            set
            {
                if (this.disabledFlag.Value == value)
                {
                    return;
                }
                this.disabledFlag.Value = value;
                this.iIpT.nyrQ(true);
            }
        }

        public bool Selected
        {
            get
            {
                return this.selectedFlag.Value;
            }
            set
            {
                if (this.selectedFlag.Value == value)
                {
                    return;
                }
                this.selectedFlag.Value = value;
                this.iIpT.nyrQ(true);
            }
        }

        public bool Error
        {
            get
            {
                return this.errorFlag.Value;
            }
            set
            {
                if (this.errorFlag.Value == value)
                {
                    return;
                }
                this.errorFlag.Value = value;
                this.iIpT.nyrQ(true);
            }
        }

        /// <summary>Sets the flag that stops DIPR from handling style changes while it is on.</summary>
        private void eI5e(bool value)
        {
            this.QIpL = value;
        }

        public event EventHandler Resized
        {
            add
            {
                if (this.resizedHandlers == null)
                {
                    this.resizedHandlers = new pIyO.SimpleWeakEvent();
                }
                this.resizedHandlers.Add(value, true);
            }
            remove
            {
                pIyO.SimpleWeakEvent handlers = this.resizedHandlers;
                if (handlers == null)
                {
                    return;
                }
                handlers.Remove(value);
            }
        }

        /// <summary>Raises Resized; the style-change path calls it when placement and size both changed.</summary>
        protected virtual void GLRL(EventArgs e)
        {
            pIyO.SimpleWeakEvent handlers = this.resizedHandlers;
            if (handlers == null)
            {
                return;
            }
            handlers.Raise(this, e);
        }

        /// <summary>The lambdas of FI6j that need no instance, and the cached delegate of yIPH.</summary>
        [Serializable]
        private sealed class ajn
        {
            public static readonly ajn hwm = new ajn();

            public static bVak.tVal<bool> hwx;

            /// <summary>Switches the shadow preview (SIpr) on or off.</summary>
            internal void hxy(bool value)
            {
                FI6j.SIpr = value;
            }

            internal IxEventType hyj(IxEvent ixEvent)
            {
                return ixEvent.EventType;
            }

            internal IxEventType hyk(IxEvent ixEvent)
            {
                return ixEvent.EventType;
            }

            internal IxEventType hyl(IxEvent ixEvent)
            {
                return ixEvent.EventType;
            }

            /// <summary>Every action of every case of the event.</summary>
            internal IEnumerable<IxAction> hym(IxEvent ixEvent)
            {
                foreach (IxCase ixCase in ixEvent.GetCaseEvents())
                {
                    foreach (IxAction action in ixCase.IxActions())
                    {
                        yield return action;
                    }
                }
            }
        }

        /// <summary>The rectangle that zIPM tests the selection shapes against.</summary>
        private sealed class ajs
        {
            public global::Geometry.Rect rect;

            /// <summary>
            /// True when the shape and the rectangle overlap: neither has an edge that keeps the
            /// other wholly on its far side.
            /// </summary>
            internal bool hza(NA5v.GA5f shape)
            {
                return !eAZd.PAZt.NAZu(shape, this.rect) && !eAZd.PAZt.NAZu(this.rect, shape);
            }
        }

        /// <summary>The point that cLRQ hit-tests the selection shapes with.</summary>
        private sealed class ajt
        {
            public global::Quaratia.Geometry.Vector2D point;

            internal bool hzb(NA5v.GA5f shape)
            {
                return shape.Contains(this.point);
            }
        }

        /// <summary>A property-change batch opened by zI6B; hwl closes it.</summary>
        private sealed class ajm
        {
            public FI6j hwk;

            public List<IDisposable> linkTrappers;

            /// <summary>
            /// Applies the collected changes once if any arrived during the batch (while the batch
            /// is still open), then closes the inline links' batches and drops the set, as B's
            /// sR1.6 idd and C's oJ2.7 iec do.
            /// </summary>
            internal void hwl()
            {
                if (this.hwk.hasPendingChanges || eVaz.mVap.jV7v<PName>(this.hwk.pendingChangedProperties))
                {
                    this.hwk.ApplyPropertyChanges(new QuaratiaRP.Shapes.TooltipEventArgs<PName>(this.hwk.pendingChangedProperties), true);
                }
                foreach (IDisposable trapper in this.linkTrappers)
                {
                    trapper.Dispose();
                }
                this.hwk.pendingChangedProperties = null;
            }
        }

        /// <summary>The state Update passes to XI5o.</summary>
        private struct ajz
        {
            public cOf5.oOfP info;

            public FI6j iac;

            public bool overridden;
        }

        /// <summary>The filter of kI5i: whether the widget has the interaction's event type already; gVkc leaves those out.</summary>
        private sealed class akh
        {
            public List<IxEventType> currentTypes;

            internal bool iay((IxEventType eventType, string label) interaction)
            {
                return this.currentTypes.Contains(interaction.eventType);
            }
        }

        /// <summary>The filter of PIPa: the adaptive style keys equal to the given view id.</summary>
        private sealed class akb
        {
            public Guid id;

            public LVaf.gVah<Guid, bool> iai;

            internal bool iaj(Guid key)
            {
                return key == this.id;
            }
        }
    }
}
