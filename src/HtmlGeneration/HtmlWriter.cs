/*
 * Builds markup text in one StringBuilder by appending opening tags, attributes, inline content
 * and closing tags, while tracking an indentation prefix that each tag open raises by one unit and
 * each close lowers. The public writers are built from the private primitives OpenTag,
 * WriteAttribute, WriteFlag, EndOpenTag, EndSelfClosingTag and CloseTag, so each element either
 * self-closes or must later be closed by its matching Close method. When ItemIndex is set, many
 * element ids pass through ScopedId, which inserts the index after the id's first '_'-separated
 * part. Document structure follows a fixed order: OpenDocument opens two elements, CloseHead
 * closes the second, OpenBody opens a third, and CloseDocument closes the third and then the
 * first. ToExpandedString reads the finished text and can replace one marker with a list of
 * per-index entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Quaratia.DocumentModel.Objects;
using lLQ0;

namespace HtmlGeneration
{
    public class HtmlWriter
    {
        // Accumulates the generated markup.
        private readonly StringBuilder builder;

        // Item index added to element ids when set.
        public int? ItemIndex;

        // Current indentation prefix.
        private string indentation;

        /// <summary>
        /// Gives access to the generated markup.
        /// </summary>
        public StringBuilder Builder
        {
            // Returns the live builder, not a copy, so text appended through it lands between the
            // generated tags with no indentation added.
            get { return builder; }
        }

        public HtmlWriter()
        {
            dLvA.DLvO.MTTr();
            indentation = "";
            // 4096 is only the starting capacity; the builder grows past it as markup is appended.
            builder = new StringBuilder(4096);
        }

        /// <summary>
        /// Returns the id with the current item index applied.
        /// </summary>
        public string ScopedId(string id)
        {
            return ApplyItemIndex(id, ItemIndex);
        }

        // Inserts the index after the first part of the id.
        public static string ApplyItemIndex(object id, int? index)
        {
            // A null index returns the id unchanged; the id must otherwise be a string, since the
            // casts throw InvalidCastException for any other type.
            if (index == null)
            {
                return (string)id;
            }
            // Splits only at the first '_', so an id "a_b_c" gives the two parts "a" and "b_c".
            string[] array = ((string)id).Split(new char[]
            {
                '_'
            }, 2);
            string arg = array[0];
            string arg2 = ELQe.ULf1(18804);
            int value = (int)index;
            // The first part, a fixed separator and the index are joined; with index 3, "a_b_c"
            // becomes "a", the separator, "3", a second separator and then "b_c".
            id = string.Concat(new string[]
            {
                arg,
                arg2,
                value.ToString()
            });
            // An id with no '_' ends right after the index, with no second separator.
            if (array.Length == 2)
            {
                id = ((string)id) + ELQe.ULf1(67674) + array[1];
            }
            return (string)id;
        }

        private void Indent()
        {
            indentation += ELQe.ULf1(89608);
        }

        private void Outdent()
        {
            // Outdent assumes at least one unit is present; on a shorter prefix Remove gets a
            // negative index and throws ArgumentOutOfRangeException, so each Outdent must follow a
            // matching Indent.
            indentation = indentation.Remove(indentation.Length - ELQe.ULf1(89608).Length);
        }

        public void WriteInput(string id, string type, string value, string cssClass, string label, string title, bool disabled, bool readOnly = false, int maxLength = int.MaxValue, bool isChecked = false, string name = null)
        {
            // Value, label, name and title pass through fyuM.TextMarkup.Qyus before being written,
            // while cssClass is written as given; optional attributes appear only for non-empty
            // strings or true flags.
            OpenTag(ELQe.ULf1(326726));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            WriteAttribute(ELQe.ULf1(220278), type);
            WriteAttribute(ELQe.ULf1(88836), fyuM.TextMarkup.Qyus(value, true));
            if (!string.IsNullOrEmpty(cssClass))
            {
                WriteAttribute(ELQe.ULf1(228322), cssClass);
            }
            if (!string.IsNullOrEmpty(label))
            {
                WriteAttribute(ELQe.ULf1(326740), fyuM.TextMarkup.Qyus(label, true));
            }
            if (!string.IsNullOrEmpty(name))
            {
                WriteAttribute(ELQe.ULf1(52514), fyuM.TextMarkup.Qyus(name, true));
            }
            if (!string.IsNullOrEmpty(title))
            {
                WriteAttribute(ELQe.ULf1(326764), fyuM.TextMarkup.Qyus(title, true));
            }
            if (disabled)
            {
                WriteFlag(ELQe.ULf1(289636));
            }
            if (readOnly)
            {
                WriteFlag(ELQe.ULf1(326778));
            }
            if (isChecked)
            {
                WriteFlag(ELQe.ULf1(326798));
            }
            // int.MaxValue is the default that means no limit, so only other values emit the
            // attribute, formatted with the invariant culture.
            if (maxLength != int.MaxValue)
            {
                WriteAttribute(ELQe.ULf1(326816), maxLength.ToString(CultureInfo.InvariantCulture));
            }
            // Self-closing ends the line and drops the indentation that OpenTag added, so no
            // separate close is needed.
            EndSelfClosingTag();
        }

        public void WriteTextArea(string id, string text, string cssClass = null, string label = null, bool disabled = false, bool readOnly = false, int maxLength = int.MaxValue, string title = null)
        {
            OpenTag(ELQe.ULf1(326838));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            if (!string.IsNullOrEmpty(cssClass))
            {
                WriteAttribute(ELQe.ULf1(228322), cssClass);
            }
            if (!string.IsNullOrEmpty(label))
            {
                WriteAttribute(ELQe.ULf1(326740), fyuM.TextMarkup.Qyus(label, true));
            }
            if (disabled)
            {
                WriteFlag(ELQe.ULf1(289636));
            }
            if (readOnly)
            {
                WriteFlag(ELQe.ULf1(326778));
            }
            if (maxLength != int.MaxValue)
            {
                WriteAttribute(ELQe.ULf1(326816), maxLength.ToString());
            }
            if (!string.IsNullOrEmpty(title))
            {
                WriteAttribute(ELQe.ULf1(326764), fyuM.TextMarkup.Qyus(title, true));
            }
            // The opening tag stays on the same line so the text follows directly; CloseTag with
            // inline true then appends the closing tag without an indentation prefix.
            EndOpenTag(true);
            // The text is escaped first, and the replacement is applied to the escaped result.
            Builder.Append(fyuM.TextMarkup.Qyus(text, true).Replace(ELQe.ULf1(326858), ELQe.ULf1(2700)));
            CloseTag(ELQe.ULf1(326838), true);
        }

        /// <summary>
        /// Writes a list element and one entry for each of the given options.
        /// </summary>
        public void WriteSelect(string id, IEnumerable<SOPd.IOPt> options, string cssClass, string label, bool disabled, string title, bool multiple = false, int size = -1)
        {
            OpenTag(ELQe.ULf1(326870));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            // -1 is the default meaning no size attribute; any other value, including 0, is
            // written.
            if (size != -1)
            {
                WriteAttribute(ELQe.ULf1(13432), size.ToString(CultureInfo.InvariantCulture));
            }

            if (!string.IsNullOrEmpty(cssClass))
            {
                WriteAttribute(ELQe.ULf1(228322), cssClass);
            }
            if (!string.IsNullOrEmpty(label))
            {
                WriteAttribute(ELQe.ULf1(326740), fyuM.TextMarkup.Qyus(label, true));
            }
            if (disabled)
            {
                WriteFlag(ELQe.ULf1(289636));
            }
            if (multiple)
            {
                WriteFlag(ELQe.ULf1(326886));
            }
            if (!string.IsNullOrEmpty(title))
            {
                WriteAttribute(ELQe.ULf1(326764), fyuM.TextMarkup.Qyus(title, true));
            }
            EndOpenTag(false);

            // Options are written inside the still-open element; an empty sequence leaves it with
            // no entries.
            foreach (SOPd.IOPt option in options)
            {
                // The option class is built from the unscoped id, so every option of one list
                // shares the same class whatever ItemIndex is.
                string optionClass = id + ELQe.ULf1(326906);
                WriteOption(option.Selected, option.HOPn(), optionClass);
            }

            CloseTag(ELQe.ULf1(326870), false);
        }

        private void WriteOption(bool selected, string text, string cssClass)
        {
            OpenTag(ELQe.ULf1(88850));
            WriteAttribute(ELQe.ULf1(228322), cssClass);
            if (selected)
            {
                WriteFlag(ELQe.ULf1(289674));
            }
            // The value attribute passes through xyuF while the visible text passes through Qyus,
            // two different functions applied to the same text.
            WriteAttribute(ELQe.ULf1(88836), fyuM.TextMarkup.xyuF(text));
            EndOpenTag(true);
            Builder.Append(fyuM.TextMarkup.Qyus(text, true));
            CloseTag(ELQe.ULf1(88850), true);
        }

        public void WriteInlineFrame(string id, string label, bool showBorder, FrameScrollBars scrollBars, string content, bool useIdAsClass)
        {
            OpenTag(ELQe.ULf1(326924));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            if (useIdAsClass)
            {
                // The class uses the raw id rather than the scoped one, so every indexed copy
                // shares it.
                WriteAttribute(ELQe.ULf1(228322), id);
            }
            if (!string.IsNullOrEmpty(label))
            {
                WriteAttribute(ELQe.ULf1(326740), fyuM.TextMarkup.Qyus(label, true));
            }
            // Enum values other than the three listed write no scrolling attribute.
            switch (scrollBars)
            {
                case FrameScrollBars.AlwaysShow:
                    WriteAttribute(ELQe.ULf1(326940), ELQe.ULf1(212680));
                    break;
                case FrameScrollBars.NeverShow:
                    WriteAttribute(ELQe.ULf1(326940), ELQe.ULf1(326962));
                    break;
                case FrameScrollBars.AsNeeded:
                    WriteAttribute(ELQe.ULf1(326940), ELQe.ULf1(326972));
                    break;
            }
            WriteAttribute(ELQe.ULf1(326980), showBorder ? ELQe.ULf1(117882) : ELQe.ULf1(31112));
            WriteFlag(ELQe.ULf1(327006));
            EndOpenTag(true);
            // Content is appended as given, without escaping; null or empty leaves nothing between
            // the tags.
            if (!string.IsNullOrEmpty(content))
            {
                Builder.Append(content);
            }
            CloseTag(ELQe.ULf1(326924), true);
        }

        public void OpenPanel(string id, string cssClass, string label, bool visible)
        {
            // Leaves the element and its indentation open; CloseDiv closes it, since both use the
            // tag from ELQe.ULf1(327122).
            OpenTag(ELQe.ULf1(327122));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            WriteAttribute(ELQe.ULf1(228322), cssClass);
            if (!string.IsNullOrEmpty(label))
            {
                WriteAttribute(ELQe.ULf1(326740), fyuM.TextMarkup.Qyus(label, true));
            }
            if (!visible)
            {
                WriteAttribute(ELQe.ULf1(272372), ELQe.ULf1(327132));
            }
            EndOpenTag(false);
        }

        public void OpenDiv(string id,
            string cssClass, string label = null, string title = null, bool visible = true, string linkTarget = null,
            bool empty = false, Dictionary<string, string> attributes = null)
        {
            OpenTag(ELQe.ULf1(327122));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            WriteAttribute(ELQe.ULf1(228322), cssClass);
            if (!string.IsNullOrEmpty(label))
            {
                WriteAttribute(ELQe.ULf1(326740), fyuM.TextMarkup.Qyus(label, true));
            }
            if (!string.IsNullOrEmpty(title))
            {
                WriteAttribute(ELQe.ULf1(326764), fyuM.TextMarkup.Qyus(title, true));
            }

            if (!string.IsNullOrEmpty(linkTarget))
            {
                WriteAttribute(ELQe.ULf1(327172), fyuM.TextMarkup.Qyus(linkTarget, true));
            }

            // A hidden div, or a visible one while ItemIndex is set, gets an extra value for the
            // attribute from ELQe.ULf1(272372); if the caller's dictionary already holds that key,
            // the text is appended to that entry in place, changing the caller's dictionary, so
            // the attribute is written once by the loop below rather than twice.
            if (!visible)
            {
                if (attributes != null && attributes.ContainsKey(ELQe.ULf1(272372)))
                {
                    attributes[ELQe.ULf1(272372)] += ELQe.ULf1(327204);
                }
                else
                {
                    WriteAttribute(ELQe.ULf1(272372), ELQe.ULf1(327204));
                }
            }
            else if (ItemIndex.HasValue)
            {
                if (attributes != null && attributes.ContainsKey(ELQe.ULf1(272372)))
                {
                    attributes[ELQe.ULf1(272372)] += ELQe.ULf1(327272);
                }
                else
                {
                    WriteAttribute(ELQe.ULf1(272372), ELQe.ULf1(327272));
                }
            }

            // Caller attributes come after the fixed ones and are written unescaped, in the
            // dictionary's enumeration order.
            if (attributes != null)
            {
                foreach (KeyValuePair<string, string> keyValuePair in attributes)
                {
                    WriteAttribute(keyValuePair.Key, keyValuePair.Value);
                }
            }
            // With empty set the element closes at once, so the indentation is balanced and no
            // CloseDiv call must follow; otherwise the caller must later call CloseDiv.
            if (empty)
            {
                EndOpenTag(true);
                CloseTag(ELQe.ULf1(327122), true);
                return;
            }

            EndOpenTag(false);
        }

        public void CloseDiv()
        {
            CloseTag(ELQe.ULf1(327122), false);
        }

        public void WriteEmptyDiv(string id)
        {
            OpenTag(ELQe.ULf1(327122));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            WriteAttribute(ELQe.ULf1(272372), ELQe.ULf1(327314));
            EndOpenTag(true);
            CloseTag(ELQe.ULf1(327122), true);
        }

        public void OpenAnchor(string id, string cssClass, string label, string title,
            string href = null, string style = null)
        {
            // href and style are written as given while label and title are escaped; the opening
            // tag ends inline and its raised indentation stays until the element is closed.
            OpenTag(ELQe.ULf1(32292));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            if (!string.IsNullOrEmpty(href))
            {
                WriteAttribute(ELQe.ULf1(327382), href);
            }
            WriteAttribute(ELQe.ULf1(228322), cssClass);
            if (!string.IsNullOrEmpty(label))
            {
                WriteAttribute(ELQe.ULf1(326740), fyuM.TextMarkup.Qyus(label, true));
            }
            if (!string.IsNullOrEmpty(title))
            {
                WriteAttribute(ELQe.ULf1(326764), fyuM.TextMarkup.Qyus(title, true));
            }
            if (!string.IsNullOrEmpty(style))
            {
                WriteAttribute(ELQe.ULf1(272372), style);
            }
            EndOpenTag(true);
        }

        public void OpenLabel(string id)
        {
            OpenTag(ELQe.ULf1(220412));
            // The id attribute is the raw id plus a suffix, while the attribute from
            // ELQe.ULf1(228364) gets the scoped id, so with ItemIndex set the two differ by more
            // than the suffix.
            WriteAttribute(ELQe.ULf1(52506), id + ELQe.ULf1(327394));
            WriteAttribute(ELQe.ULf1(228364), ScopedId(id));
            WriteAttribute(ELQe.ULf1(272372), ELQe.ULf1(327410));
            EndOpenTag(false);
        }

        public void CloseLabel()
        {
            CloseTag(ELQe.ULf1(220412), false);
        }

        public void WriteMarkerElement(string id)
        {
            OpenTag(ELQe.ULf1(327474));
            // Uses the raw id plus a suffix, not ScopedId.
            WriteAttribute(ELQe.ULf1(52506), id + ELQe.ULf1(327486));
            EndSelfClosingTag();
        }

        public void OpenScript(string id, string type, string label = null, string title = null)
        {
            OpenTag(ELQe.ULf1(327502));
            // The id is written without ScopedId and without escaping.
            WriteAttribute(ELQe.ULf1(52506), id);
            WriteAttribute(ELQe.ULf1(220278), type);
            if (!string.IsNullOrEmpty(label))
            {
                WriteAttribute(ELQe.ULf1(326740), fyuM.TextMarkup.Qyus(label, true));
            }
            if (!string.IsNullOrEmpty(title))
            {
                WriteAttribute(ELQe.ULf1(326764), fyuM.TextMarkup.Qyus(title, true));
            }
            EndOpenTag(false);
        }

        public void CloseScript()
        {
            CloseTag(ELQe.ULf1(327502), false);
        }

        public void WriteImage(string id, string source, string alternateText, string cssClass)
        {
            OpenTag(ELQe.ULf1(297612));
            WriteAttribute(ELQe.ULf1(52506), ScopedId(id));
            WriteAttribute(ELQe.ULf1(228322), cssClass);
            // Source and alternate text are written unescaped.
            WriteAttribute(ELQe.ULf1(327518), source);
            if (!string.IsNullOrEmpty(alternateText))
            {
                WriteAttribute(ELQe.ULf1(89584), alternateText);
            }
            EndSelfClosingTag();
        }

        public void WriteIndentedLine(string text)
        {
            Builder.Append(indentation + text);
            NewLine();
        }

        public void WriteDocType()
        {
            // Written with no indentation and not counted as an open tag.
            Builder.Append(ELQe.ULf1(327528)).AppendLine();
        }

        public void OpenDocument(bool withVersion = false)
        {
            // Both elements stay open; CloseHead closes the inner one and CloseDocument closes the
            // outer one after the element from OpenBody, so calls must follow that order to keep
            // the indentation in step.
            OpenTag(ELQe.ULf1(327562));
            if (withVersion)
            {
                // The attribute value is whatever
                // SvgElements.SvgElement.CustomNamespace.ToString() returns.
                WriteAttribute(ELQe.ULf1(277958), SvgElements.SvgElement.CustomNamespace.ToString());
            }
            EndOpenTag(false);
            OpenTag(ELQe.ULf1(327574));
            EndOpenTag(false);
        }

        public void CloseHead()
        {
            CloseTag(ELQe.ULf1(327574), false);
        }

        public void OpenInlineScript()
        {
            OpenTag(ELQe.ULf1(327502));
            WriteAttribute(ELQe.ULf1(220278), ELQe.ULf1(327586));
            EndOpenTag(false);
        }

        public void CloseInlineScript()
        {
            CloseTag(ELQe.ULf1(327502), false);
        }

        public void OpenBody()
        {
            OpenTag(ELQe.ULf1(276934));
            EndOpenTag(false);
        }

        public void CloseDocument()
        {
            CloseTag(ELQe.ULf1(276934), false);
            CloseTag(ELQe.ULf1(327562), false);
        }

        public void WriteScriptReference(string source, string charset = null)
        {
            OpenTag(ELQe.ULf1(327502));
            WriteAttribute(ELQe.ULf1(327518), source);
            if (!string.IsNullOrEmpty(charset))
            {
                WriteAttribute(ELQe.ULf1(327620), charset);
            }
            // Ends inline and closes at once, so the element has no content and the indentation is
            // restored.
            EndOpenTag(true);
            CloseTag(ELQe.ULf1(327502), true);
        }

        /// <summary>
        /// Writes the given text as the content of a title element.
        /// </summary>
        public void WriteTitle(string text)
        {
            OpenTag(ELQe.ULf1(326764));
            EndOpenTag(true);
            // The text is appended without escaping.
            Builder.Append(text);
            CloseTag(ELQe.ULf1(326764), true);
        }

        public void WriteStylesheet(string href)
        {
            // Passes null media, so WriteLink omits that attribute.
            WriteLink(href, ELQe.ULf1(269634), ELQe.ULf1(71450), null);
        }

        public void WriteLink(string href, string rel, string type = null, string media = null)
        {
            OpenTag(ELQe.ULf1(327638));
            WriteAttribute(ELQe.ULf1(327382), href);
            if (!string.IsNullOrEmpty(type))
            {
                WriteAttribute(ELQe.ULf1(220278), type);
            }
            // rel is written even when empty, while type and media are skipped when null or empty.
            WriteAttribute(ELQe.ULf1(327650), rel);
            if (!string.IsNullOrEmpty(media))
            {
                WriteAttribute(ELQe.ULf1(327660), media);
            }
            EndSelfClosingTag();
        }

        public void WriteMeta(string content, string name = null, string httpEquiv = null)
        {
            OpenTag(ELQe.ULf1(327674));
            if (!string.IsNullOrEmpty(httpEquiv))
            {
                WriteAttribute(ELQe.ULf1(327686), httpEquiv);
            }
            if (!string.IsNullOrEmpty(name))
            {
                WriteAttribute(ELQe.ULf1(52514), name);
            }
            // content is always written and is not escaped here; WriteAnnotationMeta escapes its
            // text before calling.
            WriteAttribute(ELQe.ULf1(327710), content);
            EndSelfClosingTag();
        }

        public void WriteAnnotationMeta(qyUr.IyUx widget)
        {
            string text = null;
            if (widget != null)
            {
                mIKp.QIK2 annotation = widget.Annotation;
                if (annotation != null)
                {
                    text = annotation.GIlc(ELQe.ULf1(327728));
                }
            }
            // If the widget or its annotation is null, the text stays null, and ELQe.ULf1(293688)
            // is written only when EVXj.StringExtensions.IsNotNullOrEmpty accepts it.
            if (EVXj.StringExtensions.IsNotNullOrEmpty(text))
            {
                // The annotation text is escaped before becoming the content.
                WriteMeta(fyuM.TextMarkup.Qyus(text, true), ELQe.ULf1(293688), null);
            }
        }

        public void WriteStyles(IEnumerable<FyHT.hyHH> styles)
        {

            foreach (FyHT.hyHH style in styles)
            {
                // Disabled styles produce no output.
                if (!style.Disabled)
                {
                    if (style.FontFace)
                    {
                        OpenTag(ELQe.ULf1(272372));
                        WriteAttribute(ELQe.ULf1(220278), ELQe.ULf1(71450));
                        EndOpenTag(false);
                        // The style text, trimmed only at its end, is placed between two fixed
                        // strings inside an inline element.
                        Builder.AppendLine(ELQe.ULf1(327764) + style.Text.TrimEnd() + ELQe.ULf1(327794));
                        CloseTag(ELQe.ULf1(272372), false);
                    }
                    else
                    {
                        // Otherwise the style text is used as the link target of a stylesheet
                        // reference.
                        WriteStylesheet(style.Text);
                    }
                }
            }

        }

        public void WriteStyleBlocks(IEnumerable<string> blocks)
        {

            foreach (string block in blocks)
            {
                OpenTag(ELQe.ULf1(272372));
                WriteAttribute(ELQe.ULf1(220278), ELQe.ULf1(71450));
                EndOpenTag(false);
                // Each block is appended as given, one element per block.
                Builder.AppendLine(block);
                CloseTag(ELQe.ULf1(272372), false);
            }

        }

        public void WriteWidgetComment(eI6b.FI6j widget, string suffix = null)
        {
            // A blank line is added only before widgets that are not contained.
            if (!widget.IsContained)
            {
                NewLine();
            }
            string name;
            if (!string.IsNullOrEmpty(widget.Name))
            {
                name = widget.Name;
            }
            else
            {
                // A null or empty widget name is replaced by the text AIVB.sIVi.UIVh returns.
                name = AIVB.sIVi.UIVh(ELQe.ULf1(276152));
            }
            // Indentation, name and type name fill the format; a non-empty suffix adds one more
            // formatted piece, otherwise a fixed ending is appended.
            Builder.AppendFormat(ELQe.ULf1(327802), indentation, name, widget.FriendlyTypeName);
            if (!string.IsNullOrEmpty(suffix))
            {
                Builder.AppendFormat(ELQe.ULf1(327840), suffix);
            }
            else
            {
                Builder.Append(ELQe.ULf1(327864));
            }
            NewLine();
        }

        public void WriteFormattedLine(string format, params object[] args)
        {
            // The formatted text is passed as an argument rather than as a format string, so
            // braces it contains are not read as placeholders by the second AppendFormat; a
            // malformed format throws FormatException from string.Format.
            Builder.AppendFormat(ELQe.ULf1(327876), indentation, string.Format(format, args));
            NewLine();
        }

        // Writes the start of an opening tag and indents what follows.
        private void OpenTag(string tag)
        {
            // Indentation is written before the tag and raised afterwards, so everything written
            // before the matching close is one unit deeper.
            builder.AppendFormat(ELQe.ULf1(327910), indentation, tag);
            Indent();
        }

        // Ends an opening tag; the line stays open when the content follows inline.
        private void EndOpenTag(bool inline = false)
        {
            // With inline false a newline follows, so the content starts on its own line and the
            // closing tag later gets the indentation prefix.
            builder.Append(ELQe.ULf1(82664));
            if (!inline)
            {
                NewLine();
            }
        }

        private void EndSelfClosingTag()
        {
            builder.Append(ELQe.ULf1(327928));
            NewLine();
            Outdent();
        }

        private void CloseTag(string tag, bool inline = false)
        {
            // Indentation is lowered first so the closing tag lines up with its opening tag;
            // inline closes skip the prefix because they continue the content's line.
            Outdent();
            if (!inline)
            {
                builder.Append(indentation);
            }
            builder.AppendFormat(ELQe.ULf1(327936), tag);
            NewLine();
        }

        private void NewLine()
        {
            builder.AppendLine();
        }

        private void WriteAttribute(string name, string value)
        {
            // Name and value are inserted as given; escaping is left to the callers, which is why
            // the writers pass text through Qyus.
            builder.AppendFormat(ELQe.ULf1(327952), name, value);
        }

        private void WriteFlag(string name)
        {
            builder.AppendFormat(ELQe.ULf1(327976), name);
        }

        /// <summary>
        /// Returns the markup with the marker for the given prefix expanded to one entry per item index.
        /// </summary>
        public string ToExpandedString(string extra, int count, string prefix)
        {
            // With no extra text and at most one item there is nothing to expand, so the markup is
            // returned as is.
            if (string.IsNullOrEmpty(extra) && count <= 1)
            {
                return builder.ToString();
            }
            // The marker combines the prefix with the base suffix, which equals IndexSuffix(0), so
            // the marker itself serves as the entry for index 0.
            string marker = ELQe.ULf1(327988) + FileHelpers.FileUtils.CombineUrl(new string[] { prefix, ELQe.ULf1(271364) }) + ELQe.ULf1(328016);
            StringBuilder expanded = new StringBuilder(marker);
            expanded.AppendLine();
            int index = 1;
            // Adds entries for indices 1 to count-1; with count 3 that is two lines, for indices 1
            // and 2, and with count 0 or 1 none.
            while (index < count)
            {
                expanded.AppendFormat(ELQe.ULf1(328092), ELQe.ULf1(89608), FileHelpers.FileUtils.CombineUrl(new string[] { prefix, IndexSuffix(index) })).AppendLine();
                index += 1;
            }
            // Extra text, when given, follows all index entries.
            if (!string.IsNullOrEmpty(extra))
            {
                expanded.AppendFormat(ELQe.ULf1(328210), ELQe.ULf1(89608), extra);
            }
            // Only the first occurrence of the marker, searched from position 0, is replaced by
            // the expansion.
            return EVXj.StringExtensions.ReplaceFirst(builder.ToString(), marker, expanded.ToString(), 0);
        }

        public static string IndexSuffix(int index)
        {
            // An index of 0 or less returns the base string; a positive index inserts a separator
            // and the number before each occurrence of ELQe.ULf1(71378), so index 2 turns each
            // occurrence into the separator, "2" and that string.
            return index <= 0 ? ELQe.ULf1(271364) : ELQe.ULf1(271364).Replace(ELQe.ULf1(71378), ELQe.ULf1(67674) + index.ToString() + ELQe.ULf1(71378));
        }
    }
}
