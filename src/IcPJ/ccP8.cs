/*
 * Abstract base for a diagram panel that holds a main editor and an auxiliary editor and keeps its
 * position, size and collapsed flag in a layout object. lcP2 loads that layout from the document
 * settings under the key from DL7c, or takes the default from WL7V when none is stored. Uc5N
 * writes it back, and bc5c resets the stored copy. Setting Editor moves the host handlers to the
 * new editor, so the new host's mouse-down and change events reach the client. From PL7x until
 * RLeJ, client refreshes are forwarded to both editors.
 */
using System;

namespace IcPJ
{
    public abstract class ccP8 : tVny.YVnI, fVnE.sVnG, IDisposable, oVnt.uVnw
    {
        private readonly Lc1K.Mc1u diagramEditor;
        private XOFN.YOFg editor, auxiliaryEditor;
        private readonly bool firstCapability, secondCapability, thirdCapability, fourthCapability;
        /// <summary>
        /// Stays null until lcP2 runs, so every size, location and collapse member needs lcP2 to
        /// have been called first.
        /// </summary>
        private RydY.WydB layout;

        /// <summary>
        /// Width the panel reports while collapsed; see Ic59.
        /// </summary>
        protected abstract double bL7r();
        public abstract global::Geometry.Size2D sL7g();
        public abstract global::Geometry.Size2D qL7N();
        /// <summary>
        /// Key under which this panel's layout is stored in the document settings.
        /// </summary>
        public abstract System.Guid DL7c();
        /// <summary>
        /// Fresh default layout, used when nothing is stored and by bc5c.
        /// </summary>
        protected abstract RydY.WydB WL7V();

        protected Lc1K.Mc1u DiagramEditor
        {
            get
            {
                return this.diagramEditor;
            }
        }

        protected ccP8(Lc1K.Mc1u diagramEditor)
        {
            // Client is read from the diagram editor at once, so a null diagram editor throws
            // here.
            this.diagramEditor = diagramEditor;
            this.Client = this.DiagramEditor.Client;
        }

        protected cywb.aywj DocumentSettings
        {
            get
            {
                return this.Client.QLna().DocumentSettings;
            }
        }

        protected void lcP2()
        {
            // A stored layout wins over the default, so saved placement survives reloading.
            this.Layout = this.DocumentSettings.Rywm(this.DL7c()) ?? this.WL7V();
        }

        public XOFN.YOFg Editor
        {
            get
            {
                return this.editor;
            }
            protected set
            {
                // Returning on the same instance keeps handlers from being registered twice on one
                // editor.
                if (value == this.editor)
                    return;
                // The outgoing editor gets both handlers through one pair of calls, and the
                // incoming editor gets them through the other pair.
                if (this.editor != null)
                {
                    this.editor.BOH0(DetachHost);
                    this.editor.jOHZ(AttachHost);
                }
                this.editor = value;
                if (this.editor != null)
                {
                    this.editor.hOHe(DetachHost);
                    this.editor.XOHX(AttachHost);
                }
            }
        }

        public XOFN.YOFg fc5U()
        {
            return this.auxiliaryEditor;
        }

        protected void Fc5O(XOFN.YOFg auxiliary)
        {
            this.auxiliaryEditor = auxiliary;
        }

        public Quaratia.UI.Controls.ControlHost NLee()
        {
            return this.Editor.Host;
        }

        private void AttachHost(object sender, EventArgs e)
        {
            // An editor may have no host yet, in which case nothing is wired.
            if (this.NLee() != null)
            {
                this.NLee().PreviewMouseDown += OnHostEvent;
                this.NLee().Changed += OnHostNotified;
            }
        }

        private void DetachHost(object sender, EventArgs e)
        {
            if (this.NLee() != null)
            {
                this.NLee().PreviewMouseDown -= OnHostEvent;
                this.NLee().Changed -= OnHostNotified;
            }
        }

        private void OnHostEvent(object sender, q1JU.P1J1 e)
        {
            // A mouse press anywhere in the host passes this panel to the client.
            this.Client.vLn0(this, null);
        }

        private void OnHostNotified(object sender, EventArgs e)
        {
            this.aLe0();
        }

        /// <summary>
        /// Calls G9E on the client after casting it to qsM.MsA.
        /// </summary>
        public void aLe0()
        {
            ((object)this.Client as qsM.MsA).G9E(this);
        }

