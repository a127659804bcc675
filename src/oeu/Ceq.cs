/*
 * Tree node for a diagram object whose text and scope depend on a set of mode flags. Every flag
 * setter, and a change of DiagramObject, recomputes Text through qylq, which returns the first
 * case that matches in a fixed order. VylF builds a CF6.oFZ scope by asking the nearest Ceq
 * ancestor for its own scope, then caches the result. SetParent clears that cache, and the This
 * and Target setters rebuild a cached scope in place. Subclasses override cCSc, tCSF and MCS5 to
 * change the identifier and the text.
 */
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Client.WindowlessControls;
using Quaratia.DocumentModel.Objects;
using Ge8;
using Gxd9;
using pxsC;
using tQX;
using vaq;
using Wej;
using y2G;
using yYd;

namespace oeu
{
    public class Ceq : wa7
    {
        private bool thisFlag = false;

        private bool targetFlag = false;

        private bool labelMode = false;

        private bool headerMode = false;

        private bool usePlainName = false;

        private bool pendingMode = false;

        private bool scopedMode = false;

        private gzw.qzn scopeKind;

        private CF6.oFZ cachedScope;

        private readonly Guid nodeId;


        public override MxdE DiagramObject
        {
            get
            {
                return base.DiagramObject;
            }
            set
            {
                // Only a different instance triggers the text refresh; assigning the same object
                // leaves Text untouched.
                if ((object)DiagramObject != (object)value)
                {
                    base.DiagramObject = value;
                    Text = qylq();
                }
            }
        }


        public virtual string MCS5()
        {
            MxdE diagramObject = DiagramObject;
            if ((object)diagramObject == null)
            {
                return null;
            }
            return diagramObject.Name;
        }


        public override ElementBase GetParent()
        {
            return base.GetParent();
        }


        public override void SetParent(ElementBase parent)
        {
            base.SetParent(parent);
            // The cached scope depends on the ancestor chain, so it is dropped here and the next
            // VylF call rebuilds it from the new parent.
            cachedScope = null;
        }


        public bool This
        {
            get
            {
                return thisFlag;
            }
            set
            {
                thisFlag = value;
                // Only a scope that is already built is patched: both lists are kept, and the last
                // argument becomes Guid.Empty while This is set, or the object's own identifier
                // otherwise.
                if (gxsT.op_Inequality((object)cachedScope, (object)null))
                {
                    cachedScope = new CF6.oFZ(Fyld(), cachedScope.F0Ja(), cachedScope.H0JO(), (This ? Guid.Empty : DiagramObject.UniqueIdentifier));
                }

                Text = qylq();
            }
        }


        public bool Target
        {
            get
            {
                return targetFlag;
            }
            set
            {
                targetFlag = value;
                if (gxsT.op_Inequality((object)cachedScope, (object)null))
                {
                    cachedScope = new CF6.oFZ(Fyld(), cachedScope.F0Ja(), cachedScope.H0JO(), (Target ? CF6.oFZ.O0JY : DiagramObject.UniqueIdentifier));
                }

                Text = qylq();
            }
        }


        public bool nyli()
        {
            return labelMode;
        }


        public void mylg(bool value)
        {
            labelMode = value;
            Text = qylq();
        }


        public bool Qylk()
        {
            return headerMode;
        }


        public void Vyl3(bool value)
        {
            headerMode = value;
            Text = qylq();
        }


        public bool DylK()
        {
            return usePlainName;
        }


        public void lylQ(bool value)
        {
            usePlainName = value;
            Text = qylq();
        }


        public bool eylE()
        {
            return pendingMode;
        }


        public void bylI(bool value)
        {
            pendingMode = value;
            Text = qylq();
        }


        public bool LylZ()
        {
            return scopedMode;
        }


        public void IylC(bool value)
        {
            scopedMode = value;
            Text = qylq();
        }


        public bool pylD()
        {
            if (!LylZ())
            {
                return eylE();
            }
            return true;
        }


        public virtual bool tCSF()
        {
            return false;
        }


        /// <summary>
        /// True only when the label, plain-name, pending and scoped flags are all clear; the
        /// header, This and Target flags are not consulted.
        /// </summary>
        public bool Vylo()
        {
            if (!nyli())
            {
                if (!DylK())
                {
                    if (!eylE())
                    {
                        return !LylZ();
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// A ReferenceDiagramObject takes precedence over every flag, followed by This, Target,
        /// label, header, pending, scoped, tCSF and plain name in that order. When none of these
        /// applies, a Qea uses MCS5 and any other node uses DisplayName. For example, if both
        /// Target and pending are set, the Target text is returned.
        /// </summary>
        public string qylq()
        {
            ReferenceDiagramObject referenceDiagramObject = DiagramObject as ReferenceDiagramObject;
            if (referenceDiagramObject != null)
            {
                // A reference without a name of its own shows the name of its referred page.
                if (string.IsNullOrEmpty(referenceDiagramObject.Name))
                {
                    return referenceDiagramObject.ReferredPage.Name;
                }

                return referenceDiagramObject.Name + wxDc.FxDB.bJku(22062) + DiagramObject.FriendlyTypeName + wxDc.FxDB.bJku(22070);
            }

            if (This)
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202474));
            }

            if (Target)
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(80812));
            }

