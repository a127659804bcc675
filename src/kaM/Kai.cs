/*
 * Kai is a tree element that wraps a package node and keeps its display in step with that node's
 * diagram. atFy is the single point where the node changes. The diagram reachable from the old
 * node receives the three handlers through one set of calls before the node is replaced, and the
 * new diagram receives them through another. Every handler ends by calling the controller's QCRL.
 * Button 0 and every other button are routed to two separate controller commands, and the icons,
 * hover text and input handling all follow that same split.
 */
namespace kaM
{
    using System;
    using Bay;
    using Ppf;
    using norratra;
    using pxdB;
    using dxdh;
    using gxqi;
    using vxqL = global::Geometry.Vector2D;
    using y2G;
    using daG;
    using GxHH;
    using baK;
    using tQX;

    using GlyphInfo = y2G.f28;

    public class Kai : ElementBase
    {
        /// <summary>
        /// Exposed only through the Client property; nothing else in this class reads it.
        /// </summary>
        private Ppf.opO client;
        /// <summary>
        /// Null until atFy stores a node, and set back to null again by Dispose.
        /// </summary>
        private pxdB.IPackage diagramNode;
        public Kai() { }

        /// <summary>
        /// The as-cast returns null both when there is no node and when the diagram is not a cYx.
        /// </summary>
        public yYd.cYx ztHX()
        {
            return this.XtHz() as yYd.cYx;
        }

        public global::Quaratia.Diagram.Interface.PanelState gtHj()
        {
            return this.WtFM() as global::Quaratia.Diagram.Interface.PanelState;
        }

        /// <summary>
        /// Returns null when no node is set, so callers must not assume a diagram exists.
        /// </summary>
        public dxdh.jxdc XtHz()
        {
            pxdB.IPackage node = this.diagramNode;
            if (node == null)
            {
                return null;
            }

            return node.Diagram;
        }

        protected Bay.Uab utFt()
        {
            return (Bay.Uab)(this.GetController());
        }

        public override void OnToggle()
        {
            this.utFt().Edit();
        }

        public pxdB.IPackage WtFM() => this.diagramNode;

