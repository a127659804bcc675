/*
 * Defines the view for the other-actions setting of an IxSystem, shown under the OtherActions
 * title. Its editor is an IotherAlwayEditor created without arguments and filled through SetData
 * with the confirmed config. The editor therefore starts from the committed values rather than
 * from an editable copy.
 */
using Quaratia;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Globalization;
using Quaratia.ServiceInterface;
using kgcm;
using qgcH;
using qsM;
using SIDp;
using sl7x;
using System.Windows.Forms;
using oOIL;
using pU1q;
using AxLib;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Diagram;
using Quaratia.DocumentModel.Diagram.Commands;
using Quaratia.DocumentModel.DocumentSettings;
using Quaratia.DocumentModel.Element;
using Quaratia.DocumentModel.Interaction.Case;
using Quaratia.DocumentModel.Interaction.Property;
using Quaratia.DocumentModel.Interaction.Widget;
using Quaratia.DocumentModel.Interaction.Widget.Variants;
using Quaratia.DocumentModel.Modifier;
using Quaratia.DocumentModel.Type;
using Quaratia.DocumentModel.View;
using Quaratia.Globalization;
using Quaratia.Mvvm;
using Quaratia.Platform.App;
using Quaratia.ServiceInterface.EditorControl;
using Quaratia.ServiceInterface.UtilityControl;
using Quaratia.TransitionData;
using Quaratia.UserControl;
using Quaratia.ViewModel;
using Quaratia.ViewModel.Common;
using Quaratia.ViewModel.Diagram;
using Quaratia.ViewModel.Diagram.Type.Interaction;
using Quaratia.ViewModel.Element;
using dLvA;
using FPRPC;
using FPRPC.Claimable;
using Microsoft.VisualBasic.CompilerServices;
using Newtonsoft.Json;
using SharpDX.IO;
using sl7x.Widget;
using sTD5;
using Quaratia.DocumentModel.ControlPanel;
using wJlg;

namespace Editor.IntEvtSdb.Config.SetUpLayOut
{
    public class IotherAlway:AbsView<IxSystem>
    {

        public IotherAlway(FContext context, IxAction action, IViewModel parent) : base(context, action, parent)
        {
            // The display name comes from the localized Strings table.
            Name = Strings.OtherActions;
        }

        /// <summary>
        /// Unlike IliveView, this view passes the editor neither the view model nor an editable
        /// config; vm goes unused, and the only data the editor gets is the confirmed IxSystem.
        /// </summary>
        protected override AbsEditor<IxSystem> CreateEditor(IViewModel vm)
        {
            var result = new IotherAlwayEditor();
            result.SetData(GetConfirmedConfig());
            return result;
        }

      
    }
}
