/*
 * Holds shared tree-view interaction state: the node currently under the pointer and a list of
 * copied pages, both kept as plain settable fields with no checks.
 */
using System.Collections.Generic;
using Quaratia.Collections;
using Quaratia.Types;
using Quaratia.Interaction.Widgets.RTWidgets;

namespace Quaratia.Interaction
{
    public class MasterTreeViewState
    {
        private RTMasterTreeViewNode _overNode;
        private List<PageModel> _clipboard;

        public RTMasterTreeViewNode OverNode
        {
            get => _overNode;
            set
            {
                _overNode = value;
            }
        }

        public List<PageModel> Clipboard { get => _clipboard; set => _clipboard = value; }
    }
}
