/*
 * View model for an action that sets a repeater to a page. It converts the page type between the
 * enum and an int index for binding. It reads the page value's text and scope and writes them
 * together, or resets them to the default, always through the action at Path.
 */
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using System;
using System.Diagnostics.CodeAnalysis;
using static Quaratia.DocumentModel.Interaction.SetPageTypeFunctions;

namespace Quaratia.Pro.ViewModels
{
    public class AxSetRepeaterToPageAction : ActionViewModel<IxSetRepeaterToPageAction>
    {
        public AxSetRepeaterToPageAction()
        {
        }

        /// <summary>
        /// SetPageTypeAsInt
        /// </summary>
        public int SetPageTypeAsInt
        {
            // GetIndex turns the stored page type into an int, and the setter turns an int back
            // with the statically imported ToSetPageType.
            get { return SetPageTypeFunctions.GetIndex(Action.GetSetPageType(Path)); }
            set { Action.SetSetPageType(Path, ToSetPageType(value)); }
        }

        /// <summary>
        /// PageValueText
        /// </summary>
        public string PageValueText
        {
            get { return Action.GetPageValueText(Path); }
        }

        /// <summary>
        /// PageValueScope
        /// </summary>
        public ExpressionScope PageValueScope
        {
            // The scope is taken from the full value returned by GetPageValue, while the text
            // comes from GetPageValueText.
            get { return Action.GetPageValue(Path).Scope; }
        }

        public void SetPageValue(string text, ExpressionScope scope)
        {
            // Text and scope are written in one call, since PageValueText and PageValueScope have
            // no setters.
            Action.SetPageValue(Path, text, scope);
        }

        public void SetPageValueDefault()
        {
            // The action resets its own page value to the default for Path.
            Action.SetPageValueDefault(Path);
        }
    }
}
