using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;

namespace xTK
{
    /// <summary>
    /// Build C's tree node bound to one interaction action: the node's path info (VylF) is the key
    /// under which the action keeps this node's settings. Build A holds the same class as
    /// ggTZ.kgTX, build B as tkB.ActionPathNode.
    /// </summary>
    public class vTS : oeu.Ceq
    {
        private IxAction action;

        public vTS()
        {
            VxDz.txDm.oWct5B();
            SetUsesAttributedText(true);
        }

        public IxAction Action
        {
            get
            {
                return action;
            }
            set
            {
                // Assigning the same action again does not reload the node.
                if ((object)action == (object)value)
                {
                    return;
                }

                action = value;
                cC47();
            }
        }

        /// <summary>
        /// True when the action holds several path infos and one of them is for this node's path;
        /// false without an action.
        /// </summary>
        public bool Ghsr()
        {
            if (Action != null && Action.CanHaveMultipleInfos)
            {
                return Action.ContainsPath(VylF());
            }

            return false;
        }

        public override void Dispose()
        {
            // Cleared through the setter; with no action left, cC47 does not reload.
            Action = null;
            base.Dispose();
        }

        /// <summary>
        /// Runs when the action changes; subclasses load their state here. Without an action
        /// nothing is loaded.
        /// </summary>
        protected virtual void cC47()
        {
            if ((object)Action == null)
            {
                return;
            }

            wC63();
        }

        /// <summary>
        /// Sets the node's text from the action; subclasses set the text and then call the base.
        /// </summary>
        protected virtual void wC63()
        {
        }

        /// <summary>
        /// The infos of type TInfo that the path info map actions of the current diagram hold for
        /// this node's path: the actions of every diagram object whose interaction tree has a
        /// matching node (A's OI5E, B's vg7p), then
        /// those of the page itself.
        /// </summary>
        internal IEnumerable<TInfo> fhsX<TInfo>() where TInfo : ActionInfo
        {
            hdw.Xdn client = GetController().Client;
            IEnumerable<IFe.lFK> maps = client.ICAd().T0wv<YJv.oJ2>(true, true, true)
                .Where(diagramObject => diagramObject.AnyIxTreeNodeMatches())
                .Select(diagramObject => diagramObject.IxMap)
                .Concat(new IFe.lFK[] { (client.OxA() as uJ0.ILifeCycleItem)?.jCaS() })
                .Where(map => map != null);
            CF6.oFZ path = VylF();
            // Each action is asked only for the info at this node's path; OfType drops the nulls
            // and the infos of other types.
            return maps.SelectMany(map => map.o0qc().OfType<IxPathInfoMapAction<TInfo>>()
                    .Select(mapAction => (ActionInfo)mapAction.SelectPath(path)))
                .OfType<TInfo>();
        }
    }
}