        protected override void PL7x(EventArgs e)
        {
            // Base runs first, then the refresh subscription; RLeJ undoes this in reverse order.
            base.PL7x(e);
            this.Client.mLn9(OnClientRefresh);
        }

        protected override void RLeJ(EventArgs e)
        {
            this.Client.fLns(OnClientRefresh);
            base.RLeJ(e);
        }

        private void OnClientRefresh(object sender, I14L.g14q e)
        {
            // Expects an auxiliary editor to have been set through Fc5O.
            this.fc5U().COF5();
            this.Editor.COF5();
        }

        public virtual void Dispose()
        {
            this.Client = null;
        }

        internal void Hide()
        {
            // Clears the diagram editor only when the main editor's YOs7 check is true.
            if (this.Editor.YOs7() == true)
            {
                this.DiagramEditor.OcFR(null);
            }
        }

        public virtual bool sLeD()
        {
            return this.firstCapability;
        }

        public virtual bool GLeC()
        {
            return this.secondCapability;
        }

        public virtual bool iLeR()
        {
            return this.thirdCapability;
        }

        public virtual bool HLe6()
        {
            return this.fourthCapability;
        }

        /// <summary>
        /// Edit commands do nothing here; subclasses override the ones they support.
        /// </summary>
        public virtual void Cut()
        {
        }

        public virtual void Copy()
        {
        }

        public virtual void Paste()
        {
        }

        public virtual void SelectAll()
        {
        }

        public virtual void Delete()
        {
        }

        public global::Geometry.Size2D cc5M()
        {
            return this.Layout.zydt();
        }

        public void Ic5q(global::Geometry.Size2D size)
        {
            this.Layout.lydd(size);
        }

        public global::Quaratia.Geometry.Vector2D Location
        {
            get
            {
                // The layout keeps its location in its own coordinates; the diagram editor
                // converts both ways.
                return this.DiagramEditor.uOFt(this.Layout.Location);
            }
            set
            {
                this.Layout.Location = this.DiagramEditor.UOFd(value);
            }
        }

        public global::Geometry.Size2D Ic59()
        {
            // Width comes from the subclass and height from the auxiliary editor, so collapsing
            // shrinks the panel to its auxiliary part.
            return new global::Geometry.Size2D(this.bL7r(), this.fc5U().Height);
        }

        public global::Geometry.Size2D Size
        {
            get
            {
                // Example: collapsed, with bL7r returning 200 and an auxiliary editor 30 high,
                // Size is 200 by 30 whatever size is stored.
                if (this.Pc5B() == true)
                {
                    return this.Ic59();
                }
                return this.cc5M();
            }
            set
            {
                // Writes while collapsed are dropped, so the stored expanded size is kept.
                if (this.Pc5B() == false)
                {
                    this.Ic5q(value);
                }
            }
        }

        public global::Geometry.Rect Tc5b()
        {
            // Bounding rectangle, using the collapsed or stored size as Size chooses.
            return new global::Geometry.Rect(this.Location, this.Size);
        }

        public bool Pc5B()
        {
            return this.Layout.zydh();
        }

        protected void xc5Y(bool collapsed)
        {
            this.Layout.cydo(collapsed);
        }

        public virtual void Collapse()
        {
            this.xc5Y(true);
        }

        public virtual void Expand()
        {
            this.xc5Y(false);
        }

        protected RydY.WydB Layout
        {
            get
            {
                return this.layout;
            }
            private set
            {
                this.layout = value;
            }
        }

        public void Uc5N()
        {
            // Stores the live layout object under this panel's key.
            this.DocumentSettings.Hywh(this.DL7c(), this.Layout);
        }

        public void bc5c()
        {
            // Only the stored settings entry is reset; the live Layout changes only if it is that
            // same object. Nothing happens when no entry exists.
            RydY.WydB stored = this.DocumentSettings.Rywm(this.DL7c());
            if (stored != null)
            {
                RydY.WydB defaults = this.WL7V();
                stored.lydd(defaults.zydt());
                stored.cydo(defaults.zydh());
                stored.Location = defaults.Location;
            }
        }

        public void nc5w(bool value)
        {
            XOFN.YOFg mainEditor = this.Editor;
            XOFN.YOFg otherEditor = this.fc5U();
            // Auxiliary editor is updated before the main one.
            otherEditor.nO94(value);
            mainEditor.nO94(value);
        }
    }
}