            if (nyli())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202500));
            }

            if (Qylk())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202532));
            }

            if (eylE())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202554));
            }

            if (LylZ())
            {
                return hVv.VV2.DT1g(wxDc.FxDB.bJku(202602));
            }

            if (tCSF())
            {
                return CF6.oFZ.R0uh;
            }

            if (DylK())
            {
                return DiagramObject.Name;
            }

            if (!(this is Qea))
            {
                return DiagramObject.DisplayName;
            }

            return MCS5();
        }


        public gzw.qzn Fyld()
        {
            return scopeKind;
        }


        /// <summary>
        /// Only the field changes, and Text is not refreshed. A cached scope picks up the new kind
        /// only when SetParent clears it or the This or Target setter rebuilds it.
        /// </summary>
        public void Hyl9(gzw.qzn kind)
        {
            scopeKind = kind;
        }


        public CF6.oFZ VylF()
        {
            if (!gxsT.op_Equality((object)cachedScope, (object)null))
            {
                return cachedScope;
            }

            // list holds the chain that F0Ja returns and list2 the chain that H0JO returns. A node
            // with no Ceq parent keeps both lists empty.
            List<Guid> list = new List<Guid>();
            List<Guid> list2 = new List<Guid>();
            Ceq ceq = GetParent() as Ceq;
            if (ceq != null)
            {
                // A package node is passed over, so the scope is inherited from the node above it.
                Qea qea = ceq as Qea;
                if (qea != null)
                {
                    ceq = (Ceq)(object)qea.GetParent();
                }

                // The recursion climbs toward the root. Each ancestor caches its own result, so
                // later calls stop at the first cached scope.
                CF6.oFZ parentScope = ceq.VylF();
                list.AddRange(parentScope.F0Ja());
                // In the first kind the parent joins both lists. With parent lists [A] and [B] and
                // parent id P, this node gets [A, P] and [B, P].
                if (rJw.PJn.I0mh(ceq.DiagramObject, wxDc.FxDB.bJku(18026)))
                {
                    list.Add(ceq.DiagramObject.UniqueIdentifier);
                    list2.AddRange(parentScope.H0JO());
                    list2.Add(ceq.DiagramObject.UniqueIdentifier);
                }
                else if (rJw.PJn.I0mh(ceq.DiagramObject, wxDc.FxDB.bJku(16426)))
                {
                    // In this case list2 starts from the parent's F0Ja chain rather than its H0JO
                    // chain, then adds the parent. With [A], list2 becomes [A, P] while list stays
                    // [A].
                    list2.AddRange(list);
                    list2.Add(ceq.DiagramObject.UniqueIdentifier);
                }
                else if (rJw.PJn.I0mh(ceq.DiagramObject, wxDc.FxDB.bJku(16486)) || rJw.PJn.I0mh(ceq.DiagramObject, wxDc.FxDB.bJku(18186)))
                {
                    // The parent's H0JO chain is inherited unchanged and nothing is added; any
                    // other parent leaves list2 empty.
                    list2.AddRange(parentScope.H0JO());
                }
            }

            // This takes precedence over Target, and when neither is set the overridable cCSc
            // identifier is used.
            return cachedScope = new CF6.oFZ(Fyld(), list, list2, (This ? Guid.Empty : ((!Target) ? cCSc() : CF6.oFZ.O0JY)));
        }


        public virtual Guid cCSc()
        {
            return DiagramObject.UniqueIdentifier;
        }


        /// <summary>
        /// Returns a fresh Guid created per instance in the constructor, which is separate from the
        /// scope identifier that cCSc returns.
        /// </summary>
        public override Guid GetId()
        {
            return nodeId;
        }


        protected void Ryl4(string name, string action)
        {
            // Without an action the node gets plain text. Otherwise it gets a two-run attributed
            // string, with the name in regular style followed by the action run.
            if (global::MelsaVan.StringExtensions.IsEmpty(action))
            {
                Text = name;
                return;
            }

            AttributedString = Y2a.I2u.fv4T(new C9f.z9O[] { ElementBase.CreateLabel(name, TreeTextRunStyle.Regular), ElementBase.CreateLabel(action ?? "", TreeTextRunStyle.Action) });
        }


        protected bool Gyl2()
        {
            // Without a keC controller the object counts as passing the check.
            keC keC = GetController() as keC;
            if (keC != null)
            {
                return keC.RyZR(DiagramObject);
            }

            return true;
        }


        public override f28 RenderString
        {
            get
            {
                f28 renderString = base.RenderString;
                // When the Gyl2 check fails, the base colour is replaced with the theme's ovGu
                // colour.
                if (!Gyl2())
                {
                    renderString.Color = norratra.HtN.avcn().ovGu();
                }
                return renderString;
            }
        }


        public Ceq()
        {
            nodeId = Guid.NewGuid();
        }
    }
}