        public void atFy(pxdB.IPackage node)
        {
            // This must read the diagram before diagramNode is overwritten, because afterwards
            // XtHz would return the new diagram instead of the old one.
            yYd.cYx diagram = this.XtHz() as yYd.cYx;
            if (!object.ReferenceEquals(diagram, null))
            {
                diagram.rCam(new EventHandler(this.OnDiagramChanged));
                diagram.DiagramObjects.Y0WX(new EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>>(this.OnDiagramObjectChanged));
                diagram.DiagramObjects.a0WL(new EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>>(this.OnDiagramObjectChanged));
                diagram.DiagramObjects.h0Bt(new EventHandler<uv8.Tvu<YJv.oJ2>>(this.OnDiagramObjectsChanged));
            }

            this.diagramNode = node;

            diagram = this.ztHX();
            if (diagram != null)
            {
                // Handlers are not passed to the new diagram when it equals the client's own
                // diagram, although the element name is still set from it.
                bool isClientDiagram = this.utFt().Client.cCAx().Equals(this.XtHz());
                this.SetName(diagram.TypeName);
                if (!isClientDiagram)
                {
                    diagram.uCa3(new EventHandler(this.OnDiagramChanged));
                    diagram.DiagramObjects.w0Wp(new EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>>(this.OnDiagramObjectChanged));
                    diagram.DiagramObjects.m0Wj(new EventHandler<global::Events.IndexedValueEventArgs<YJv.oJ2>>(this.OnDiagramObjectChanged));
                    diagram.DiagramObjects.J0Bw(new EventHandler<uv8.Tvu<YJv.oJ2>>(this.OnDiagramObjectsChanged));
                }
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            // Passing null runs only the old-diagram calls, because the new diagram lookup then
            // yields null.
            this.atFy(null);
        }

        public override Guid GetId()
        {
            pxdB.IPackage node = this.WtFM();
            if (node == null)
            {
                // Without a node the id is Guid.Empty.
                return Guid.Empty;
            }

            return node.PackageId;
        }

        public Quaratia.DocumentModel.Objects.DynamicPanel ktF0()
        {
            return ((Quaratia.DocumentModel.Objects.DynamicPanel)(this.ptFs()));
        }

        public GxHH.HxHd ptFs()
        {
            // This assumes the parent is a la8; any other parent makes the cast throw.
            return ((daG.la8)( this.GetParent())).VtdJ();
        }

        public Ppf.opO Client
        {
            get => this.client;
            set => this.client = value;
        }

        private void OnDiagramChanged(object sender, EventArgs e)
        {
            // Marks the panel state expanded before the controller refresh, so the panel is shown
            // open after a diagram change.
            this.gtHj().IsExpanded = true;
            this.GetController().QCRL();
        }

        private void OnDiagramObjectsChanged(object sender, uv8.Tvu<YJv.oJ2> e)
        {
            this.GetController().QCRL();
        }

        private void OnDiagramObjectChanged(object sender, global::Events.IndexedValueEventArgs<YJv.oJ2> e)
        {
            this.GetController().QCRL();
        }

        public override void CommitEdit(string text)
        {
            // Editing ends before validation, so a rejected name also leaves edit mode.
            this.SetEditing(false);
            // Because the text is trimmed first, an all-whitespace name is handled like an empty
            // one.
            if (Wgh.zgc.IsEmpty(text.Trim()))
            {
                AppRuntime.AppHost.ShowInformationMessage(hVv.VV2.DT1g(wxDc.FxDB.bJku(68358)));
                return;
            }

            this.GetController().uCRT(this, text);
        }

        private bool IsFirstButton(int buttonIndex)
        {
            return buttonIndex == 0;
        }

        /// <summary>
        /// The button index is ignored here, so both buttons accept clicks under the same
        /// conditions.
        /// </summary>
        public override bool AcceptsClick(int buttonIndex, bool enabled)
        {
            if (!enabled)
            {
                return false;
            }

            return this.GetController().OCUj();
        }

        public override void DrawIcon(Ix7j.jx7C graphics, int minIndex, bool horizontal, int activeIndex)
        {
            // minIndex is passed as the button index and horizontal as the enabled flag.
            if (!this.AcceptsClick(minIndex, horizontal))
            {
                return;
            }

            // Button 0 is drawn in the 13x13 box at y=2 with offset (2,0), while other buttons use
            // y=0 with offset (2,1). A button is drawn highlighted when activeIndex equals
            // minIndex.
            if (this.IsFirstButton(minIndex))
            {
                HtN.Current.rvce(graphics, new Qxqy(0.0, 2.0, 13.0, 13.0), activeIndex == minIndex, new vxqL(2.0, 0.0), false, false);
            }
            else
            {
                HtN.Current.ovcc(graphics, new Qxqy(0.0, 0.0, 13.0, 13.0), activeIndex == minIndex, new vxqL(2.0, 1.0), false, false);
            }
        }

        public override void HandleInput(int buttonIndex, Qxqy bounds)
        {
            Uab uab = this.utFt();
            if (uab.ReadOnly)
            {
                return;
            }

            // If z9I does not recognise this element's id, NFg is called before the command is
            // triggered.
            if (!uab.z9I(this.GetId()))
            {
                uab.NFg(this);
            }

            // Each command's Info.Value is set only when its gWdE check passes; otherwise the
            // click does nothing.
            if (this.IsFirstButton(buttonIndex))
            {
                if (this.GetController().HVl.lWr4().gWdE())
                {
                    this.GetController().HVl.lWr4().Info.Value = true;
                }
            }
            else if (this.GetController().HVl.delete.gWdE())
            {
                this.GetController().HVl.delete.Info.Value = true;
            }
        }

        public override string GetHoverText(int buttonIndex)
        {
            // Returns an empty string when the controller's OCUj is false, which matches
            // AcceptsClick refusing clicks.
            if (!this.GetController().OCUj())
            {
                return "";
            }

            if (this.IsFirstButton(buttonIndex))
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(68162));
            }

            return hVv.VV2.DT1g(wxDc.FxDB.bJku(68500));
        }

        public override GlyphInfo RenderString
        {
            get
            {
                GlyphInfo renderString = base.RenderString;
                // Starts from the base value and only replaces the colour with the panel UI
                // colour.
                renderString.Color = HtN.avcn().PanelUIColor;
                return renderString;
            }
        }
    }
}
