/*
 * Builds an indented markup text in one StringBuilder, element by element. Each public writer
 * opens a tag, appends attributes, then either closes it at once or leaves it open for a matching
 * end method. The shared state is the builder, the tab indent string that OpenTag deepens and
 * Outdent/CloseTag reduce, and the optional numeric suffix g0Nd that S0cY folds into group names
 * through N0c6. Begin/end pairs (p0cz or d0cL with h0Nw, J0NM with y0Ny, C0N0 with E0Nv,
 * M0NB/e0NJ/A0N4/D0NO, BeginHomeGroup/EndHomeGroup) must be called in nesting order or the indent
 * drifts. ExpandRepetitions reads the written text and returns a copy with a marker expanded into
 * repeated loop comments.
 */
using Quaratia.DocumentModel.Objects;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace OBh
{
    /// <summary>
    /// Each writer appends directly to the shared builder and keeps no separate element tree, so
    /// the output order is the call order.
    /// </summary>
    public class dBc
    {
        /// <summary>
        /// The single output buffer. Every write lands here in call order, including text that
        /// callers add through B0N7.
        /// </summary>
        private readonly StringBuilder _builder;
        /// <summary>
        /// Optional suffix for group names. When it is null, S0cY returns names unchanged. p0cz
        /// also uses whether it is set to choose the Pages.UseAdaptive root marker.
        /// </summary>
        public int? g0Nd;
        /// <summary>
        /// Current indent as a run of tabs, one per open element. A null start still works for
        /// Indent, because string concatenation treats null as empty.
        /// </summary>
        private string _indent;

        /// <summary>
        /// Exposes the live builder, not a copy, so text that callers append sits between elements
        /// at whatever indent state those elements left.
        /// </summary>
        public StringBuilder B0N7() => _builder;

        public string S0cY(string name) => N0c6(name, g0Nd);

        /// <summary>
        /// Inserts the suffix after the part before the first underscore and moves the rest behind
        /// a hyphen. For example, ("Panel_Main_Box", 3) gives "Panel_3-Main_Box" and ("Panel", 3)
        /// gives "Panel_3". A null suffix returns the name as it is. A name that is not a string
        /// makes the cast throw.
        /// </summary>
        public static string N0c6(object name, int? suffix)
        {
            if (suffix == null)
            {
                return (string)name;
            }
            // Splitting into at most two parts keeps any later underscores inside the tail.
            var parts = ((string)name).Split(new[] { '_' }, 2);
            var result = $"{parts[0]}{"_"}{suffix.Value.ToString()}";
            if (parts.Length == 2)
            {
                result += "-" + parts[1];
            }
            return result;
        }

        private void Indent() => _indent += "\t";

        /// <summary>
        /// Drops exactly one trailing tab, so every call must follow an Indent. On an empty indent
        /// the Remove index is negative and throws.
        /// </summary>
        private void Outdent() => _indent = _indent.Remove(_indent.Length - "\t".Length);

        /// <summary>
        /// Writes a complete repeater element in one call. Colour, border, tooltip and html values
        /// pass through ToHtmlText, while name-like values are written as given. rotation uses
        /// int.MaxValue to mean "not set", so any other number, including 0, is written.
        /// </summary>
        public void k0cr(
          string name
          , string itemName
          , string foreColor
          , string objectName
          , string borderColor
          , string html
          , bool isClipped
          , bool isAlwaysVisible = false
          , int rotation = int.MaxValue
          , bool isVertical = false
          , string tooltip = null
          , bool isDatasetOverride = false
          )
        {
            OpenTag("repeater");

            // The group name gets the g0Nd suffix; the item name and the object name do not.
            WriteAttribute("GroupName", S0cY(name));

            WriteAttribute("ItemName", itemName);

            WriteAttribute("ForeColor", HtmlExport.HtmlTextFormatter.ToHtmlText(foreColor, true));

            if (!string.IsNullOrEmpty(objectName))
            {
                WriteAttribute("Name", objectName);
            }

            if (!string.IsNullOrEmpty(borderColor))
            {
                WriteAttribute("BorderColor", HtmlExport.HtmlTextFormatter.ToHtmlText(borderColor, true));
            }

            if (!string.IsNullOrEmpty(tooltip))
            {
                WriteAttribute("Tooltip", HtmlExport.HtmlTextFormatter.ToHtmlText(tooltip, true));
            }

            if (!string.IsNullOrEmpty(html))
            {
                WriteAttribute("overridableHtml", HtmlExport.HtmlTextFormatter.ToHtmlText(html, true));
            }

            // Flags are written only when true. A false value leaves the attribute out rather than
            // writing "false".
            if (isClipped)
            {
                WriteFlag("IsClipped");
            }

            if (isAlwaysVisible)
            {
                WriteFlag("AlwaysVisible");
            }

            if (isVertical)
            {
                WriteFlag("VerticalAlign");
            }

            if (isDatasetOverride)
            {
                WriteFlag("DatasetOverride");
            }

            // Invariant culture keeps the digits and the minus sign in a fixed form whatever the
            // thread culture is.
            if (rotation != int.MaxValue)
            {
                WriteAttribute("Rotation", rotation.ToString(CultureInfo.InvariantCulture));
            }

            // Ends the element and removes the indent that OpenTag added, so the call leaves the
            // indent as it found it.
            CloseEmptyTag();
        }

        /// <summary>
        /// Writes a dynamicPanel whose body is the converted diagram, placed on the same line as
        /// the start tag, then closes it and leaves the indent balanced.
        /// </summary>
        public void I0cp(
          string name
          , string diagram
          , string objectName = null
          , string borderColor = null
          , bool isClipped = false
          , bool isAlwaysVisible = false
          , int rotation = int.MaxValue
          , string html = null
          )
        {
            OpenTag("dynamicPanel");

            WriteAttribute("GroupName", S0cY(name));

            if (!string.IsNullOrEmpty(objectName))
            {
                WriteAttribute("Name", objectName);
            }

            if (!string.IsNullOrEmpty(borderColor))
            {
                WriteAttribute("BorderColor", HtmlExport.HtmlTextFormatter.ToHtmlText(borderColor, true));
            }

            if (isClipped)
            {
                WriteFlag("IsClipped");
            }

            if (isAlwaysVisible)
            {
                WriteFlag("AlwaysVisible");
            }

            if (rotation != int.MaxValue)
            {
                // Unlike k0cr, this Rotation uses the default ToString, so its format follows the
                // current culture.
                WriteAttribute("Rotation", rotation.ToString());
            }

            if (!string.IsNullOrEmpty(html))
            {
                WriteAttribute("overridableHtml", HtmlExport.HtmlTextFormatter.ToHtmlText(html, true));
            }

            // keepOnLine is true so that the diagram text follows the start tag directly, with no
            // line break.
            CloseStartTag(true);

            // Replacing &nbsp; with the numeric reference &#160; gives the same no-break space in
            // a form that XML accepts without an entity declaration.
            B0N7().Append(HtmlExport.HtmlTextFormatter.ToHtmlText(diagram, true).Replace("&nbsp;", "&#160;"));

            // The close is inline: the closing tag gets no indent because it continues the body's
            // line.
            CloseTag("dynamicPanel", true);
        }

        /// <summary>
        /// Writes a stateGroup whose children are one state element per item in states, in
        /// enumeration order. A defaultIndex of -1 means no DefaultIndex attribute is written.
        /// </summary>
        public void D0cX(
          string name
          , IEnumerable<Bxsc.sxsB> states
          , string objectName
          , string borderColor
          , bool isClipped
          , string html
          , bool isCondition = false
          , int defaultIndex = -1
          )
        {
            OpenTag("stateGroup");
            WriteAttribute("GroupName", S0cY(name));
            if (defaultIndex != -1)
            {
                WriteAttribute("DefaultIndex", defaultIndex.ToString(CultureInfo.InvariantCulture));
            }
            if (!string.IsNullOrEmpty(objectName))
            {
                WriteAttribute("Name", objectName);
            }
            if (!string.IsNullOrEmpty(borderColor))
            {
                WriteAttribute("BorderColor", HtmlExport.HtmlTextFormatter.ToHtmlText(borderColor, true));
            }
            if (isClipped)
            {
                WriteFlag("IsClipped");
            }
            if (isCondition)
            {
                WriteFlag("IsCondition");
            }
            if (!string.IsNullOrEmpty(html))
            {
                WriteAttribute("overridableHtml", HtmlExport.HtmlTextFormatter.ToHtmlText(html, true));
            }
            CloseStartTag();
            // states is enumerated once, here. An empty sequence gives a group with no state
            // children.
            foreach (var state in states)
            {
                // Every state gets the same name: the raw group name plus an underscore, without
                // the g0Nd suffix. For the name "Menu", each state is named "Menu_".
                string stateName = name + "_";
                WriteState(state.Selected, state.lmmb(), stateName);
            }
            // This close is not inline, so the closing tag goes on its own line at the group's
            // indent.
            CloseTag("stateGroup");
        }

        /// <summary>
        /// Writes one state. Its content appears twice: once through EncodeHtml as the ForeColor
        /// attribute and once through ToHtmlText as the body.
        /// </summary>
        private void WriteState(bool isSelected, string content, string name)
        {
            OpenTag("state");
            WriteAttribute("Name", name);
            if (isSelected)
            {
                WriteFlag("IsDefault");
            }
            WriteAttribute("ForeColor", HtmlExport.HtmlTextFormatter.EncodeHtml(content));
            CloseStartTag(true);
            B0N7().Append(HtmlExport.HtmlTextFormatter.ToHtmlText(content, true));
            CloseTag("state", true);
        }

        /// <summary>
        /// Writes an inlineFrame. The url lands in the BorderColor attribute, and scrollBars
        /// selects one of three Target placeholders.
        /// </summary>
        public void E0cj(
          string name
          , string url
          , bool isWindow
          , FrameScrollBars scrollBars
          , string content
          , bool writeName
          )
        {
            OpenTag("inlineFrame");

            WriteAttribute("GroupName", S0cY(name));

            // The Name attribute takes the raw name, without the suffix that GroupName gets.
            if (writeName)
            {
                WriteAttribute("Name", name);
            }

            if (!string.IsNullOrEmpty(url))
            {
                WriteAttribute("BorderColor", HtmlExport.HtmlTextFormatter.ToHtmlText(url, true));
            }

            // A scrollBars value outside these three cases writes no Target attribute.
            switch (scrollBars)
            {
                case FrameScrollBars.Scroll:
                    WriteAttribute("Target", "[[Window.Target]]");
                    break;
                case FrameScrollBars.Hidden:
                    WriteAttribute("Target", "[[Target.Target]]");
                    break;
                case FrameScrollBars.Auto:
                    WriteAttribute("Target", "[[Frame.Target]]");
                    break;
            }

            // IsWindow is written in both cases, as the literal true or false, and IsModal is
            // written on every call.
            WriteAttribute("IsWindow", isWindow ? "true" : "false");

            WriteFlag("IsModal");

            CloseStartTag(true);

            // content is appended as given, with no HTML conversion, so it must already be valid
            // for the output.
            if (!string.IsNullOrEmpty(content))
            {
                B0N7().Append(content);
            }

            CloseTag("inlineFrame", true);
        }

        /// <summary>
        /// Opens a treeNodeObject and leaves it open with the indent one level deeper; a later h0Nw
        /// writes the matching close.
        /// </summary>
        public void d0cL(
          string name
          , string objectName
          , string borderColor
          , bool hasParent
         )
        {
            OpenTag("treeNodeObject");
            WriteAttribute("GroupName", S0cY(name));
            WriteAttribute("Name", objectName);
            if (!string.IsNullOrEmpty(borderColor))
            {
                WriteAttribute("BorderColor", HtmlExport.HtmlTextFormatter.ToHtmlText(borderColor, true));
            }
            // Only a node without a parent gets IsRoot, with the value true.
            if (!hasParent)
            {
                WriteAttribute("IsRoot", "true");
            }
            CloseStartTag();
        }

        /// <summary>
        /// Opens a treeNodeObject whose IsRoot attribute depends on hasParent and on g0Nd. Unless
        /// isEmpty is set, the element stays open until h0Nw closes it.
        /// </summary>
        public void p0cz(
          string name
          , string objectName
          , string borderColor = null
          , string html = null
          , bool hasParent = true
          , string pseudoTags = null
          , bool isEmpty = false
          , Dictionary<string, string> attributes = null
         )
        {
            OpenTag("treeNodeObject");

            WriteAttribute("GroupName", S0cY(name));

            WriteAttribute("Name", objectName);

            if (!string.IsNullOrEmpty(borderColor))
            {
                WriteAttribute("BorderColor", HtmlExport.HtmlTextFormatter.ToHtmlText(borderColor, true));
            }

            if (!string.IsNullOrEmpty(html))
            {
                WriteAttribute("overridableHtml", HtmlExport.HtmlTextFormatter.ToHtmlText(html, true));
            }

            if (!string.IsNullOrEmpty(pseudoTags))
            {
                WriteAttribute("PseudoTags", HtmlExport.HtmlTextFormatter.ToHtmlText(pseudoTags, true));
            }

            // dictionary is only an alias for attributes, so the IsRoot edits below change the
            // caller's own dictionary. Passing the same dictionary twice appends the marker twice.
            Dictionary<string, string> dictionary;
            if (!hasParent)
            {
                // When the caller supplies IsRoot, the marker is appended to that value, so IsRoot
                // is written once, by the loop below. For {IsRoot: "x"} the output is IsRoot="x
                // [[Adaptive.View]]". Otherwise IsRoot holds just the marker, with its leading
                // space.
                if (attributes != null
                    && attributes.ContainsKey("IsRoot"))
                {
                    dictionary = attributes;
                    dictionary["IsRoot"] = dictionary["IsRoot"] + " [[Adaptive.View]]";
                }
                else
                {
                    WriteAttribute("IsRoot", " [[Adaptive.View]]");
                }
            }
            else if (g0Nd.HasValue)
            {
                // With a parent, a marker is added only when g0Nd is set. With a parent and no
                // suffix, IsRoot comes only from attributes, unchanged.
                if (attributes != null
                    && attributes.ContainsKey("IsRoot"))
                {
                    dictionary = attributes;
                    dictionary["IsRoot"] = dictionary["IsRoot"] + " [[Pages.UseAdaptive]]";
                }
                else
                {
                    WriteAttribute("IsRoot", " [[Pages.UseAdaptive]]");
                }
            }

            // Caller attributes are written after the fixed ones, in the dictionary's enumeration
            // order. A key that repeats a fixed attribute, such as Name, is written a second time.
            if (attributes != null)
            {
                foreach (KeyValuePair<string, string> keyValuePair in attributes)
                {
                    WriteAttribute(keyValuePair.Key, keyValuePair.Value);
                }
            }

            // An empty node is closed at once and leaves the indent balanced; otherwise the caller
            // must call h0Nw.
            if (isEmpty)
            {
                CloseStartTag(true);
                CloseTag("treeNodeObject", true);
                return;
            }
            CloseStartTag();
        }

        /// <summary>
        /// Pairs with a non-empty p0cz; calling it after an empty one unbalances the
        /// indent.
        /// </summary>
        public void h0Nw()
        {
            CloseTag("treeNodeObject");
        }

        /// <summary>
        /// Writes a self-contained treeNodeObject with IsRoot set to the Panel.Paused marker.
        /// Opening and closing happen in one call, so the indent is unchanged.
        /// </summary>
        public void l0Nt(
          string name
          )
        {
            OpenTag("treeNodeObject");

            WriteAttribute("GroupName", S0cY(name));

            WriteAttribute("IsRoot", " [[Panel.Paused]]");

            CloseStartTag(true);

            CloseTag("treeNodeObject", true);
        }

        /// <summary>
        /// Writes a treeNodeTemplate start tag and leaves it open. The indent stays one level
        /// deeper and no line break follows, so the next output continues on the same line.
        /// </summary>
        public void l0Nh(
          string name
          , string objectName
          , string borderColor
          , string html
          , string key = null
          , string rootValue = null
          )
        {
            OpenTag("treeNodeTemplate");

            WriteAttribute("GroupName", S0cY(name));

            // Key comes before Name in the output, and only when it is given.
            if (!string.IsNullOrEmpty(key))
            {
                WriteAttribute("Key", key);
            }

            WriteAttribute("Name", objectName);

            if (!string.IsNullOrEmpty(borderColor))
            {
                WriteAttribute("BorderColor", HtmlExport.HtmlTextFormatter.ToHtmlText(borderColor, true));
            }

            if (!string.IsNullOrEmpty(html))
            {
                WriteAttribute("overridableHtml", HtmlExport.HtmlTextFormatter.ToHtmlText(html, true));
            }

            // rootValue is written as given, without HTML conversion.
            if (!string.IsNullOrEmpty(rootValue))
            {
                WriteAttribute("IsRoot", rootValue);
            }

            CloseStartTag(true);
        }

        /// <summary>
        /// Opens a propagate element that y0Ny closes. GroupName uses the raw name while
        /// referenceDiagramObject uses the suffixed one: for "Chart_A" with g0Nd 2 they are
        /// "Chart_A-node" and "Chart_2-A".
        /// </summary>
        public void J0NM(
          string name
          )
        {
            OpenTag("propagate");

            WriteAttribute("GroupName", name + "-node");

            WriteAttribute("referenceDiagramObject", S0cY(name));

            WriteAttribute("IsRoot", "Target Diagram");

            CloseStartTag();
        }

        public void y0Ny()
        {
            CloseTag("propagate");
        }

        /// <summary>
        /// Writes a self-contained treeNodeObject whose GroupName is the raw name followed by the
        /// per-node placeholder; no suffix is applied.
        /// </summary>
        public void WritePerNodeObject(
          string name
         )
        {
            OpenTag("treeNodeObject");

            WriteAttribute("GroupName", name + " [[LVAR.pernodename]]");

            CloseEmptyTag();
        }

        /// <summary>
        /// Opens an inertGroup with the raw name, without the g0Nd suffix, and leaves it open for
        /// E0Nv.
        /// </summary>
        public void C0N0(
          string name
          , string itemName
          , string borderColor = null
          , string html = null
          )
        {
            OpenTag("inertGroup");

            WriteAttribute("GroupName", name);

            WriteAttribute("ItemName", itemName);

            if (!string.IsNullOrEmpty(borderColor))
            {
                WriteAttribute("BorderColor", HtmlExport.HtmlTextFormatter.ToHtmlText(borderColor, true));
            }

            if (!string.IsNullOrEmpty(html))
            {
                WriteAttribute("overridableHtml", HtmlExport.HtmlTextFormatter.ToHtmlText(html, true));
            }

            CloseStartTag();
        }

        public void E0Nv()
        {
            CloseTag("inertGroup");
        }

        /// <summary>
        /// Writes a complete panelDefinition. Width and Name are always written, so a null value
        /// gives an empty attribute, because AppendFormat formats a null argument as empty.
        /// </summary>
        public void D0Ns(
          string name
          , string width
          , string inputFieldWidth
          , string objectName
          )
        {
            OpenTag("panelDefinition");

            WriteAttribute("GroupName", S0cY(name));

            WriteAttribute("Name", objectName);

            WriteAttribute("Width", width);

            if (!string.IsNullOrEmpty(inputFieldWidth))
            {
                WriteAttribute("InputFieldWidth", inputFieldWidth);
            }

            CloseEmptyTag();
        }

        /// <summary>
        /// Writes caller text at the current indent and ends the line. The text is not escaped and
        /// the indent does not change.
        /// </summary>
        public void t0Nm(
          string text
          )
        {
            B0N7().Append(_indent + text);
            NewLine();
        }

        public void WriteLoadingComment()
        {
            // Written without indent, on its own line.
            B0N7().Append("<!--loading data file-->").AppendLine();
        }

        /// <summary>
        /// Opens two nested elements; e0NJ closes only the inner one, and D0NO
        /// closes the outer stateContent as well.
        /// </summary>
        public void M0NB(bool withFocusableItem = false)
        {
            OpenTag("stateContent");
            if (withFocusableItem)
            {
                WriteAttribute("FirstFocusableItemScriptID", sxQR.CWidgetBase.SecondaryNamespace.ToString());
            }
            CloseStartTag();
            OpenTag("stateslist");
            CloseStartTag();
        }

        public void e0NJ()
        {
            CloseTag("stateslist");
        }

        /// <summary>
        /// Opens an inertGroup labelled Home, which EndHomeGroup closes.
        /// </summary>
        public void BeginHomeGroup()
        {
            OpenTag("inertGroup");
            WriteAttribute("ItemName", "Home");
            CloseStartTag();
        }

        public void EndHomeGroup()
        {
            CloseTag("inertGroup");
        }

        /// <summary>
        /// Opens statebutton inside the stateContent that M0NB opened; D0NO closes both.
        /// </summary>
        public void A0N4()
        {
            OpenTag("statebutton");
            CloseStartTag();
        }

        /// <summary>
        /// Closes stateContent too, so it must come after e0NJ for the nesting to match.
        /// </summary>
        public void D0NO()
        {
            CloseTag("statebutton");
            CloseTag("stateContent");
        }

        /// <summary>
        /// Writes a self-contained, empty inertGroup that carries only Width and an optional pauses
        /// value, closed on the same line.
        /// </summary>
        public void WriteSizedGroup(string width, string pauses = null)
        {
            OpenTag("inertGroup");

            WriteAttribute("Width", width);

            if (!string.IsNullOrEmpty(pauses))
            {
                WriteAttribute("pauses", pauses);
            }

            CloseStartTag(true);
            CloseTag("inertGroup", true);
        }

        /// <summary>
        /// html is appended between the tags unconverted, unlike the overridableHtml attributes
        /// elsewhere, which pass through ToHtmlText.
        /// </summary>
        public void WriteOverridableHtml(string html)
        {
            OpenTag("overridableHtml");
            CloseStartTag(true);
            B0N7().Append(html);
            CloseTag("overridableHtml", true);
        }

        /// <summary>
        /// Shortcut for WriteText in which the argument becomes Key and Value is always the literal
        /// Text. For example, b0Na("Hello") writes Key="Hello", ItemName="Styled_Text_54061",
        /// Value="Text".
        /// </summary>
        public void b0Na(
          string key
         )
        {
            WriteText(key, "Text", "Styled_Text_54061", null);
        }

        /// <summary>
        /// Writes a self-contained span. Values are written as given, without escaping, so callers
        /// must pass text that is already valid inside double quotes.
        /// </summary>
        public void WriteText(
          string key
          , string value
          , string itemName = null
          , string pseudoTags = null
          )
        {
            OpenTag("span");

            WriteAttribute("Key", key);

            if (!string.IsNullOrEmpty(itemName))
            {
                WriteAttribute("ItemName", itemName);
            }

            WriteAttribute("Value", value);

            if (!string.IsNullOrEmpty(pseudoTags))
            {
                WriteAttribute("pseudoTags", pseudoTags);
            }

            CloseEmptyTag();
        }

        /// <summary>
        /// Attributes appear in the order fetch, Tooltip, Content. Content is always written; the
        /// other two only when they are not empty.
        /// </summary>
        public void WriteListItem(
          string content
          , string tooltip = null
          , string fetch = null
          )
        {
            OpenTag("listitem");

            if (!string.IsNullOrEmpty(fetch))
            {
                WriteAttribute("fetch", fetch);
            }

            if (!string.IsNullOrEmpty(tooltip))
            {
                WriteAttribute("Tooltip", tooltip);
            }

            WriteAttribute("Content", content);

            CloseEmptyTag();
        }

        public void WriteAnnotationCaption(dFt.oFv owner)
        {
            // The null-conditional chain yields a null title instead of throwing when owner or its
            // Annotation is null.
            string title = owner?.Annotation?.TTXJ("Title");
            if (global::MelsaVan.StringExtensions.IsNotEmpty(title))
            {
                // A title that passes the check becomes a list item whose tooltip is caption.
                WriteListItem(HtmlExport.HtmlTextFormatter.ToHtmlText(title, true), "caption", null);
            }
        }

        /// <summary>
        /// Writes each enabled event in sequence order. FontFace events get an IsRoot wrapper
        /// holding the trimmed text in a span. Other events go through b0Na, which puts the text
        /// into the Key attribute.
        /// </summary>
        public void WriteEvents(IEnumerable<iY3.vYV> events)
        {
            foreach (var @event in events)
            {
                if (@event.Disabled)
                {
                    continue;
                }
                if (@event.FontFace)
                {
                    OpenTag("IsRoot");
                    WriteAttribute("ItemName", "Styled_Text_54061");
                    CloseStartTag();
                    // The span line is appended without indent and its text is not converted.
                    // TrimEnd drops trailing whitespace, including a trailing newline, so
                    // AppendLine gives the only line break.
                    B0N7().AppendLine("<span>" + @event.Text.TrimEnd() + "</span>");
                    CloseTag("IsRoot");
                }
                else
                {
                    b0Na(@event.Text);
                }
            }
        }

        /// <summary>
        /// Uses the same wrapper as FontFace events in WriteEvents, one per line, with each line
        /// appended untrimmed and unconverted.
        /// </summary>
        public void WriteSpans(IEnumerable<string> lines)
        {
            foreach (var item in lines)
            {
                OpenTag("IsRoot");
                WriteAttribute("ItemName", "Styled_Text_54061");
                CloseStartTag();
                B0N7().AppendLine(item);
                CloseTag("IsRoot");
            }
        }

        /// <summary>
        /// Writes one list item line without changing the indent. The id embeds the current indent
        /// string itself: with an indent of one tab, name Box and type Rect, the id is u, a tab,
        /// then u-Box-Rect.
        /// </summary>
        public void E0N1(YJv.oJ2 element, string closingTag = null)
        {
            // An element that is not contained starts on a fresh line first, so it is separated
            // from the text before it.
            if (!element.IsContained)
            {
                NewLine();
            }
            string elementName = !string.IsNullOrEmpty(element.Name)
                ? element.Name
                : hVv.VV2.DT1g("Unnamed");
            B0N7().AppendFormat("<li id=\"u{0}u-{1}-{2}\">", _indent, elementName, element.FriendlyTypeName);
            // A non-empty closingTag replaces </li> as the end tag.
            if (!string.IsNullOrEmpty(closingTag))
            {
                B0N7().AppendFormat("</{0}>", closingTag);
            }
            else
            {
                B0N7().Append("</li>");
            }
            NewLine();
        }

        /// <summary>
        /// Formats with string.Format, so braces in format are placeholders, then writes the result
        /// at the current indent on its own line.
        /// </summary>
        public void WriteFormattedLine(string format, params object[] args)
        {
            B0N7().AppendFormat("{0}{1}", _indent, string.Format(format, args));
            NewLine();
        }

        /// <summary>
        /// Writes the tag at the current indent, then deepens the indent. Attributes written next
        /// go on the same line, and children go one tab further in.
        /// </summary>
        private void OpenTag(string tagName)
        {
            B0N7().AppendFormat("{0}<{1}>", _indent, tagName);
            Indent();
        }

        /// <summary>
        /// Ends the start tag without changing the indent. keepOnLine skips the line break for
        /// elements whose body or close follows on the same line.
        /// </summary>
        private void CloseStartTag(bool keepOnLine = false)
        {
            B0N7().Append(" />");
            if (!keepOnLine)
            {
                NewLine();
            }
        }

        /// <summary>
        /// Finishes an element that has no end method: it writes the closing text, ends the line,
        /// and undoes the Indent from OpenTag.
        /// </summary>
        private void CloseEmptyTag()
        {
            B0N7().Append("</");
            NewLine();
            Outdent();
        }

        /// <summary>
        /// Outdents before writing, so the closing tag lines up with its opening tag. An inline
        /// close omits the indent because the tag continues a body line.
        /// </summary>
        private void CloseTag(string tagName, bool inline = false)
        {
            Outdent();
            if (!inline)
            {
                B0N7().Append(_indent);
            }
            B0N7().AppendFormat("</{0}>", tagName);
            NewLine();
        }

        private void NewLine()
        {
            B0N7().AppendLine();
        }

        /// <summary>
        /// Writes name="value" with a leading space and no escaping. A null value becomes an empty
        /// string.
        /// </summary>
        private void WriteAttribute(string parameterName, string value)
        {
            B0N7().AppendFormat(" {0}=\"{1}\"", parameterName, value);
        }

        private void WriteFlag(string parameterName)
        {
            B0N7().AppendFormat(" {0}=\"true\"", parameterName);
        }

        /// <summary>
        /// Returns the written text with repetition comments added; the builder itself is not
        /// changed. With no variable and a count of one or less, the text is returned as it is.
        /// </summary>
        public string ExpandRepetitions(string variable, int count, string condition)
        {
            if (string.IsNullOrEmpty(variable) && count <= 1)
            {
                return B0N7().ToString();
            }

            // The same marker string both starts the expansion and is the search text passed to
            // ReplaceFirst, together with the builder text.
            string marker = "<!--_if(" + IVT.HVG.tTxS(new string[] { condition, " //" }) + ")-->";
            var expanded = new StringBuilder(marker);
            expanded.AppendLine();

            // The loop starts at 1, so a count of n gives n-1 while lines. A count of 3 adds lines
            // with the suffixes -1// and -2//; a count of 0 or 1 adds none.
            for (int i = 1; i < count; i++)
            {
                expanded.AppendFormat("{0}<!--_while(1)-->{1}", "\t", IVT.HVG.tTxS(new string[] { condition, RepetitionSuffix(i) })).AppendLine();
            }

            if (!string.IsNullOrEmpty(variable))
            {
                // The set/eval line ends the expansion with no trailing line break.
                expanded.AppendFormat("{0}<!--_set({1}) --> <!--_eval()-->", "\t", variable);
            }

            return global::MelsaVan.StringExtensions.ReplaceFirst(B0N7().ToString(), marker, expanded.ToString(), 0);
        }

        /// <summary>
        /// Returns " //" for zero or negative counts; otherwise it inserts a hyphen and the count
        /// before the slashes, so 2 gives " -2//".
        /// </summary>
        public static string RepetitionSuffix(int count)
        {
            if (count <= 0)
            {
                return " //";
            }

            return " //".Replace("//", "-" + count.ToString() + "//");
        }
    }
}
