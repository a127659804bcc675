using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;

namespace Jc8D
{
    /// <summary>
    /// A row of the widget tree kcJS.mcJZ: one diagram object, or one of the special entries (this,
    /// target, focused widget, page name link, widgets below or right, page). Its label follows the
    /// flags, and its widget path (OcJ9) is built from the parent rows. Build B holds the same class
    /// as AZb.TargetNode, build C as oeu.Ceq.
    /// </summary>
    public class kc87 : Grlw.srlE
    {
        private bool isThis;
        private bool isTarget;
        private bool focused;
        private bool pageNameLink;
        private bool widgetsBelow;
        private bool widgetsRight;
        private bool page;
        private cOam.GOad owner;
        private iygO.AygU path;
        private readonly Guid id = Guid.NewGuid();

        public override YAA2.NAAJ DiagramObject
        {
            get { return base.DiagramObject; }
            set
            {
                // Assigning the same object again does not rebuild the label.
                if (DiagramObject != value)
                {
                    base.DiagramObject = value;
                    Text = fc8C();
                }
            }
        }

        public virtual string UL7I()
        {
            eI6b.FI6j diagramObject = DiagramObject as eI6b.FI6j;
            return diagramObject == null ? null : diagramObject.Name;
        }

        /// <summary>
        /// Re-parenting changes every ancestor, so the cached path is dropped and rebuilt on the next
        /// OcJ9 call.
        /// </summary>
        public override void YLZd(fD0.rDe value)
        {
            base.YLZd(value);
            path = null;
        }

        public bool This
        {
            get { return isThis; }
            set
            {
                isThis = value;
                // Only an already built path is patched: its lists are kept and only the target id
                // is replaced.
                if (path != null)
                    path = new iygO.AygU(owner, path.Lygm(), path.Oygw(), This ? Guid.Empty : DiagramObject.FL6b());
                Text = fc8C();
            }
        }

        public bool Target
        {
            get { return isTarget; }
            set
            {
                isTarget = value;
                if (path != null)
                    path = new iygO.AygU(owner, path.Lygm(), path.Oygw(), Target ? iygO.AygU.TargetWidgetId : DiagramObject.FL6b());
                Text = fc8C();
            }
        }

        public void Yc8J(bool value)
        {
            focused = value;
            Text = fc8C();
        }

        public void xc8z(bool value)
        {
            pageNameLink = value;
            Text = fc8C();
        }

        public bool dcJr()
        {
            return page;
        }

        public void kcJg(bool value)
        {
            page = value;
            Text = fc8C();
        }

        public void HcJV(bool value)
        {
            widgetsBelow = value;
            Text = fc8C();
        }

        public void CcJ1(bool value)
        {
            widgetsRight = value;
            Text = fc8C();
        }

        /// <summary>
        /// True for the master name placeholder row (McJn.KcJv).
        /// </summary>
        public virtual bool hL7y()
        {
            return false;
        }

        /// <summary>
        /// Only a row for a real widget selects it on the canvas: none of the focused, page, below or
        /// right flags is set.
        /// </summary>
        public bool UcJM()
        {
            return !focused && !page && !widgetsBelow && !widgetsRight;
        }

        /// <summary>
        /// The first match wins: a master reference, then this, target, focused, page name link,
        /// below, right, the master name placeholder, the page, and last the object's display name.
        /// </summary>
        public string fc8C()
        {
            ReferenceDiagramObject reference = DiagramObject as ReferenceDiagramObject;
            if (reference != null)
            {
                // An unnamed reference is labelled with the page it refers to.
                if (string.IsNullOrEmpty(reference.Name))
                    return reference.ReferredPage.Name;
                return reference.Name + lLQ0.ELQe.ULf1(21116) + reference.FriendlyTypeName + lLQ0.ELQe.ULf1(21124);
            }
            if (Target)
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(79896));
            if (focused)
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207346));
            if (pageNameLink)
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207378));
            if (widgetsBelow)
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207400));
            if (widgetsRight)
                return AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207448));
            if (hL7y())
                return iygO.AygU.eyNL;
            if (page)
                return ((eI6b.FI6j)DiagramObject).Name;
            // Panel state rows take their label from UL7I, the state's name.
            if (!(this is CcJh.ocJm))
                return ((eI6b.FI6j)DiagramObject).DisplayName;
            return UL7I();
        }

        public void ycJF(cOam.GOad value)
        {
            owner = value;
        }

        /// <summary>
        /// Built once and cached. The parent row's path is built first, so each ancestor is built
        /// once. A panel state row is skipped for its panel's row.
        /// </summary>
        public iygO.AygU OcJ9()
        {
            if (path != null)
                return path;
            List<Guid> pathIds = new List<Guid>();
            List<Guid> scopeIds = new List<Guid>();
            kc87 parent = yLZt() as kc87;
            if (parent != null)
            {
                if (parent is CcJh.ocJm)
                    parent = (kc87)parent.yLZt();
                iygO.AygU parentPath = parent.OcJ9();
                pathIds.AddRange(parentPath.Lygm());
                Guid parentId = parent.DiagramObject.FL6b();
                // A master adds itself to both lists, a repeater copies the path into the scope, a
                // dynamic panel or a layer passes its own scope on; any other object adds nothing.
                if (qIpQ.WidgetTreeExtensions.IsOfType(parent.DiagramObject, lLQ0.ELQe.ULf1(17080)))
                {
                    pathIds.Add(parentId);
                    scopeIds.AddRange(parentPath.Oygw());
                    scopeIds.Add(parentId);
                }
                else if (qIpQ.WidgetTreeExtensions.IsOfType(parent.DiagramObject, lLQ0.ELQe.ULf1(15480)))
                {
                    scopeIds.AddRange(pathIds);
                    scopeIds.Add(parentId);
                }
                else if (qIpQ.WidgetTreeExtensions.IsOfType(parent.DiagramObject, lLQ0.ELQe.ULf1(15540)) || qIpQ.WidgetTreeExtensions.IsOfType(parent.DiagramObject, lLQ0.ELQe.ULf1(17240)))
                {
                    scopeIds.AddRange(parentPath.Oygw());
                }
            }
            return path = new iygO.AygU(owner, pathIds, scopeIds, This ? Guid.Empty : Target ? iygO.AygU.TargetWidgetId : LL71());
        }

        public virtual Guid LL71()
        {
            return DiagramObject.FL6b();
        }

        public override Guid XLZw()
        {
            return id;
        }

        /// <summary>
        /// The action, when there is one, follows the text as a second run in the action style.
        /// </summary>
        protected void Rc8R(string text, string action)
        {
            if (EVXj.StringExtensions.IsNullOrEmpty(action))
            {
                Text = text;
                return;
            }
            AttributedString = c17M.P17A.N17j(new J1aX.q1aW[] { PDZ(text, Quaratia.Client.WindowlessControls.TreeTextRunStyle.Regular), PDZ(action ?? "", Quaratia.Client.WindowlessControls.TreeTextRunStyle.Action) });
        }

        /// <summary>
        /// Without a mcJZ tree every object counts as shown.
        /// </summary>
        public bool ecJT()
        {
            kcJS.mcJZ tree = nCS() as kcJS.mcJZ;
            if (tree != null)
                return tree.IsAlwaysShown(DiagramObject);
            return true;
        }

        public override T1Db.CompositeTextSpan RenderString
        {
            get
            {
                T1Db.CompositeTextSpan renderString = base.RenderString;
                // Objects that are not shown keep their text but are drawn greyed.
                if (!ecJT())
                    renderString.Color = gUig.yUir.zUBD().HUgI();
                return renderString;
            }
        }
    }
}
