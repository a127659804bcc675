/*
 * Maps the InputType enumeration to HTML input type strings and to display names, and defines a
 * panel for plain-text objects. Values yields the types that have display names, so callers
 * listing them with Name never get an empty string. PlainTextPanel keeps a reference to its
 * PlainTextObject and asks it for text bounds each time its content rectangle is requested.
 */
using Quaratia.DocumentModel;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Collections;
using Newtonsoft.Json;

#pragma warning disable CS0219 // Variable is assigned but its value is never used
#pragma warning disable CS0168 // Variable is declared but never used
#pragma warning disable CS0169
#pragma warning disable CS0414
#pragma warning disable CS0649

namespace Quaratia.DocumentModel.Objects
{
    public static class InputTypeFunctions
    {
        /// <summary>
        /// Yields the same eleven types that Name handles, in a fixed order, so a list built from
        /// it shows only named entries.
        /// </summary>
        public static IEnumerable<InputType> Values()
        {
            yield return InputType.Text;
            yield return InputType.Password;
            yield return InputType.Email;
            yield return InputType.Number;
            yield return InputType.Phone;
            yield return InputType.Url;
            yield return InputType.Search;
            yield return InputType.File;
            yield return InputType.Date;
            yield return InputType.Month;
            yield return InputType.Time;
        }
        /// <summary>
        /// Any value without a case, including an integer cast to InputType, falls through to the
        /// empty string after the switch.
        /// </summary>
        public static string HtmlValue(this InputType a)
        {
            switch (a)
            {
                case InputType.Text: return "text";
                case InputType.Password: return "password";
                case InputType.Email: return "email";
                case InputType.Number: return "number";
                case InputType.Phone: return "tel";
                case InputType.Url: return "url";
                case InputType.Search: return "search";
                // Checkbox, Radio, Button, Submit, Reset, Hidden, Image, Datetime and Range return
                // strings with a leading underscore; the other cases return the bare type name,
                // with Phone mapping to tel.
                case InputType.Checkbox: return "_checkbox";
                case InputType.Radio: return "_radio";
                case InputType.Button: return "_button";
                case InputType.Submit: return "_submit";
                case InputType.Reset: return "_reset";
                case InputType.File: return "file";
                case InputType.Hidden: return "_hidden";
                case InputType.Image: return "_image";
                case InputType.Datetime: return "_datetime";
                case InputType.DatetimeLocal: return "datetime-local";
                case InputType.Date: return "date";
                case InputType.Month: return "month";
                case InputType.Time: return "time";
                case InputType.Week: return "week";
                case InputType.Range: return "_range";
                case InputType.Color: return "color";
            }
            return "";
        }

        /// <summary>
        /// Each handled type returns the matching entry of InputTypeItemLocalizedTexts, so Phone
        /// yields the Phone entry and not the tel string from HtmlValue.
        /// </summary>
        public static string Name(this InputType a)
        {
            switch (a)
            {
                case InputType.Text: return L.Common.InputTypeItemLocalizedTexts.InputText;
                case InputType.Password: return L.Common.InputTypeItemLocalizedTexts.Password;
                case InputType.Email: return L.Common.InputTypeItemLocalizedTexts.Email;
                case InputType.Number: return L.Common.InputTypeItemLocalizedTexts.Number;
                case InputType.Phone: return L.Common.InputTypeItemLocalizedTexts.Phone;
                case InputType.Url: return L.Common.InputTypeItemLocalizedTexts.Url;
                case InputType.Search: return L.Common.InputTypeItemLocalizedTexts.Search;
                case InputType.File: return L.Common.InputTypeItemLocalizedTexts.File;
                case InputType.Date: return L.Common.InputTypeItemLocalizedTexts.Date;
                case InputType.Month: return L.Common.InputTypeItemLocalizedTexts.Month;
                case InputType.Time: return L.Common.InputTypeItemLocalizedTexts.Time;
            }
            // Types missing from Values, such as Checkbox or Color, reach this line and get an
            // empty name.
            return "";
        }
    }
    public class PlainTextPanel : TextPanel
    {
        /// <summary>
        /// Kept with its concrete type because the same object is passed to the base constructor
        /// typed as a more general panel source.
        /// </summary>
        internal readonly PlainTextObject plainText;
        internal String Text;
        /// <summary>
        /// The text argument defaults to empty, so a panel built without it has an empty
        /// Text.
        /// </summary>
        public PlainTextPanel(PlainTextObject textPanel, String text = "") : base(textPanel)
        {
            this.plainText = textPanel;
            Text = text;
            // The base constructor has already run here, and Multiline is taken from the object
            // once, at construction.
            this.Multiline = plainText.Multiline;
        }

        /// <summary>
        /// The text bounds relative to the owner, as the rich panel's ContentRect is.
        /// </summary>
        public override gxqi.Qxqy ContentRect()
        {
            // Computed on every call rather than stored, so it follows later changes to the
            // object's bounds.
            return plainText.GetRelativeTextBounds();
        }
    }
}
