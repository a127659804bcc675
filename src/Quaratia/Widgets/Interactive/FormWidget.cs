/*
 * Defines the form control as an interface-toolbox interactive widget with a fixed height, type
 * identifier and localized tooltips. Count derives the number of child forms from the current
 * group's reference diagram. AddChild and the EVLAREL renderer share one stored renderer, while
 * ControlRenderer fetches a fresh one on each read.
 */
using System;
using System.Drawing.Drawing2D;
using System.Linq;
using Quaratia.Evlarel;
using Quaratia.Archive;
using Quaratia.Platform;
using Quaratia.HistoryCenter;
using Quaratia.Model;
using Quaratia.Model.Widgets;
using Quaratia.VectorEngine;
using Quaratia.Widgets.Containers;
using Quaratia.WidgetCommon;
using Quaratia.Model.QuaratiaInterface;
using Quaratia.Model.ReferenceDiagram;
using Quaratia.Model.ReferenceDiagram.Actions;
using Quaratia.Validation;
using ICSharpCode.SharpZipLib;
using Newtonsoft.Json.Linq;
using Quaratia.Localization;

namespace Quaratia.Widgets.Interactive
{
    public class FormWidget : InteractiveObjectBase
    {
        readonly FormControlRenderer _controlRenderer;

        #region Public

        /// <summary>
        /// Fixed at 200 for every instance; it does not depend on content or children.
        /// </summary>
        public override int ControlHeight => 200;

        public override string ControlType => HtmlWidget.FormControl;

        public override ToolBoxContext ToolBoxContext
        {
            get { return ToolBoxContext.InterfaceControl; }
        }

        /// <summary>
        /// Reads its name by numeric string-table entry, while UpdateTooltip below uses a named
        /// localizer key.
        /// </summary>
        public override string ToolTipName => StringTable.Get(7862);

        /// <summary>
        /// The control renderer is returned here as the EVLAREL renderer, and AddChild sends its
        /// instruction through that same object.
        /// </summary>
        protected override EvlarelRendererBase EvlarelRenderer => _controlRenderer;

        /// <summary>
        /// A new renderer is fetched from the provider on every read. Unlike EvlarelRenderer, it is not
        /// held in a field.
        /// </summary>
        protected override IControlRenderer ControlRenderer => RendererProvider.GetControlRenderer();

        public override string Count
        {
            get
            {
                // A missing client and a missing current group both end in the "0" result on the
                // next line.
                var group = Client?.GetCurrentGroup();
                if (group == null)
                    return "0";
                // Despite its name, this holds the diagram's StyleID, which is the value passed to
                // the child count.
                var formInstance = group.ReferenceDiagram.StyleID;
                return Children.Count<Guid>(formInstance).ToString();
            }
        }

        protected override void UpdateTooltip()
        {
            base.ToolTip = Localizer.GetString("Interactive.Widget.Form.Tooltip");
        }

        public void AddChild()
        {
            // Adding a child only sends an instruction through the stored renderer; nothing is
            // added to Children here.
            _controlRenderer.Send(Instructions.AddFormControl);
        }

        public override ActionDescription GetUnhideWidgetAction()
        {
            return new ActionDescription(Constants.Actions.SetFormControlVisible, Localizer.GetString("Common.Action.SetControlVisible"), AxIcon.set_visibility);
        }

        public override ActionDescription GetEditAction()
        {
            return new ActionDescription(Constants.Actions.AddFormControl, Localizer.GetString("Common.Action.CreateFormControl"), AxIcon.add_page);
        }

        private void CreateAsMenu_Click(object sender, EventArgs e)
        {
            // Passes this widget itself to the client, which does the form creation.
            Client.CreateForm(this);
        }

        /// <summary>
        /// The same literal GUID in every instance, so all form widgets report one TypeGuid.
        /// </summary>
        readonly Guid _typeGuid = new Guid("{35F3DCEF-2762-4BDB-9BDD-D2299D465EF7}");

        public override Guid TypeGuid => _typeGuid;

        public override void InitializeContextMenu()
        {
            base.InitializeContextMenu();

            // Set after the base call, so this text is the one left in place even if the base
            // setup also assigns this tooltip.
            WidgetMenu.CreateAsItem.ToolTip = Localizer.GetString("Interactive.Widget.Form.CreateForm.Tooltip");
        }

        #endregion // Public
    }
}
