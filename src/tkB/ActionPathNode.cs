/*
 * A tree node bound to an action that recolors its label by whether that action holds the node's
 * path, and gathers typed action infos for that path from the editor's models. Assigning Action
 * runs OnActionChanged, which reaches the RefreshContent hook only while an action is set.
 * GetActionInfos builds the model list, flattens each model's path map action results, and keeps
 * only TInfo items.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using System;
using System.Collections.Generic;
using System.Linq;

namespace tkB
{
    public class ActionPathNode : AZb.TargetNode
    {
        private IxAction action;

        public ActionPathNode()
        {
            xVq(true);
        }

        public IxAction Action
        {
            get
            {
                return action;
            }
            set
            {
                // Equal values return early, so OnActionChanged and any refresh run only on a real
                // change.
                if (MryA.pryg.op_Equality(action, value))
                {
                    return;
                }

                action = value;
                OnActionChanged();
            }
        }

        public override t5S.a5n RenderString
        {
            get
            {
                t5S.a5n renderString = base.RenderString;
                if (nOso())
                {
                    // The normal node text color is used when HHh() is true or the action lacks
                    // the path; otherwise the alternate color is used.
                    renderString.Color = (HHh() || !ContainsActionPath()) ? hOX.TOf.Uqam().NodeTextColor : hOX.TOf.Uqam().Bqdb();
                }

                return renderString;
            }
        }

        public bool ContainsActionPath()
        {
            if (!MryA.pryg.op_Inequality(Action, null))
            {
                return false;
            }

            // An action that cannot have multiple infos counts as not containing the path, even if
            // it would match.
            if (Action.CanHaveMultipleInfos)
            {
                return Action.ContainsPath(aOsL());
            }

            return false;
        }

        public OR9.TRR DataSet
        {
            get
            {
                // Reads straight through Action, so a non-null Action is required.
                return Action.DataSet;
            }
        }

        public override void Dispose()
        {
            // Clearing Action first goes through the setter, but OnActionChanged skips a null
            // action, so disposal triggers no refresh.
            Action = null;
            base.Dispose();
        }

        protected virtual void OnActionChanged()
        {
            if (Action != null)
            {
                RefreshContent();
            }
        }

        public void Refresh()
        {
            if (Action != null)
            {
                RefreshContent();
            }
        }

        /// <summary>
        /// Empty hook for derived nodes, reached only while Action is non-null.
        /// </summary>
        protected virtual void RefreshContent()
        {
        }

        internal IEnumerable<TInfo> GetActionInfos<TInfo>() where TInfo : ActionInfo
        {
            IEnumerable<FRF.sR1> pages = GetTree().Client.Editor.JGN3().t2tN<FRF.sR1>(true, true, true);
            // The Select that follows only upcasts each page to the model type, and the editor's
            // extra model is appended last.
            IEnumerable<FRF.sR1> pagesWithInteractions = FHt.jHD.G2Em<FRF.sR1>(pages, new kHp.VHP<FRF.sR1, bool>(page => page.vg7p()));
            IEnumerable<gR7.TR5> models = FHt.jHD.h2eS<gR7.TR5>(
                FHt.jHD.Select<FRF.sR1, gR7.TR5>(pagesWithInteractions, new kHp.VHP<FRF.sR1, gR7.TR5>(page => page)),
                new gR7.TR5[] { GetTree().Client.Editor.HGNR() });
            // Each model yields at most one info per path map action; S2Eh keeps only items of
            // type TInfo, so a null or other-typed result from SelectPath should not reach the
            // caller.
            return FHt.jHD.S2Eh<TInfo>(FHt.jHD.D2EN<gR7.TR5, ActionInfo>(models, new kHp.VHP<gR7.TR5, IEnumerable<ActionInfo>>(GetModelActionInfos<TInfo>), true));
        }

        private IEnumerable<ActionInfo> GetModelActionInfos<TInfo>(gR7.TR5 model) where TInfo : ActionInfo
        {
            return FHt.jHD.Select<IxPathInfoMapAction<TInfo>, ActionInfo>(
                FHt.jHD.S2Eh<IxPathInfoMapAction<TInfo>>(model.OFi7().vgeL()),
                new kHp.VHP<IxPathInfoMapAction<TInfo>, ActionInfo>(GetActionInfoForPath<TInfo>));
        }

        private ActionInfo GetActionInfoForPath<TInfo>(IxPathInfoMapAction<TInfo> mapAction) where TInfo : ActionInfo
        {
            // This is the same path value that ContainsActionPath checks.
            return mapAction.SelectPath(aOsL());
        }
    }
}
