/*
 * Provides the live-view settings panel for an IxLiveView. The view builds an IliveViewEditor over
 * the editable config and seeds it with the confirmed config. It runs ApplyDataOnLoad once at
 * construction and again whenever the editor reports a value change. Reference mode is decided
 * once, when the editor is created, from whether the project service has a current page.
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
using System;
using System.Windows.Forms;
using oOIL;
using pU1q;
using AxLib;
using Quaratia.DocumentModel.Diagram;
using Quaratia.DocumentModel.Diagram.Commands;
using Quaratia.DocumentModel.Element;
using Quaratia.DocumentModel.Interaction.Case;
using Quaratia.DocumentModel.Interaction.Property;
using Quaratia.DocumentModel.Type;
using Quaratia.DocumentModel.View;
using Quaratia.Mvvm;
using Quaratia.Platform.App;
using Quaratia.ServiceInterface.EditorControl;
using Quaratia.ServiceInterface.UtilityControl;
using Quaratia.TransitionData;
using Quaratia.UserControl;
using Quaratia.ViewModel;
using dLvA;
using FPRPC;
using FPRPC.Claimable;
using Newtonsoft.Json;
using SharpDX.Direct2D1;
using SharpDX.Mathematics.Interop;
using sl7x.Widget;
using sTD5;
using Quaratia.Configuration;
using wJlg;
using lLQ0;

namespace Editor.IntEvtSdb.Config
{
    public class IliveView:AbsView<IxLiveView>
    {

        /// <summary>
        /// Casts the base editor to IliveViewEditor; if _editor holds any other editor type the
        /// cast throws InvalidCastException.
        /// </summary>
        private IliveViewEditor Editor { get { return (IliveViewEditor) _editor; } }

        public IliveView(FContext context, IxAction action, IViewModel parent) : base(context, action, parent)
        {
            ApplyDataOnLoad();
            Name = Strings.LiveView;

            Editor.ValueChanged += Editor_ValueChanged;
        }

        protected override AbsEditor<IxLiveView> CreateEditor(IViewModel vm)
        {
            // True only when IProjectService reports a current page, and set before the editor is
            // constructed.
            EditorInReferenceMode = BdRegistery.Resolve<IProjectService>().CurrentPage != null;
            var result = new IliveViewEditor(vm, GetEditableConfig());
            result.SetData(GetConfirmedConfig());
            return result;
        }


        /// <summary>
        /// Repeats on every editor change the same ApplyDataOnLoad step the constructor runs once.
        /// </summary>
        private void Editor_ValueChanged(object sender, EventArgs e)
        {     
            ApplyDataOnLoad();
        }

        private void ApplyDataOnLoad()
        {
            
        }
    }
}
