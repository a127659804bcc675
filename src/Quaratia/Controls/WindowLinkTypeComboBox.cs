/*
 * Provides a drop-down of four window link types bound to an action. The constructor selects the
 * item that matches the action's current type, and each later index change writes the mapped type
 * back. The item list, the constructor switch and GetLinkType must all keep the same order: 0
 * Current, 1 New, 2 Popup, 3 Parent.
 */
using System;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;
using Quaratia.Localization;

namespace Quaratia.Controls
{
    public class WindowLinkTypeComboBox : DropDownList
    {
        private readonly IxLinkWindowAction _action;

        public WindowLinkTypeComboBox(IxLinkWindowAction action)
        {
            _action = action;
            SetFullWidth(true);
            SetItems(new[]
                         {
                             Localizer.Translate(ResourceStrings.Get(90708)),
                             Localizer.Translate(ResourceStrings.Get(90740)),
                             Localizer.Translate(ResourceStrings.Get(90772)),
                             Localizer.Translate(ResourceStrings.Get(90800))
                         });
            SetEditable(false);
            SetDropDownOnly(true);

            // Link types other than these four select no item here. The change handler is added
            // only after this switch, so the initial selection never writes back to the action.
            switch (_action.CurrentLinkType)
            {
                case LinkType.Current:
                    SelectIndex(0);
                    break;
                case LinkType.New:
                    SelectIndex(1);
                    break;
                case LinkType.Popup:
                    SelectIndex(2);
                    break;
                case LinkType.Parent:
                    SelectIndex(3);
                    break;
            }

            AddSelectedIndexChanged(new EventHandler(OnSelectedIndexChanged));
        }

        /// <summary>
        /// For example, index 2 maps to Popup. Any index outside 0 to 3 maps to Invalid.
        /// </summary>
        private LinkType GetLinkType()
        {
            switch (GetSelectedIndex())
            {
                case 0:
                    return LinkType.Current;
                case 1:
                    return LinkType.New;
                case 2:
                    return LinkType.Popup;
                case 3:
                    return LinkType.Parent;
                default:
                    return LinkType.Invalid;
            }
        }

        private void OnSelectedIndexChanged(object sender, EventArgs e)
        {
            // The action is updated on every index change, including a change back to the same
            // type.
            _action.CurrentLinkType = GetLinkType();
        }
    }
}
