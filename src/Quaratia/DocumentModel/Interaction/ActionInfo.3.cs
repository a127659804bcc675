namespace Quaratia.DocumentModel.Interaction
{
    public abstract partial class ActionInfo
    {
        /// <summary>
        /// Points the info's expressions at the data set of the repeater the action sits in and at
        /// the data set of the target repeater (the action's DataSet and its path's target data
        /// set); infos without repeater expressions keep nothing.
        /// </summary>
        public virtual void RegisterRepeaterScope(UJo.BJY repeaterScope, UJo.BJY targetRepeaterScope)
        {
        }
    }
}
