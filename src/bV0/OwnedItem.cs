/*
 * Holds a fixed owner node and offers empty virtual hooks, plus a default TFmD result, for
 * subclasses to override. HandleOwnerAction passes the owner to the tree's jZY unless the owner is
 * already part of a selection of several items. It then asks the tree for a target and forwards
 * the args only when one is returned.
 */
namespace bV0
{
    using System.Collections.Generic;

    public class OwnedItem : Qw3.kwG
    {
        private readonly jVJ.OVo owner;

        public jVJ.OVo GetOwner()
        {
            return this.owner;
        }

        public bool GetOwnerFlag()
        {
            // Reads the owner on each call, so no value is cached here.
            return this.GetOwner().IsExpanded();
        }

        public OwnedItem(jVJ.OVo owner)
        {
            this.owner = owner;
        }

        internal virtual void bFd2(irxv.srxh a)
        {
        }

        internal virtual void sFdt(irxv.srxh a)
        {
        }

        public virtual void jFdG(irxv.srxh a)
        {
        }

        protected void HandleOwnerAction(irxv.srxh args)
        {
            IEnumerable<jVJ.OVo> selection = this.GetOwner().GetTree().bZc();
            // A selection of several items that already includes the owner is left as it is; any
            // other case passes the owner to jZY.
            if (FHt.jHD.Count((object)selection) <= 1 || !FHt.jHD.D21i<jVJ.OVo>(selection, this.GetOwner()))
            {
                this.GetOwner().GetTree().jZY(this.GetOwner());
            }
            // The action runs only when the check on GetTree passes after selection.
            if (!this.GetOwner().GetTree().XTH())
            {
                return;
            }
            Vrk8.mrka target = this.GetOwner().GetTree().HFdh(this.GetOwner());
            // A null target ends the action without calling fT1.
            if (target != null)
            {
                this.GetOwner().GetTree().fT1(this.GetOwner(), args, target);
            }
        }

        internal virtual void PFdq(irxv.srxh a)
        {
        }

        internal virtual void UFdz(irxv.srxh a)
        {
        }

        internal virtual void mFmo()
        {
        }

        public virtual void oFml()
        {
        }

        public virtual void Render(lrbk.FrbA a)
        {
        }

        public virtual DrxM.prxs TFmD()
        {
            // Default result for subclasses that don't override this method.
            return DrxM.prxs.Pc7C;
        }

        public virtual void oFmL(P7V.y7K a)
        {
        }

        internal virtual void kFm1()
        {
        }

        public virtual void dFmc()
        {
        }
    }
}
