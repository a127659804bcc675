/*
 * Creates an editor for sorting a repeater, passing the repeater, action and environment to
 * BaseEditor and naming it from a localized message.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Executor;
using Quaratia.Controls;
using Quaratia.Platform;

namespace Quaratia.UIComponents
{
    public class SortRepeater : BaseEditor
    {
        public SortRepeater(RepeaterBase r, IxAction action, IAxEnvironment env) : base(env, r, action, null)
        {
            base.Name = Locale.Messages.SortRepeater;
        }
    }
}
