/*
 * Builds indented markup text in the Output builder through public Begin/End/Write methods that
 * all go through the private helpers OpenTag, AppendAttribute, AppendFlag, EndStartTag,
 * CloseEmptyTag and CloseTag. The shared indentation string grows by one unit on every OpenTag and
 * shrinks on every CloseTag or CloseEmptyTag, so each Begin call needs exactly one matching End
 * call for indentation to stay balanced. When ParentPanelIndex is set, most content names are
 * rewritten through QualifyName. ApplyTraversalStyles reads the finished Output and returns it,
 * possibly with a marker replaced, without changing the builder.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Quaratia.DocumentModel.Objects;
using DfF;

namespace Wtt
{
	public class HtmlWriter
	{
		/// <summary>
		/// Starts with a capacity of 4096 characters. Every write method appends here, and the text
		/// is read back by the caller or by ApplyTraversalStyles.
		/// </summary>
		public StringBuilder Output { get; }

		/// <summary>
		/// Null leaves names unchanged. A value makes GetContentName add the index to every name it
		/// rewrites, and makes BeginContainer add an extra attribute value.
		/// </summary>
		public int? ParentPanelIndex;

		/// <summary>
		/// Current prefix for new lines. It is changed only by Indent and Outdent and is built from
		/// repeated copies of one fixed unit.
		/// </summary>
		private string indentation;

		public HtmlWriter()
		{
			Lraj.eraw.uYtZJ6();
			this.indentation = "";
			this.Output = new StringBuilder(4096);
		}

		/// <summary>
		/// Uses the current ParentPanelIndex, so the same name gives different results inside and
		/// outside a panel.
		/// </summary>
		public string GetContentName(string contentName)
		{
			return HtmlWriter.QualifyName(contentName, this.ParentPanelIndex);
		}

		/// <summary>
		/// Splits only at the first underscore. For example, "a_b_c" with index 4 gives "a", then a
		/// separator, then "4", then a second separator, then "b_c". "abc" gives only "abc", a
		/// separator and "4". A non-string contentName fails the cast.
		/// </summary>
		public static string QualifyName(object contentName, int? parentDynamicPanelIndex)
		{
			if (parentDynamicPanelIndex == null)
			{
				return (string)contentName;
			}
			string[] array = ((string)contentName).Split(new char[] { '_' }, 2);
			string text = array[0];
			string str = fraD.xraI.qESJ(19750);
			// The null case has already returned, so GetValueOrDefault always returns the real
			// index here.
			int valueOrDefault = parentDynamicPanelIndex.GetValueOrDefault();
			contentName = text + str + valueOrDefault.ToString();
			if (array.Length == 2)
			{
				contentName += fraD.xraI.qESJ(68370);
				contentName += array[1];
			}
			return (string)contentName;
		}

		private void Indent()
		{
			this.indentation += fraD.xraI.qESJ(90136);
		}

		/// <summary>
		/// Removes one unit from the end. If this runs with no matching Indent, the start index is
		/// negative and Remove throws ArgumentOutOfRangeException.
		/// </summary>
		private void Outdent()
		{
			this.indentation = this.indentation.Remove(this.indentation.Length - fraD.xraI.qESJ(90136).Length);
		}

		/// <summary>
		/// Writes a self-closing element, so it needs no end call. Null or empty strings leave out
		/// their optional attributes, and each true bool adds a flag.
		/// </summary>
		public void WriteWidget(string contentName, string name, string objectId, string optionGroup, string pinnedConfig, string styleId, bool isShared, bool injectVariables = false, int scrollTolerance = 2147483647, bool dontApplyForRepeaters = false, string foreground = null, bool isPanelDiagram = false)
		{
			this.OpenTag(fraD.xraI.qESJ(318790));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(contentName));
			this.AppendAttribute(fraD.xraI.qESJ(214688), name);
			this.AppendAttribute(fraD.xraI.qESJ(89364), ftc.utL.qgHJ(objectId, true));
			if (!string.IsNullOrEmpty(optionGroup))
			{
				this.AppendAttribute(fraD.xraI.qESJ(222670), optionGroup);
			}
			if (!string.IsNullOrEmpty(pinnedConfig))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318804), ftc.utL.qgHJ(pinnedConfig, true));
			}
			if (!string.IsNullOrEmpty(foreground))
			{
				this.AppendAttribute(fraD.xraI.qESJ(53306), ftc.utL.qgHJ(foreground, true));
			}
			if (!string.IsNullOrEmpty(styleId))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318828), ftc.utL.qgHJ(styleId, true));
			}
			if (isShared)
			{
				this.AppendFlag(fraD.xraI.qESJ(283416));
			}
			if (injectVariables)
			{
				this.AppendFlag(fraD.xraI.qESJ(318842));
			}
			if (dontApplyForRepeaters)
			{
				this.AppendFlag(fraD.xraI.qESJ(318862));
			}
			if (isPanelDiagram)
			{
				this.AppendFlag(fraD.xraI.qESJ(283474));
			}
			// int.MaxValue is the default and means no value was given, so no attribute is
			// written. Other values are written with invariant culture.
			if (scrollTolerance != 2147483647)
			{
				this.AppendAttribute(fraD.xraI.qESJ(318880), scrollTolerance.ToString(CultureInfo.InvariantCulture));
			}
			this.CloseEmptyTag();
		}

		/// <summary>
		/// Writes the start tag, the processed name text and the closing tag on a single line.
		/// EndStartTag and CloseTag both run inline, so no indentation is placed before the closing
		/// tag.
		/// </summary>
		public void WriteTextElement(string contentName, string name, string styleId = null, string optionGroup = null, bool injectVariables = false, bool isPanelDiagram = false, int scrollTolerance = 2147483647, string foreground = null)
		{
			this.OpenTag(fraD.xraI.qESJ(318902));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(contentName));
			if (!string.IsNullOrEmpty(styleId))
			{
				this.AppendAttribute(fraD.xraI.qESJ(222670), styleId);
			}
			if (!string.IsNullOrEmpty(optionGroup))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318804), ftc.utL.qgHJ(optionGroup, true));
			}
			if (injectVariables)
			{
				this.AppendFlag(fraD.xraI.qESJ(283416));
			}
			if (isPanelDiagram)
			{
				this.AppendFlag(fraD.xraI.qESJ(318842));
			}
			if (scrollTolerance != 2147483647)
			{
				this.AppendAttribute(fraD.xraI.qESJ(318880), scrollTolerance.ToString());
			}
			if (!string.IsNullOrEmpty(foreground))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318828), ftc.utL.qgHJ(foreground, true));
			}
			this.EndStartTag(true);
			this.Output.Append(ftc.utL.qgHJ(name, true).Replace(fraD.xraI.qESJ(318922), fraD.xraI.qESJ(2700)));
			this.CloseTag(fraD.xraI.qESJ(318902), true);
		}

		/// <summary>
		/// Writes a start tag, one child per option and then the closing tag. The default
		/// selectedIndex of -1 leaves out that attribute. options is enumerated once and must not
		/// be null.
		/// </summary>
		public void WriteSelect(string id, IEnumerable<jryD.SelectableObject> options, string groupName, string selectionChangedEvent, bool submit, string name, bool isListBox = false, int selectedIndex = -1)
		{
			this.OpenTag(fraD.xraI.qESJ(318934));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(id));
			if (selectedIndex != -1)
			{
				this.AppendAttribute(fraD.xraI.qESJ(14378), selectedIndex.ToString(CultureInfo.InvariantCulture));
			}
			if (!string.IsNullOrEmpty(groupName))
			{
				this.AppendAttribute(fraD.xraI.qESJ(222670), groupName);
			}
			if (!string.IsNullOrEmpty(selectionChangedEvent))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318804), ftc.utL.qgHJ(selectionChangedEvent, true));
			}
			if (submit)
			{
				this.AppendFlag(fraD.xraI.qESJ(283416));
			}
			if (isListBox)
			{
				this.AppendFlag(fraD.xraI.qESJ(318950));
			}
			if (!string.IsNullOrEmpty(name))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318828), ftc.utL.qgHJ(name, true));
			}
			this.EndStartTag(false);
			foreach (jryD.SelectableObject formControlOption in options)
			{
				// Built from the raw id rather than the qualified name, so every option of a
				// select gets the same value even inside a panel.
				string propertyType = id + fraD.xraI.qESJ(318970);
				this.WriteOption(formControlOption.Selected, formControlOption.GetName(), propertyType);
			}
			this.CloseTag(fraD.xraI.qESJ(318934), false);
		}

		/// <summary>
		/// The option string is used twice: once passed through ftc.utL.agHy for the attribute, and
		/// once through ftc.utL.qgHJ for the element text.
		/// </summary>
		private void WriteOption(bool selected, string option, string propertyType)
		{
			this.OpenTag(fraD.xraI.qESJ(89378));
			this.AppendAttribute(fraD.xraI.qESJ(222670), propertyType);
			if (selected)
			{
				this.AppendFlag(fraD.xraI.qESJ(283454));
			}
			this.AppendAttribute(fraD.xraI.qESJ(89364), ftc.utL.agHy(option));
			this.EndStartTag(true);
			this.Output.Append(ftc.utL.qgHJ(option, true));
			this.CloseTag(fraD.xraI.qESJ(89378), true);
		}

		/// <summary>
		/// Only AsNeeded, Always and Never write the scroll attribute. Any other enum value leaves
		/// it out. The hint is appended as it is, with no processing.
		/// </summary>
		public void WriteFrame(string id, string ownerId, bool isSharedWatcher, FrameScrollBars scrollbars, string hint, bool forExport)
		{
			this.OpenTag(fraD.xraI.qESJ(318988));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(id));
			if (forExport)
			{
				// For export, the unqualified id is also written, next to the qualified one.
				this.AppendAttribute(fraD.xraI.qESJ(222670), id);
			}
			if (!string.IsNullOrEmpty(ownerId))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318804), ftc.utL.qgHJ(ownerId, true));
			}
			switch (scrollbars)
			{
				case FrameScrollBars.AsNeeded:
					this.AppendAttribute(fraD.xraI.qESJ(319004), fraD.xraI.qESJ(207482));
					break;
				case FrameScrollBars.Always:
					this.AppendAttribute(fraD.xraI.qESJ(319004), fraD.xraI.qESJ(319026));
					break;
				case FrameScrollBars.Never:
					this.AppendAttribute(fraD.xraI.qESJ(319004), fraD.xraI.qESJ(319036));
					break;
			}
			this.AppendAttribute(fraD.xraI.qESJ(319044), isSharedWatcher ? fraD.xraI.qESJ(118768) : fraD.xraI.qESJ(32072));
			this.AppendFlag(fraD.xraI.qESJ(319070));
			this.EndStartTag(true);
			if (!string.IsNullOrEmpty(hint))
			{
				this.Output.Append(hint);
			}
			this.CloseTag(fraD.xraI.qESJ(318988), true);
		}

		/// <summary>
		/// Opens the same tag as BeginContainer, so EndContainer closes it. Every element after the
		/// first gets an extra attribute value.
		/// </summary>
		public void BeginTypedElement(string name, string propertyType, string optionGroup, bool isFirst)
		{
			this.OpenTag(fraD.xraI.qESJ(319186));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(name));
			this.AppendAttribute(fraD.xraI.qESJ(222670), propertyType);
			if (!string.IsNullOrEmpty(optionGroup))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318804), ftc.utL.qgHJ(optionGroup, true));
			}
			if (!isFirst)
			{
				this.AppendAttribute(fraD.xraI.qESJ(265562), fraD.xraI.qESJ(319196));
			}
			this.EndStartTag(false);
		}

		/// <summary>
		/// Leaves the element open for children unless newLine is true. In that case the element is
		/// closed at once, and the caller must not call EndContainer.
		/// </summary>
		public void BeginContainer(string contentName, string classes, string styleId = null, string name = null, bool isDependentStyle = true, string onclickEvent = null, bool newLine = false, Dictionary<string, string> attributes = null)
		{
			this.OpenTag(fraD.xraI.qESJ(319186));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(contentName));
			this.AppendAttribute(fraD.xraI.qESJ(222670), classes);
			if (!string.IsNullOrEmpty(styleId))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318804), ftc.utL.qgHJ(styleId, true));
			}
			if (!string.IsNullOrEmpty(name))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318828), ftc.utL.qgHJ(name, true));
			}
			if (!string.IsNullOrEmpty(onclickEvent))
			{
				this.AppendAttribute(fraD.xraI.qESJ(319236), ftc.utL.qgHJ(onclickEvent, true));
			}
			// When the caller's dictionary already has this key, the extra value is appended to
			// that entry, which changes the caller's dictionary. The merged entry is then written
			// in the loop below, so the attribute appears only once.
			if (!isDependentStyle)
			{
				if (attributes != null && attributes.ContainsKey(fraD.xraI.qESJ(265562)))
				{
					Dictionary<string, string> dictionary = attributes;
					string text = fraD.xraI.qESJ(265562);
					dictionary[text] += fraD.xraI.qESJ(319268);
				}
				else
				{
					this.AppendAttribute(fraD.xraI.qESJ(265562), fraD.xraI.qESJ(319268));
				}
			}
			else if (this.ParentPanelIndex != null)
			{
				if (attributes != null && attributes.ContainsKey(fraD.xraI.qESJ(265562)))
				{
					Dictionary<string, string> dictionary = attributes;
					string text = fraD.xraI.qESJ(265562);
					dictionary[text] += fraD.xraI.qESJ(319336);
				}
				else
				{
					this.AppendAttribute(fraD.xraI.qESJ(265562), fraD.xraI.qESJ(319336));
				}
			}
			if (attributes != null)
			{
				foreach (KeyValuePair<string, string> keyValuePair in attributes)
				{
					this.AppendAttribute(keyValuePair.Key, keyValuePair.Value);
				}
			}
			if (newLine)
			{
				this.EndStartTag(true);
				this.CloseTag(fraD.xraI.qESJ(319186), true);
				return;
			}
			this.EndStartTag(false);
		}

		public void EndContainer()
		{
			this.CloseTag(fraD.xraI.qESJ(319186), false);
		}

		/// <summary>
		/// Opens and closes the container tag in one call, with a fixed extra attribute value.
		/// </summary>
		public void WriteEmptyContainer(string classOrId)
		{
			this.OpenTag(fraD.xraI.qESJ(319186));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(classOrId));
			this.AppendAttribute(fraD.xraI.qESJ(265562), fraD.xraI.qESJ(319378));
			this.EndStartTag(true);
			this.CloseTag(fraD.xraI.qESJ(319186), true);
		}

		/// <summary>
		/// The start tag ends inline, so whatever is written next continues on the same line, one
		/// indentation level deeper.
		/// </summary>
		public void BeginAnchor(string name, string objectId, string description, string toolTip, string onclickEvent = null, string tabindex = null)
		{
			this.OpenTag(fraD.xraI.qESJ(33154));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(name));
			if (!string.IsNullOrEmpty(onclickEvent))
			{
				this.AppendAttribute(fraD.xraI.qESJ(319446), onclickEvent);
			}
			this.AppendAttribute(fraD.xraI.qESJ(222670), objectId);
			if (!string.IsNullOrEmpty(description))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318804), ftc.utL.qgHJ(description, true));
			}
			if (!string.IsNullOrEmpty(toolTip))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318828), ftc.utL.qgHJ(toolTip, true));
			}
			if (!string.IsNullOrEmpty(tabindex))
			{
				this.AppendAttribute(fraD.xraI.qESJ(265562), tabindex);
			}
			this.EndStartTag(true);
		}

		/// <summary>
		/// The first attribute is built from the raw name plus a suffix. The second attribute uses
		/// the qualified name.
		/// </summary>
		public void BeginSection(string name)
		{
			this.OpenTag(fraD.xraI.qESJ(214822));
			this.AppendAttribute(fraD.xraI.qESJ(53298), name + fraD.xraI.qESJ(319458));
			this.AppendAttribute(fraD.xraI.qESJ(222712), this.GetContentName(name));
			this.AppendAttribute(fraD.xraI.qESJ(265562), fraD.xraI.qESJ(319474));
			this.EndStartTag(false);
		}

		public void EndSection()
		{
			this.CloseTag(fraD.xraI.qESJ(214822), false);
		}

		public void WriteMarker(string text)
		{
			this.OpenTag(fraD.xraI.qESJ(319538));
			this.AppendAttribute(fraD.xraI.qESJ(53298), text + fraD.xraI.qESJ(319550));
			this.CloseEmptyTag();
		}

		/// <summary>
		/// Opens the same tag as BeginDefaultElement and WriteStylesheetLink. EndClassedElement and
		/// EndDefaultElement close that same tag.
		/// </summary>
		public void BeginClassedElement(string className, string parentTag, string objectId = null, string toolTip = null)
		{
			this.OpenTag(fraD.xraI.qESJ(319566));
			this.AppendAttribute(fraD.xraI.qESJ(53298), className);
			this.AppendAttribute(fraD.xraI.qESJ(214688), parentTag);
			if (!string.IsNullOrEmpty(objectId))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318804), ftc.utL.qgHJ(objectId, true));
			}
			if (!string.IsNullOrEmpty(toolTip))
			{
				this.AppendAttribute(fraD.xraI.qESJ(318828), ftc.utL.qgHJ(toolTip, true));
			}
			this.EndStartTag(false);
		}

		public void EndClassedElement()
		{
			this.CloseTag(fraD.xraI.qESJ(319566), false);
		}

		/// <summary>
		/// onLoadString is always written. If it is null, AppendFormat formats it as an empty
		/// value.
		/// </summary>
		public void WriteImage(string contentName, string onLoadString, string onLoadFn, string srcValue)
		{
			this.OpenTag(fraD.xraI.qESJ(289530));
			this.AppendAttribute(fraD.xraI.qESJ(53298), this.GetContentName(contentName));
			this.AppendAttribute(fraD.xraI.qESJ(222670), srcValue);
			this.AppendAttribute(fraD.xraI.qESJ(319582), onLoadString);
			if (!string.IsNullOrEmpty(onLoadFn))
			{
				this.AppendAttribute(fraD.xraI.qESJ(90112), onLoadFn);
			}
			this.CloseEmptyTag();
		}

		public void WriteIndentedLine(string content)
		{
			this.Output.Append(this.indentation + content);
			this.NewLine();
		}

		public void WriteDocType()
		{
			this.Output.Append(fraD.xraI.qESJ(319592)).AppendLine();
		}

		/// <summary>
		/// Opens two nested elements. The expected order is BeginDocument, head content, EndHead,
		/// BeginBody, body content, then EndDocument, which closes the body element and then the
		/// outer one.
		/// </summary>
		public void BeginDocument(bool headAsBody = false)
		{
			this.OpenTag(fraD.xraI.qESJ(319626));
			if (headAsBody)
			{
				this.AppendAttribute(fraD.xraI.qESJ(271148), Quaratia.View.Core.VectorElement.Pen2Namespace.ToString());
			}
			this.EndStartTag(false);
			this.OpenTag(fraD.xraI.qESJ(319638));
			this.EndStartTag(false);
		}

		public void EndHead()
		{
			this.CloseTag(fraD.xraI.qESJ(319638), false);
		}

		public void BeginDefaultElement()
		{
			this.OpenTag(fraD.xraI.qESJ(319566));
			this.AppendAttribute(fraD.xraI.qESJ(214688), fraD.xraI.qESJ(319650));
			this.EndStartTag(false);
		}

		public void EndDefaultElement()
		{
			this.CloseTag(fraD.xraI.qESJ(319566), false);
		}

		public void BeginBody()
		{
			this.OpenTag(fraD.xraI.qESJ(270124));
			this.EndStartTag(false);
		}

		public void EndDocument()
		{
			this.CloseTag(fraD.xraI.qESJ(270124), false);
			this.CloseTag(fraD.xraI.qESJ(319626), false);
		}

		public void WriteStylesheetLink(string cssRelativePath, string screenSize = null)
		{
			this.OpenTag(fraD.xraI.qESJ(319566));
			this.AppendAttribute(fraD.xraI.qESJ(319582), cssRelativePath);
			if (!string.IsNullOrEmpty(screenSize))
			{
				this.AppendAttribute(fraD.xraI.qESJ(319684), screenSize);
			}
			this.EndStartTag(true);
			this.CloseTag(fraD.xraI.qESJ(319566), true);
		}

		/// <summary>
		/// The content is appended as it is, with no processing.
		/// </summary>
		public void WriteTitle(string content)
		{
			this.OpenTag(fraD.xraI.qESJ(318828));
			this.EndStartTag(true);
			this.Output.Append(content);
			this.CloseTag(fraD.xraI.qESJ(318828), true);
		}

		public void WriteText(string firstParaText)
		{
			this.WriteTaggedText(firstParaText, fraD.xraI.qESJ(262824), fraD.xraI.qESJ(72146), null);
		}

		/// <summary>
		/// The tag argument becomes an attribute value, not the element name, and the element is
		/// self-closing.
		/// </summary>
		public void WriteTaggedText(string firstParaText, string tag, string classForFirst = null, string style = null)
		{
			this.OpenTag(fraD.xraI.qESJ(319702));
			this.AppendAttribute(fraD.xraI.qESJ(319446), firstParaText);
			if (!string.IsNullOrEmpty(classForFirst))
			{
				this.AppendAttribute(fraD.xraI.qESJ(214688), classForFirst);
			}
			this.AppendAttribute(fraD.xraI.qESJ(319714), tag);
			if (!string.IsNullOrEmpty(style))
			{
				this.AppendAttribute(fraD.xraI.qESJ(319724), style);
			}
			this.CloseEmptyTag();
		}

		/// <summary>
		/// The html string is stored as an attribute value, not as child text.
		/// </summary>
		public void WriteHtmlBlock(string html, string forClass = null, string style = null)
		{
			this.OpenTag(fraD.xraI.qESJ(319738));
			if (!string.IsNullOrEmpty(style))
			{
				this.AppendAttribute(fraD.xraI.qESJ(319750), style);
			}
			if (!string.IsNullOrEmpty(forClass))
			{
				this.AppendAttribute(fraD.xraI.qESJ(53306), forClass);
			}
			this.AppendAttribute(fraD.xraI.qESJ(319774), html);
			this.CloseEmptyTag();
		}

		public void WriteAnnotation(K95.f9F tag)
		{
			// A null tag or a null annotation gives null text, which is then passed to the check
			// below.
			string text = tag?.Annotation?.GetText(fraD.xraI.qESJ(319792));
			if (!hUM.aUs.Y2qf(text))
			{
				return;
			}
			this.WriteHtmlBlock(ftc.utL.qgHJ(text, true), fraD.xraI.qESJ(285530), null);
		}

		/// <summary>
		/// Skips disabled spans. Other spans are written either as preformatted blocks or as
		/// ordinary text elements through WriteText.
		/// </summary>
		public void WriteTextSpans(IEnumerable<AId.mI3> textSpans)
		{
			foreach (AId.mI3 span in textSpans)
			{
				if (span.Disabled)
				{
					continue;
				}
				if (span.FontFace)
				{
					this.OpenTag(fraD.xraI.qESJ(265562));
					this.AppendAttribute(fraD.xraI.qESJ(214688), fraD.xraI.qESJ(72146));
					this.EndStartTag(false);
					// Written with AppendLine and no indentation, so the span text keeps its own
					// layout. Trailing whitespace is trimmed before the fixed prefix and suffix
					// are added.
					this.Output.AppendLine(fraD.xraI.qESJ(319828) + span.Text.TrimEnd() + fraD.xraI.qESJ(319858));
					this.CloseTag(fraD.xraI.qESJ(265562), false);
				}
				else
				{
					this.WriteText(span.Text);
				}
			}
		}

		/// <summary>
		/// Each string gets its own element, and the block text is written without indentation.
		/// </summary>
		public void WriteCodeBlocks(IEnumerable<string> codeBlocks)
		{
			foreach (string text in codeBlocks)
			{
				this.OpenTag(fraD.xraI.qESJ(265562));
				this.AppendAttribute(fraD.xraI.qESJ(214688), fraD.xraI.qESJ(72146));
				this.EndStartTag(false);
				this.Output.AppendLine(text);
				this.CloseTag(fraD.xraI.qESJ(265562), false);
			}
		}

		public void WriteRadioGroupMember(FRF.sR1 member, string styleId = null)
		{
			// Members that are not contained get an extra empty line first.
			if (!member.IsContained)
			{
				this.NewLine();
			}
			// Uses nf1.i2JE to supply a name when the member has none. The line begins with the
			// current indentation.
			this.Output.AppendFormat(fraD.xraI.qESJ(319866), this.indentation, (!string.IsNullOrEmpty(member.Name)) ? member.Name : nf1.i2JE(fraD.xraI.qESJ(269342)), member.FriendlyTypeName);
			if (!string.IsNullOrEmpty(styleId))
			{
				this.Output.AppendFormat(fraD.xraI.qESJ(319904), styleId);
			}
			else
			{
				this.Output.Append(fraD.xraI.qESJ(319928));
			}
			this.NewLine();
		}

		/// <summary>
		/// content is a composite format string, so literal braces must be doubled, and
		/// placeholders beyond the length of args make string.Format throw FormatException.
		/// </summary>
		public void WriteFormattedLine(string content, params object[] args)
		{
			this.Output.AppendFormat(fraD.xraI.qESJ(319940), this.indentation, string.Format(content, args));
			this.NewLine();
		}

		private void OpenTag(string tag)
		{
			// Indent runs after the tag start is written, so only the lines that follow are one
			// level deeper.
			this.Output.AppendFormat(fraD.xraI.qESJ(319974), this.indentation, tag);
			this.Indent();
		}

		/// <summary>
		/// With inline set, no newline is written, so text or a closing tag can follow on the same
		/// line.
		/// </summary>
		private void EndStartTag(bool inline = false)
		{
			this.Output.Append(fraD.xraI.qESJ(83192));
			if (inline)
			{
				return;
			}
			this.NewLine();
		}

		/// <summary>
		/// Undoes the Indent from OpenTag, because a self-closing element has no CloseTag.
		/// </summary>
		private void CloseEmptyTag()
		{
			this.Output.Append(fraD.xraI.qESJ(319992));
			this.NewLine();
			this.Outdent();
		}

		/// <summary>
		/// Outdents before writing, so the closing tag lines up with its opening tag. Inline closes
		/// skip the indentation because they continue the start-tag line.
		/// </summary>
		private void CloseTag(string tag, bool inline = false)
		{
			this.Outdent();
			if (!inline)
			{
				this.Output.Append(this.indentation);
			}
			this.Output.AppendFormat(fraD.xraI.qESJ(320000), tag);
			this.NewLine();
		}

		private void NewLine()
		{
			this.Output.AppendLine();
		}

		/// <summary>
		/// A null value is formatted as empty, so the attribute is still written.
		/// </summary>
		private void AppendAttribute(string name, string value)
		{
			this.Output.AppendFormat(fraD.xraI.qESJ(320016), name, value);
		}

		private void AppendFlag(string style)
		{
			this.Output.AppendFormat(fraD.xraI.qESJ(320040), style);
		}

		/// <summary>
		/// Returns the Output text unchanged when there is nothing to add. Otherwise it builds a
		/// marker from suffix and the base style, then a replacement made of the marker, one line
		/// for each level from 1 to traversalLevel-1, and an optional supplemental line. For
		/// example, traversalLevel 3 adds the lines for levels 1 and 2. The output, marker,
		/// replacement and 0 are then passed to hUM.aUs.E2qD.
		/// </summary>
		public string ApplyTraversalStyles(string supplementalStyle, int traversalLevel, string suffix)
		{
			if (string.IsNullOrEmpty(supplementalStyle) && traversalLevel <= 1)
			{
				return this.Output.ToString();
			}
			string text = fraD.xraI.qESJ(320052) + Gfg.FileHelper.JoinPath(new string[]
			{
				suffix,
				fraD.xraI.qESJ(264554)
			}) + fraD.xraI.qESJ(320080);
			StringBuilder stringBuilder = new StringBuilder(text);
			stringBuilder.AppendLine();
			// Starts at 1 because level 0 is the base style, which the marker already covers.
			for (int level = 1; level < traversalLevel; level++)
			{
				stringBuilder.AppendFormat(fraD.xraI.qESJ(320156), fraD.xraI.qESJ(90136), Gfg.FileHelper.JoinPath(new string[]
				{
					suffix,
					HtmlWriter.GetLevelStyle(level)
				})).AppendLine();
			}
			if (!string.IsNullOrEmpty(supplementalStyle))
			{
				stringBuilder.AppendFormat(fraD.xraI.qESJ(320274), fraD.xraI.qESJ(90136), supplementalStyle);
			}
			return hUM.aUs.E2qD(this.Output.ToString(), text, stringBuilder.ToString(), 0);
		}

		/// <summary>
		/// Zero or negative levels give the base style. For example, level 2 replaces each
		/// occurrence of the fixed substring in the base style with a separator, "2" and that same
		/// substring.
		/// </summary>
		public static string GetLevelStyle(int level)
		{
			if (level <= 0)
			{
				return fraD.xraI.qESJ(264554);
			}
			return fraD.xraI.qESJ(264554).Replace(fraD.xraI.qESJ(72074), fraD.xraI.qESJ(68370) + level.ToString() + fraD.xraI.qESJ(72074));
		}
	}
}
