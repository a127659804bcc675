using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Data;
using Quaratia.DocumentModel.Configuration;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Model;
using Quaratia.Packager;
using Quaratia.Platform;
using Quaratia.Platform.Interface;
using Quaratia.Platform.ObjectPersistanceContext;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// The export and summary members of SetImageStatesInfo, for an exporter the tree does not hold
    /// (build C writes set-image actions in its own writer). They override members that the built
    /// ActionInfo does not declare (GetConfigString, GetLongString, GetCreateQoutes, DoExportObject),
    /// nothing in the tree calls them, and they need types declared nowhere (DocumentVersion(s),
    /// ExpressionContext, QuaratiaExportResources, IxStyleStateNames, the JSON persistence classes,
    /// RepeaterPackageUtils, CaseConditionContainer), so this half stays out of the build.
    /// </summary>
    public partial class SetImageStatesInfo
    {
        /// <summary>
        /// Returns the display name for a state; documents at or past RenamedStates call Normal
        /// "Default", older ones "Normal". Any state outside the five cases gives an empty string.
        /// </summary>
        string GetNameForState(IxStyleState styleState, DocumentVersion version)
        {
            if (version >= DocumentVersions.RenamedStates)
            {
                switch (styleState)
                {
                    case IxStyleState.Normal:
                        return "Default";
                    case IxStyleState.MouseOver:
                        return "Mouse Over";
                    case IxStyleState.MouseDown:
                        return "Mouse Down";
                    case IxStyleState.Selected:
                        return "Selected";
                    case IxStyleState.Disabled:
                        return "Disabled";
                    default:
                        return "";
                }
            }

            switch (styleState)
            {
                case IxStyleState.Normal:
                    return "Normal";
                case IxStyleState.MouseOver:
                    return "Mouse Over";
                case IxStyleState.MouseDown:
                    return "Mouse Down";
                case IxStyleState.Selected:
                    return "Selected";
                case IxStyleState.Disabled:
                    return "Disabled";
                default:
                    return "";
            }
        }

        /// <summary>
        /// Builds a summary from non-empty states only. The first state uses the "when run" format
        /// and each later one uses the "has run and when" format, so the order of entries decides
        /// the wording. With no non-empty state the default style text is returned.
        /// </summary>
        public override string GetConfigString(ExpressionContext currentContext = null)
        {
            var allStates = GetAllActualStates();
            if (allStates.Count == 0)
                return QuaratiaExportResources.Style_Default;

            var builder = "";
            bool hasPrefix = false;
            foreach (var key in allStates.Keys)
            {
                var info = allStates[key];
                if (hasPrefix)
                {
                    builder += string.Format(QuaratiaExportResources.RPLATE_ActionHasRunAndWhen,
                                             IxStyleStateNames.GetDisplayName(key), info.ValueText);
                }
                else
                {
                    builder += string.Format(QuaratiaExportResources.RPLATE_ActionWhenRun,
                                             IxStyleStateNames.GetDisplayName(key), info.ValueText);
                    hasPrefix = true;
                }
            }

            return builder;
        }

        /// <summary>
        /// Adds the Normal image to the summary, e.g. result "Set Image" with literal "a.png" gives
        /// "Set Image: " + the normal label + ": a.png". An empty Normal state leaves result
        /// unchanged.
        /// </summary>
        public override string GetLongString(string result, ExpressionContext currentContext)
        {
            var normalInfo = GetSetImageStateInfo(IxStyleState.Normal);
            if (normalInfo == null || normalInfo.IsEmpty()) return result;

            const string joinChar = ": ";
            return result + joinChar + QuaratiaExportResources.RP_StateImageLabel_Normal + joinChar + normalInfo.ValueText;
        }

        public override string GetCreateQoutes()
        {
            // Normal is left out here, as are empty states; only hover and pressed images are
            // quoted. An empty list gives an empty string.
            var allStates = this._stateInfos.Where(pair => !pair.Value.IsEmpty() && pair.Key != IxStyleState.Normal).ToList();
            var quoteBuilder = "";
            bool hasPrefix = false;

            if (!allStates.Any())
                return quoteBuilder;

            foreach (var pair in allStates)
            {
                if (hasPrefix)
                {
                    quoteBuilder += string.Format(QuaratiaExportResources.MobilsePackage_ActionGeneric, IxStyleStateNames.GetDisplayName(pair.Key), pair.Value.ValueText);
                }
                else
                {
                    quoteBuilder += string.Format(QuaratiaExportResources.RPLATE_ActionWhenRun, IxStyleStateNames.GetDisplayName(pair.Key), pair.Value.ValueText);
                    hasPrefix = true;
                }
            }

            return quoteBuilder;
        }

        /// <summary>
        /// Writes one array item per non-empty state. A static image writes its path and stops;
        /// otherwise the path comes from the literal, in repeater form when the action sits inside
        /// a repeater.
        /// </summary>
        protected override void DoExportObject(JSONObjectPersistenceParent jsonParent, JSONNamedArrayPersistence parentForArr)
        {
            var allStates = GetAllActualStates();

            foreach (var key in allStates.Keys)
            {
                var state = allStates[key];
                if (state.IsEmpty())
                    continue;

                var item = parentForArr.CreateNextObject();

                item.WriteProperty("parentDialogId", OwnerWidget.PackageId);
                item.WriteProperty("targetElement", TargetElementText);
                item.WriteProperty("type", "imageOnImageDataSet");
                item.WriteProperty("state", GetStateName(key));

                if (state.IsStaticImage)
                {
                    item.WriteProperty("imagePath", (string)state.StaticImage);
                    continue;
                }

                // A repeater level above zero means the target lives in a repeater, so the
                // original export object and both repeater paths are written instead of an
                // evaluated expression.
                var isRepeater = RepeaterPackageUtils.GetRepeaterLevelNumber(this.RepeaterOnRoot) > 0;

                if (isRepeater)
                {
                    item.WriteProperty("imagePath", state.ImageLiteral.GetOriginalExportObject());
                    item.WriteProperty("innerRepeaterPath", RepeaterPackageUtils.GetRepeaterPath(OwnerPageScope.RepeaterScope));
                    item.WriteProperty("targetRepeaterPath", RepeaterPackageUtils.GetRepeaterPath(state.ImageLiteral.TargetRepeaterScope));

                    CaseConditionContainer.WriteRepeaterColumnsChangeParameter(item);

                    // Both repeater branches return through continue after this call, so the
                    // expression path below runs only outside repeaters.
                    item.SynchroniseWithArray();
                    continue;

                }

                item.WriteProperty("imagePath", GetExpressionString(state.ImageLiteral, RepeaterOnRoot));
            }
        }

        /// <summary>
        /// Hides the base GetStateName; these lowercase names are the values written to the
        /// exported "state" property.
        /// </summary>
        protected new string GetStateName(IxStyleState state)
        {
            switch (state)
            {
                case Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Normal:
                    return "normal";
                case Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseOver:
                    return "mouseover";
                case Quaratia.Platform.ObjectPersistanceContext.IxStyleState.MouseDown:
                    return "mousedown";
                case Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Selected:
                    return "selected";
                case Quaratia.Platform.ObjectPersistanceContext.IxStyleState.Disabled:
                    return "disabled";
                default:
                    return "";
            }
        }
    }
}
