/*
 * Shows a child panel of annotation fields for a selected target and keeps those panels in step
 * with the client's document, active field view and access rights. The constructor subscribes to
 * client events and builds a drop-down of field view names. Each document change detaches handlers
 * from the previous document's field set, attaches them to the new one and remembers that document
 * for the next change. Choosing an entry sets the client's active view, and the client's view
 * event flows back into activeView, which resets every panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Saving;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using B5z;
using C5a;
using CRD;
using cwp;
using DfF;
using EventHelpers;
using Exb;
using fraD;
using FRF;
using hrN1;
using hrNL;
using iej;
using XRB = AnnotationModel.Annotation;
using Mnk;
using mRL;
using mryS;
using NrVy;
using DocumentDataNames;
using Qw3;
using t5F;
using OldDocumentDatas;
using wWE;

namespace Wx5
{
    public class cxF : AwM
    {
        /// <summary>
        /// Drop-down of field view names; FillViewSelector always puts the no-view entry first, and
        /// choosing that entry clears the client's active view.
        /// </summary>
        readonly mWT fieldViewSelector;
        /// <summary>
        /// Weak subscriptions managed by ojS3 and JjSF and raised by OnChanged.
        /// </summary>
        readonly WeakEvent changed;

        #region  == CONSTRUCTION
        
        public cxF(eew a): 
            base(true, 0d, true, (IEnumerable<kwG>)null)
        {
            changed = new WeakEvent();
            client = a;

            // Access changes switch ReadOnly in OnAccessChanged.
            Client.KF3R().SyncOuterObject.Info.ncof(new EventHandler(OnAccessChanged));

            Client.MF3x().DocumentChanged += new EventHandler<j5B<DocumentChangeAction>>(OnDocumentChanged);
            Client.FF3p(new EventHandler(OnActiveViewChanged));
            Client.kF3O(new EventHandler<d51>(OnViewSettingChanged));
            // No view is active until the client reports one through OnActiveViewChanged.
            activeView = null;
            
            mWT selector = new mWT();
            selector.iY5f(false);
            selector.tYy7(true);
            selector.Width = 157d;
            selector.BY5F(ControlSize.RegularDoubleTall);
            selector.OYyv(true);
            fieldViewSelector = selector;

            // Every selection in the drop-down is handled by OnFieldViewSelected.
            fieldViewSelector.WYJE(new EventHandler<g5l>(OnFieldViewSelected));

            NYxC(10d);
            PYL2(new prKz(10d));
        }
        
        #endregion

        #region  == ATTRIBUTE
        
        readonly eew client;

        eew Client { get { return this.client; } }

        /// <summary>
        /// Object whose annotation fields are shown; changed only through rjSe.
        /// </summary>
        sR1 target;

        NRt diagram;

        /// <summary>
        /// Changed through XjSR, which refreshes the panels only when the new value differs.
        /// </summary>
        hrNc activeView;

        /// <summary>
        /// Field list of the field set cached at the last document change, so OnFieldsChanged can
        /// detach OnFieldEdited from it.
        /// </summary>
        DocumentDataList fieldEvents;

        /// <summary>
        /// Document whose field set holds this panel's handlers; while it is null,
        /// OnDocumentChanged has nothing to detach.
        /// </summary>
        bryn document;
        
        IEnumerable<AnnotationFieldPanel> IconNodes
        {
            get
            {
                // Children that are not annotation field panels are skipped.
                return this.FYQI().OfType<AnnotationFieldPanel>();
            }
        }
        
        #endregion

        #region ☆ BROADCAST ☆

        void OnAccessChanged(object a, EventArgs b)
        {
            // Editable exactly when the client's hFYJ returns true.
            base.ReadOnly = !this.Client.hFYJ();
        }

        void OnViewSettingChanged(object a, d51 b)
        {
            // Ends editing in whichever panel has a focused field when a view setting changes.
            this.CommitActiveNode();
        }

        void OnViewChanged(object a, EventArgs b)
        {
            this.RefreshNodes();
        }
        
        void OnFieldsChanged(object a, EventArgs b)
        {
            // Detaches first and attaches again after the refresh, so OnFieldEdited is not
            // subscribed to the same list twice.
            this.fieldEvents.wnsg(new EventHandler(OnFieldEdited));

            this.RefreshNodes();

            var annotations = this.document.DiagramObjectAnnotationFieldSet;
            
            annotations.Dn6r().wns2(new EventHandler(OnFieldEdited));
        }

        void OnFieldEdited(object a, EventArgs b)
        {
            this.RefreshNodes();
        }
        
        void OnViewsChanged(object a, EventArgs b)
        {
            this.FillViewSelector();
            // Views may have been replaced, so the active view is looked up again by name in the
            // current field set; the client receives null if no view of that name remains.
            hrNc hrNc = this.Client.UF3X();
            if (hrNc != null)
            {
                String name = hrNc.Name;
                this.Client.vF3y(this.Client.bF35().DiagramObjectAnnotationFieldSet.ynAv(name));
            }
        }

        void OnFieldViewSelected(object a, g5l b)
        {
            String text = this.fieldViewSelector.XY5c();
            // This fixed text is not a selectable view: the drop-down is put back on the no-view
            // entry and nothing else changes.
            if (text == nf1.i2JE(xraI.qESJ(55542)))
            {
                this.fieldViewSelector.hY5I(nf1.i2JE(xraI.qESJ(55578)));
                return;
            }
            // Any other text is treated as a view name; an unknown name leaves the client's view
            // unchanged.
            if (text != nf1.i2JE(xraI.qESJ(55578)))
            {
                hrNc hrNc = this.Client.bF35().DiagramObjectAnnotationFieldSet.ynAv(text);
                if (hrNc != null)
                {
                    this.Client.vF3y(hrNc);
                }
            }
            else
            {
                // The no-view entry clears the client's active view.
                this.Client.vF3y(null);
            }
        }

        void OnActiveViewChanged(object a, EventArgs b)
        {
            // With annotations disabled in configuration, view changes are ignored.
            if (!Configurations.AllowAnnotations)
            {
                return;
            }

            // Moves the OnViewChanged subscription from the previous view to the new one, so edits
            // to a view that is no longer active stop refreshing the panels.
            hrNc hrNc = this.rjSl();
            if (hrNc != null)
            {
                hrNc.ln6k(new EventHandler(OnViewChanged));
            }

            hrNc = this.Client.UF3X();
            this.XjSR(hrNc);
            if (hrNc != null)
            {
                fieldViewSelector.hY5I(hrNc.Name);
                hrNc.hn6d(new EventHandler(OnViewChanged));
            }
            else
            {
                // With no active view the drop-down shows the no-view entry.
                fieldViewSelector.hY5I(nf1.i2JE(xraI.qESJ(55578)));
            }
        } 

        void OnDocumentChanged(object a, j5B<DocumentChangeAction> b)
        {
            if (!Configurations.AllowAnnotations)
            {
                return;
            }

            // Undoes every subscription made for the previous document before switching to the new
            // one.
            if (document != null)
            {
                erNt colloection = document.DiagramObjectAnnotationFieldSet;
                
                colloection.Wn6O(new EventHandler(OnFieldsChanged));
                colloection.Dn6r().wnsg(new EventHandler(OnFieldEdited));
                colloection.Un6q(new EventHandler(OnViewsChanged));
                
                var hrNc = rjSl();
                if (hrNc != null)
                {
                    hrNc.ln6k(new EventHandler(OnViewChanged));
                }
            }

            // If a view is active, clearing it through XjSR refreshes the panels; otherwise they
            // are refreshed directly, so either way they refresh once.
            if (rjSl() == null)
            {
                this.RefreshNodes();
            }
            else
            {
                this.XjSR(null);
            }

            DesignDocument c = this.Client.bF35();
            
            erNt diagrObjAnnoFieldSet = c.DiagramObjectAnnotationFieldSet;
            fieldEvents = diagrObjAnnoFieldSet.Dn6r();
            diagrObjAnnoFieldSet.mn6G(new EventHandler(OnFieldsChanged));
            diagrObjAnnoFieldSet.Dn6r().wns2(new EventHandler(OnFieldEdited));
            diagrObjAnnoFieldSet.nn6g(new EventHandler(OnViewsChanged));
            this.FillViewSelector();
            // A new document starts on the no-view entry in the drop-down; the client's active
            // view is not changed here.
            fieldViewSelector.hY5I(nf1.i2JE(xraI.qESJ(55578)));
            // Stored last, so the next document change detaches from exactly this field set.
            document = c;
        }

        #endregion
        
        #region ☆ PROPERTY
        
        NRt Diagram
        {
            set
            {
                // Moves the OnDiagramChanged subscription so the previous diagram stops triggering
                // layout rebuilds.
                if (diagram != value)
                {
                    if (diagram != null)
                    {
                        diagram.dgrF(new EventHandler(OnDiagramChanged));
                    }
                    diagram = value;
                    if (diagram != null)
                    {
                        diagram.Bgr3(new EventHandler(OnDiagramChanged));
                    }
                }
            }
        }
        
        #endregion
        
        public sR1 DjSE()
        {
            return this.target;
        }

        public void rjSe(sR1 a)
        {
            if (DjSE() != a)
            {
                // Each panel is blurred before the target is switched.
                foreach (AnnotationFieldPanel chunk in this.IconNodes)
                {
                    chunk.Blur();
                }

                this.target = a;
                // A null target clears the diagram, and VYLW then receives false.
                this.Diagram = ((a != null) ? a.GetContainingDesign() : null);
                this.RebuildLayout();
                this.VYLW((a != null) ? a.CanAnnotate : false);
            }
        }
        
        void OnDiagramChanged(object a, EventArgs b)
        {
            this.RebuildLayout();
        }

        public XRB ejFN()
        {
            // Dereferences target directly, so it throws NullReferenceException while no target is
            // set.
            return this.target.kFiy();
        }

        void RebuildLayout()
        {
            // Both steps run inside the scope returned by cYUy(true), which is disposed even if
            // one of them throws.
            using (this.cYUy(true))
            {
                this.oFSc();
                this.lYUx(this.fieldViewSelector, true);
            }
        }

        void RefreshNodes()
        {
            foreach (AnnotationFieldPanel chunk in this.IconNodes)
            {
                // Each panel is reset to the current active view, which may be null.
                chunk.ResetView(this.rjSl());
            }
        }

        public void qjF8()
        {
            // Does nothing when wFjP returns false or there are no children; the cast then
            // requires the first child to be an AnnotationFieldPanel.
            if ((!this.wFjP()) || !this.FYQI().Any<kwG>())
            {
                return;
            }
            ((AnnotationFieldPanel)((object)this.FYQI().First<kwG>())).FocusFirstField();
        }

        void CommitActiveNode()
        {
            // Only the first panel that reports a focused field ends editing.
            AnnotationFieldPanel chunk = this.IconNodes.FirstOrDefault(elem => elem.HasFocusedField());
            if (chunk != null)
            {
                chunk.EndEditing();
            }
        }

        public void ojS3(EventHandler a)
        {
            changed.Add(a, true);
        }

        public void JjSF(EventHandler a)
        {
            changed.Remove(a);
        }

        void OnChanged(EventArgs a)
        {
            changed.Raise(this, a);
        }

        void OnNodeChanged(object a, EventArgs b)
        {
            // Forwards the event arguments unchanged, with this panel as the sender.
            this.OnChanged(b);
        }
        
        public hrNc rjSl()
        {
            return this.activeView;
        }

        public void XjSR(hrNc a)
        {
            if (this.activeView != a)
            {
                this.activeView = a;
                this.RefreshNodes();
            }
        }
        
        SnA FindText(Guid a, PropertyNameData b)
        {
            // The first panel whose target's vngU id matches wins; null comes back when no panel
            // matches or FindField finds nothing.
            AnnotationFieldPanel chunk = Enumerable.FirstOrDefault<AnnotationFieldPanel>(IconNodes, elem => elem.Target.vngU() == a);
            if (chunk == null)
            {
                return null;
            }

            return chunk.FindField(b);
        } 
        
        public void Select(Guid annId, PropertyNameData propName, int start, int length)
        {
            // The result is used without a null check, so the id and property must match an
            // existing field.
            SnA text = this.FindText(annId, propName);
            {
                // Focuses the field, then selects length characters starting at start.
                text.Focus();
                text.Select(start, length);
            }
        }

        public void Replace(XRB ann, PropertyNameData propName, int start, int length, String text)
        {
            // Finds the field by the annotation's vngU id, then replaces length characters at
            // start with text.
            SnA selectionText = this.FindText(ann.vngU(), propName);

            selectionText.Focus();
            selectionText.Replace(start, length, text);
        }

        void FillViewSelector()
        {
            List<string> names = new List<string>();
            names.Add(nf1.i2JE(xraI.qESJ(55578)));
            names.AddRange(this.Client.bF35().DiagramObjectAnnotationFieldSet.BnA0().Select(view => view.Name));
            fieldViewSelector.bYyf(names);
            // With two views the list holds three names and is shown; with none it holds only the
            // no-view entry and is hidden.
            fieldViewSelector.Visible = names.Count > 1;
        }
	}
}
