/*
 * Supplies the panel for a set-function action. The constructor sets a localized title, and
 * CreateEditor applies the default parameter-editor layout and returns a FunctionNodeEditor bound
 * to the node currently selected in NodeTree.
 */
using Quaratia.Client;
using Quaratia.Client.Interaction;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Localization;
using Quaratia.Utils;

namespace Quaratia.Client.Interaction.ActionPanels
{
  internal class SetFunctionActionPanel : ActionPanel<FunctionNode>
  {
    public SetFunctionActionPanel(IxObject containingNode, IxAction action, AppView clientContext = null) : base(containingNode, action, clientContext)
    {
      SetTitle(LocalizedText.Get(ProtectedStrings.Get(180626)));
    }

    protected override NodeEditor<FunctionNode> CreateEditor(AppView clientContext)
    {
      SetEditorLayout(ParamEditorBase.DefaultLayout);
      FunctionNodeEditor editor = new FunctionNodeEditor(clientContext, EditorOptions);
      // The selected node is expected to be a FunctionNode, since the cast requires it.
      editor.SetNode((FunctionNode)NodeTree.SelectedNode);
      return editor;
    }
  }
}
