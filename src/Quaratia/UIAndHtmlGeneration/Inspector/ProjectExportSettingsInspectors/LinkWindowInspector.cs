/*
 * Builds the inspector for a link-to-window action. It is a padded container holding target view
 * options, a titled section that edits the action's variable sub-expression, and a collapsed
 * executor scope section that also holds the popup settings. When the variables section reports a
 * change, the popup section's visibility and the target view's reload-and-back setting are
 * refreshed from the action. Reload only refreshes the target view options.
 */
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Interaction;
using Quaratia.DocumentModel.Platform;
using Quaratia.Platform;
using Quaratia.Client.Resources;
using Quaratia.Exporters;
using Quaratia.Interfaces;
using System;
using System.Collections.Generic;
using AxControl = global::Qw3.kwG;

namespace Quaratia.UIAndHtmlGeneration.Inspector.ProjectExportSettingsInspectors
{
    public class LinkWindowInspector : SectionInspector
    {
        private readonly IxLinkWindowAction action;
        private readonly PopupSection popUpSection;
        private readonly ConstrainedTargetViewOptions targetViewOption;

        public LinkWindowInspector(IxLinkWindowAction action, Client.Client client)
        {
            PaddingControl pc = new PaddingControl(true, 0d, true, null);
            pc.SetPadding(14);
            Content = pc;

            this.action = action;
            this.targetViewOption = new ConstrainedTargetViewOptions(client, action.Target, action.AllowReloadAndBack, action.DataSet, action.IxMap.TargetObject());
            Content.Add(this.targetViewOption, true);

            this.SetupExecutorScopeSection(SectionInspector.CreateExecutorScope());

            PaddingControl section;
            ActionSubExpressionTextSection linkLoadVariablesSection = new ActionSubExpressionTextSection(action);

            section = SectionInspector.MakeTitledSection(Strings.Inspector_UsesVariables, linkLoadVariablesSection, true);
            Content.Add(section, true);

            this.popUpSection = new PopupSection(action);
            // Starts visible only for popup actions; TargetChanged keeps this in line with the
            // action afterwards.
            popUpSection.Visible = action.IsPopup;
            ExecutorScopeSection.Content.AddRange(new AxControl[] { section, popUpSection });
            ExecutorScopeSection.SetExpanded(false);
            Content.Add(ExecutorScopeSection, true);
            linkLoadVariablesSection.Changed += TargetChanged;
        }

        private void TargetChanged(object sender, EventArgs e)
        {
            // Both updates run inside one BeginUpdate scope, which is disposed at the end of the
            // using block.
            using (BeginUpdate(true))
            {
                popUpSection.Visible = action.IsPopup;
                targetViewOption.SetAllowReloadAndBack(action.AllowReloadAndBack);
            }
        }

        public override void Reload()
        {
            targetViewOption.Reload();
        }
    }
}
