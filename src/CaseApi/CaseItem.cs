/*
 * Wraps an IxCase with its project and yields an ActionItem for each of the case's actions, with
 * this case as the parent.
 */
using System.Collections.Generic;
using System.Linq;
using Quaratia.DocumentModel.Interaction;
using ActionApi;

namespace CaseApi
{
    public class CaseItem : qrw.urW
    {
        internal CaseItem(IxCase ixCase, orJ.yro rProject) : base(ixCase)
        {
            project = rProject;
        }
        
        /// <summary>
        /// Select is deferred, so each enumeration builds fresh ActionItem wrappers.
        /// </summary>
        internal IEnumerable<ActionItem> GetActions() => sgZ<IxCase>().IxActions().Select(CreateAction);

        private ActionItem CreateAction(IxAction ixAction) => new ActionItem(ixAction, this);

        private readonly orJ.yro project;
    }
}
