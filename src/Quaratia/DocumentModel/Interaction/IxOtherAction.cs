/*
 * An interaction action that carries a free-text description and renders it as editor text and as
 * an HTML link for display, using a localized placeholder when the description is empty.
 * ActionDescription turns null into an empty string, so ActionDescriptionText only needs a length
 * check.
 */
using System;
using System.Net;

namespace Quaratia.DocumentModel.Interaction
{
    public class IxOtherAction : IxAction
    {
        string actionDescription;

        public IxOtherAction(gzw.qzn parentModel) : base(parentModel)
        {
        }

        public IxOtherAction(gzw.qzn parentModel, Guid id) : base(parentModel, id)
        {
        }

        public string ActionDescription
        {
            get { return actionDescription ?? ""; }
            set
            {
                // Compares against the getter, so assigning null when the field is already empty,
                // or the reverse, counts as no change and skips OnActionChanged.
                if (ActionDescription != value)
                {
                    actionDescription = value;
                    OnActionChanged();
                }
            }
        }

        public string ActionDescriptionText
        {
            get { return ActionDescription.Length > 0 ? ActionDescription : UILocalization.Localization(UILocalization.IxOtherAction_EmptyString); }
        }

        public override string EditorText
        {
            get { return UILocalization.ActionRuleText(UILocalization.IxAction_OtherAction, ActionDescriptionText); }
        }

        public override ValueTuple<string, string, string> GetDisplayInfo(Guid viewId)
        {
            // The text is HTML-encoded before going inside the anchor, and onclick returning false
            // keeps a click from navigating; the second item is empty and the third is the
            // inherited Description.
            return new ValueTuple<string, string, string>("<a href=\"#\" onclick=\"return false;\">" + WebUtility.HtmlEncode(ActionDescriptionText) + "</a>", "", Description);
        }

        public override string TypeName
        {
            get { return "OtherAction"; }
        }
    }
}
