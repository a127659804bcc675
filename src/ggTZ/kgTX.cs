/*
 * Wraps an IxAction on a kc87 node. Setting a new action triggers the tLKA refresh hook. The
 * node's text colour switches to HUgI() when the action reports multiple infos for OcJ9(). YgTK
 * gathers infos of type TInfo from the editor's elements plus its Yc9N() item, resolving them from
 * each item's path-info map actions.
 */
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
using BIpd;
using eI6b;
using eVaz;
using LVaf;

namespace ggTZ
{
    public class kgTX : Jc8D.kc87
    {
        private IxAction action;

        public kgTX()
            : base()
        {
            dLvA.DLvO.MTTr();
            this.yCa(true);
        }

        public IxAction Action
        {
            get
            {
                return this.action;
            }
            set
            {
                // Reassigning the same instance is a no-op, so hLKd and tLKA run only when the
                // action actually changes.
                if (this.action == value)
                {
                    return;
                }

                this.action = value;
                this.hLKd();
            }
        }

        public override T1Db.CompositeTextSpan RenderString
        {
            get
            {
                T1Db.CompositeTextSpan renderString = base.RenderString;
                if (this.ecJT())
                {
                    // HUgI() is used only when qCF() is false and agTS() is true; every other case
                    // keeps NodeTextColor.
                    renderString.Color = !this.qCF() && this.agTS()
                        ? gUig.yUir.zUBD().HUgI()
                        : gUig.yUir.zUBD().NodeTextColor;
                }

                return renderString;
            }
        }

        public bool agTS()
        {
            if (this.Action != null && this.Action.CanHaveMultipleInfos)
            {
                return this.Action.mLPX(this.OcJ9());
            }

            return false;
        }

        public RIkh.WIkm agT6()
        {
            return this.Action.DataSet;
        }

        public override void Dispose()
        {
            // Clearing through the setter runs hLKd, which returns early on null, so tLKA is not
            // called during disposal.
            this.Action = null;
            base.Dispose();
        }

        protected virtual void hLKd()
        {
            // This is the same guard IgTu uses, so tLKA, an empty hook for subclasses, only ever
            // runs with a non-null Action.
            if ((object)this.Action == null)
            {
                return;
            }

            this.tLKA();
        }

        public void IgTu()
        {
            if ((object)this.Action == null)
            {
                return;
            }

            this.tLKA();
        }

        protected virtual void tLKA()
        {
        }

        internal IEnumerable<TInfo> YgTK<TInfo>() where TInfo : ActionInfo
        {
            IEnumerable<FI6j> elements = this.nCS().Client.Editor.kc9V().XICY<FI6j>(true, true, true);
            IEnumerable<FI6j> matching = mVap.CVkx<FI6j>(elements, new gVah<FI6j, bool>(element => element.OI5E()));
            IEnumerable<yIpt> items = mVap.Select<FI6j, yIpt>(matching, new gVah<FI6j, yIpt>(element => element));
            // Yc9N() from the editor is added as one more item alongside the elements that passed
            // OI5E.
            IEnumerable<yIpt> allItems = mVap.gV7p<yIpt>(items, new yIpt[] { this.nCS().Client.Editor.Yc9N() });
            IEnumerable<ActionInfo> infos = mVap.mVkR<yIpt, ActionInfo>(allItems, new gVah<yIpt, IEnumerable<ActionInfo>>(this.GetPathInfos<TInfo>), true);
            return mVap.qVk1<TInfo>(infos);
        }

        private IEnumerable<ActionInfo> GetPathInfos<TInfo>(yIpt item) where TInfo : ActionInfo
        {
            IEnumerable<IxPathInfoMapAction<TInfo>> actions = mVap.qVk1<IxPathInfoMapAction<TInfo>>(item.QL6A().yyVI());
            return mVap.Select<IxPathInfoMapAction<TInfo>, ActionInfo>(actions, new gVah<IxPathInfoMapAction<TInfo>, ActionInfo>(this.ResolveInfo<TInfo>));
        }

        private ActionInfo ResolveInfo<TInfo>(IxPathInfoMapAction<TInfo> mapAction) where TInfo : ActionInfo
        {
            // Each map action resolves its info against this node's OcJ9(), the same value agTS
            // passes to mLPX.
            return mapAction.SL5I(this.OcJ9());
        }
    }
}
