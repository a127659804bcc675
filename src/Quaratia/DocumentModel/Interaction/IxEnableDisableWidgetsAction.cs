/*
 * Defines an interaction action that records, for each target path, whether widgets are enabled,
 * disabled or toggled, plus the per-path info object that stores and labels that choice. The
 * action creates an info for each new path using the most recently chosen mode. Setting one path's
 * mode through y1gh also makes it the default for paths added afterwards. Localized section names
 * split entries by mode, and IsValidToAdd accepts an info only under the section that matches its
 * mode.
 */
using Quaratia.Platform;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quaratia.DocumentModel.Interaction
{
    [DataContract(Namespace = "", Name = "action", IsReference = true)]
    public partial class IxEnableDisableWidgetsAction : IxPathInfoMapAction<EnableDisableWidgetsInfo>
    {
        private EnableActionType defaultEnable;

        /// <summary>
        /// Serialized with the action. The setter also copies the value into the static
        /// DefaultEnable_, which is shared by all instances.
        /// </summary>
        [DataMember(Order = 1)]
        private EnableActionType DefaultEnable
        {
            get { return defaultEnable; }
            set
            {
                defaultEnable = value;
                DefaultEnable_ = DefaultEnable;
            }
        }
        /// <summary>
        /// Returned through Filter to the base class as the set of accepted widget tokens.
        /// </summary>
        public static readonly string[] WidgetFilter = new string[] { "images", "img", "imageMap", "imap", "imageBox", "box", "dynamicPanel", "panel", "inlinePanel", "vectorShape", "shape" };

        protected override IEnumerable<string> Filter { get { return WidgetFilter; } }

        public override Quaratia.Platform.Containers SpecialSelectable
        {
            get { return G2e.a2K.Ovi7(Quaratia.Platform.Containers.DynamicPanel, true); }
        }

        public IxEnableDisableWidgetsAction(gzw.qzn a, EnableActionType b)
            : base(a, null)
        {
            DefaultEnable = b;
        }

        public IxEnableDisableWidgetsAction(gzw.qzn a, Guid b, EnableActionType c)
            : base(a, b)
        {
            // Unlike the other constructor, this one writes the field directly, so the shared
            // static DefaultEnable_ is left unchanged.
            defaultEnable = c;
        }

        private static EnableActionType DefaultEnable_ = EnableActionType.Enable;

        private static readonly string ActionSectionName = AIVB.sIVi.UIVh("actionEnableDisableWidgets_Name");
        private static readonly string ActionSectionName2 = AIVB.sIVi.UIVh("actionEnableDisableWidgets2_Name");
        private static readonly string ActionSectionName3 = AIVB.sIVi.UIVh("actionEnableDisableWidgets3_Name");
        private static readonly string DefaultInfo = AIVB.sIVi.UIVh("actionEnableDisableWidgets_Info");

        public override string DefaultInfoText { get { return IxEnableDisableWidgetsAction.DefaultInfo; } }

        protected override IEnumerable<string> SectionNames { get { return new[] { ActionSectionName, ActionSectionName2, ActionSectionName3 }; } }

        /// <summary>
        /// Accepts an info only under the section name matching its mode. For example, a Disable
        /// info is valid only under ActionSectionName2, and any other mode value yields false.
        /// </summary>
        protected override bool IsValidToAdd(string a, EnableDisableWidgetsInfo b)
        {
            switch (b.EnableAction)
            {
                case EnableActionType.Enable: return a == ActionSectionName;
                case EnableActionType.Disable: return a == ActionSectionName2;
                case EnableActionType.Toggle: return a == ActionSectionName3;
                default: return false;
            }
        }

        public override string TypeName
        {
            get { return "actionEnableDisableWidgets"; }
        }

        /// <summary>
        /// New path entries start with the current DefaultEnable, so they follow whatever mode was
        /// last set through y1gh or the first constructor.
        /// </summary>
        protected override EnableDisableWidgetsInfo CreateInfoForPath(CF6.oFZ a)
        {
            return new EnableDisableWidgetsInfo(Vmsi(), DefaultEnable);
        }

        public EnableActionType y1gm(CF6.oFZ a)
        {
            return PathsInfoMap[a].EnableAction;
        }

        public void y1gh(CF6.oFZ a, EnableActionType b)
        {
            // The chained assignment gives the mode to this path's info and to DefaultEnable, so
            // paths created later by CreateInfoForPath inherit it. OnActionChanged runs only after
            // both are updated.
            PathsInfoMap[a].EnableAction = DefaultEnable = b;
            OnActionChanged();
        }
    }

    [DataContract(Namespace = "", Name = "info", IsReference = true)]
    public class EnableDisableWidgetsInfo : ActionInfo
    {
        /// <summary>
        /// Serialized mode value. The Guid constructor leaves it at the enum's default value.
        /// </summary>
        [DataMember(Order = 1)]
        private EnableActionType enableAction;

        public EnableDisableWidgetsInfo(gzw.qzn a, Guid b): base(a, b)
        {

        }

        public EnableDisableWidgetsInfo(gzw.qzn a, EnableActionType b) : base(a)
        {
            EnableAction = b;
        }

        private string TypeString
        {
            get
            {
                // Enable and Disable have their own labels. Every other value, Toggle included,
                // falls through to the toggle label.
                switch (EnableAction)
                {
                    case EnableActionType.Enable: return AIVB.sIVi.UIVh("actionEnableDisableWidgetsEnable_Name");
                    case EnableActionType.Disable: return AIVB.sIVi.UIVh("actionEnableDisableWidgetsDisable_Name");
                }
                return AIVB.sIVi.UIVh("actionEnableDisableWidgetsToggle_Name");
            }
        }

        public override string GetText(CF6.oFZ a = null)
        {
            // Inserts the mode label into the localized "action_Prefix" format. The path argument
            // is not used.
            return AIVB.sIVi.CIVm("action_Prefix", new object[] { TypeString });
        }

        public override string GetInfoText(string a, CF6.oFZ b)
        {
            // For example, a Disable info with a = "Button1" yields the localized disable label
            // followed by ": Button1".
            return TypeString + ": " + a;
        }

        public EnableActionType EnableAction
        {
            get { return enableAction; }
            set { enableAction = value; }
        }

        public override string TypeName
        {
            get { return "info_actionEnableDisableWidgets2"; }
        }
    }
}
