/*
 * Runs an interactive spelling check over the text of the current diagram, one piece of text at a
 * time. It gathers the objects (selection first, then the rest by position, expanded with their
 * children) and turns each into text blurbs: rich text, name label, annotation fields, and finally
 * the page notes. NextTextBlurb and NextMistake move a cursor over these blurbs and the checker's
 * mistakes; the button handlers act on the current mistake and then call NextMistake again.
 * Replace writes fixes back into the model. It logs each fix so AdjustOffset can shift later
 * mistake offsets within the same blurb.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Quaratia.Client.SpellCheck;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace NrCD
{
	/// <summary>
	/// A spelling dialog that is driven entirely by the host set through WrR9, which must be
	/// assigned before the check starts.
	/// </summary>
	public class WrC7: CNUY.lNUB
	{
		private oOIL.zOIq incorrectSpellingAddButton;
		private oOIL.zOIq incorrectSpellingCloseButton;
		private oOIL.zOIq incorrectSpellingIgnoreAllButton;
		private oOIL.zOIq incorrectSpellingIgnoreButton;
		private oOIL.zOIq incorrectSpellingChangeAllButton;
		private oOIL.zOIq incorrectSpellingChangeButton;
		private nUd5.yUdP incorrectSpellingChangeToLabel;
		private KUQl.PUQK incorrectSpellingReplaceTextBox;
		private readonly krDB.orDi spellChecker;
		private CU60.GU6n<nUd5.yUdP> incorrectSpellingSuggestionsList;
		private nUd5.yUdP incorrectSpellingSuggestionsLabel;
		private jUo0.bUoe incorrectSpellingContextTextBox;
		private nUd5.yUdP incorrectSpellingWordDescriptionLabel;
		/// <summary>
		/// Set to true when the enumeration is exhausted or there is no editor. It is reset to
		/// false each time a new blurb is shown.
		/// </summary>
		private bool checkFinished;
		/// <summary>
		/// A lazy enumerator over EnumerateTextBlurbs. Its Current is the blurb under check and the
		/// one that AdjustOffset and Replace compare against.
		/// </summary>
		private IEnumerator<TextBlurb> textBlurbs;
		/// <summary>
		/// The current blurb's text with every fix made so far applied, so offsets into it must go
		/// through AdjustOffset.
		/// </summary>
		private string currentText;
		private List<hrDO.nrDU> mistakes;
		/// <summary>
		/// Index into mistakes of the one on screen. It starts at -1 so that the first increment in
		/// NextMistake lands on 0.
		/// </summary>
		private int mistakeIndex;
		private int spellCheckCount;
		/// <summary>
		/// Grows across all blurbs. AdjustOffset only reads the trailing run that belongs to the
		/// current blurb, so older entries do not affect later blurbs.
		/// </summary>
		private readonly List<Replacement> replacements;
		private Aj4.mj5 host;

		public bool ArRq()
		{
			return checkFinished;
		}

		private void SetCheckFinished(bool value)
		{
			checkFinished = value;
		}

		private Aj4.mj5 GetHost()
		{
			return host;
		}

		public void WrR9(Aj4.mj5 value)
		{
			host = value;
		}

		private void SortByLocation(List<eI6b.FI6j> objects)
		{
			// Orders by Y first and by X only on a tie. For example, (10,5) and (3,5) tie on Y, so
			// X gives 10-3>0 and (3,5) comes first.
			objects.Sort(delegate (eI6b.FI6j obj1, eI6b.FI6j obj2)
			{
				double deltaY = obj1.Location.Y - obj2.Location.Y;
				double deltaX = obj1.Location.X - obj2.Location.X;
				if (deltaY != 0d)
					return deltaY < 0d ? -1 : 1;
				if (deltaX != 0d)
					return deltaX < 0d ? -1 : 1;
				return 0;
			});
		}

		private IEnumerable<eI6b.FI6j> EnumerateDiagramObjects()
		{
			// Filled as the selection loop runs. The filter below runs only after that loop
			// finishes, so every selected object is already in the set and none is returned twice.
			zVPW.PVPe<eI6b.FI6j> selection = new zVPW.PVPe<eI6b.FI6j>();
			foreach (eI6b.FI6j selected in GetHost().Editor.Selection)
			{
				selection.Add(selected);
				yield return selected;
			}

			List<eI6b.FI6j> objects = new List<eI6b.FI6j>(GetHost().Editor.Diagram.DiagramObjects);
			SortByLocation(objects);
			foreach (eI6b.FI6j diagramObject in eVaz.mVap.CVkx<eI6b.FI6j>(objects, obj => !selection.Contains(obj)))
			{
				yield return diagramObject;
			}
		}

		private void AddWithChildren(eI6b.FI6j diagramObject, List<eI6b.FI6j> result)
		{
			// A vector shape with a reference page or folder is skipped together with all its
			// children.
			VectorShape vectorShape = diagramObject as VectorShape;
			if (vectorShape != null && vectorShape.HasReferencePageOrFolder)
				return;

			result.Add(diagramObject);
			IDiagramObjectContainer container = diagramObject as IDiagramObjectContainer;
			if (container != null)
			{
				foreach (eI6b.FI6j child in container.DiagramObjects)
				{
					AddWithChildren(child, result);
				}
				// Containers return here, so the DynamicPanel branch is reached only for objects
				// that are not containers.
				return;
			}

			DynamicPanel panel = diagramObject as DynamicPanel;
			if (panel != null)
			{
				foreach (SyMy.ByMI panelDiagram in panel.PanelDiagrams)
					foreach (eI6b.FI6j child in panelDiagram.DiagramObjects)
					{
						AddWithChildren(child, result);
					}
			}
		}

		private IEnumerable<eI6b.FI6j> ExpandDiagramObjects(IEnumerable<eI6b.FI6j> diagramObjects)
		{
			// Built eagerly: the whole expanded list exists before the first blurb is yielded.
			List<eI6b.FI6j> result = new List<eI6b.FI6j>();
			foreach (eI6b.FI6j diagramObject in diagramObjects)
			{
				AddWithChildren(diagramObject, result);
			}
			return result;
		}

		private void OnStartSpellCheck(object sender, EventArgs e)
		{
			if (GetHost().Editor != null)
				StartSpellCheck();
			else
				SetCheckFinished(true);

			// Also true when StartSpellCheck found no blurbs, because NextTextBlurb sets the flag
			// before returning.
			if (ArRq())
				TNUd().Modal = false;
		}

		private IEnumerable<TextBlurb> EnumerateTextBlurbs()
		{
			IEnumerable<eI6b.FI6j> diagramObjects = ExpandDiagramObjects(EnumerateDiagramObjects());
			foreach (eI6b.FI6j diagramObject in diagramObjects)
			{
				c17M.P17A attributedString = diagramObject.AttributedString;
				// Only objects for which F1aw accepts the attributed string give a TextObject
				// blurb. Every object still yields a Label blurb from its Name.
				if (X1aG.H1a3.F1aw(attributedString))
				{
					TextBlurb textBlurb = new TextBlurb();
					textBlurb.Owner = diagramObject;
					textBlurb.Type = TextBlurbType.TextObject;
					textBlurb.Text = attributedString.Text;
					yield return textBlurb;
				}

				TextBlurb labelBlurb = new TextBlurb();
				labelBlurb.Owner = diagramObject;
				labelBlurb.Type = TextBlurbType.Label;
				labelBlurb.Text = diagramObject.Name;
				yield return labelBlurb;

				if (diagramObject.CL6H())
				{
					foreach (mIKp.QIK2 annotation in diagramObject.wIJ2())
					{
						foreach (aAHd.DAHt field in annotation.fIl3().hA9p())
						{
							string fieldText = annotation.GIlc(field.Name);
							TextBlurb fieldBlurb = new TextBlurb();
							fieldBlurb.Owner = diagramObject;
							fieldBlurb.Type = TextBlurbType.AnnotationField;
							// Stores the field and the annotation under the same keys that Replace
							// uses to read them back when writing a fix.
							fieldBlurb.Properties[lLQ0.ELQe.ULf1(34432)] = field;
							fieldBlurb.Properties[lLQ0.ELQe.ULf1(34462)] = annotation;
							fieldBlurb.Text = fieldText;
							yield return fieldBlurb;
						}
					}
				}
			}

			// Page notes come last. They are skipped when the diagram is an HyA8.lyA4 or when
			// FORD() is not a gyUo page.
			oyUQ.gyUo page = GetHost().Editor.Diagram.FORD() as oyUQ.gyUo;
			if (GetHost().Editor.Diagram is HyA8.lyA4)
				yield break;
			if (page == null)
				yield break;

			mIKp.QIK2 pageNotes = page.Annotation;
			foreach (aAHd.DAHt field in pageNotes.fIl3().hA9p())
			{
				TextBlurb notesBlurb = new TextBlurb();
				// The owner here is the diagram, not an object, so NextTextBlurb does not select
				// anything for page notes.
				notesBlurb.Owner = GetHost().Editor.Diagram;
				notesBlurb.Type = TextBlurbType.PageNotes;
				notesBlurb.Properties[lLQ0.ELQe.ULf1(34432)] = field;
				notesBlurb.Properties[lLQ0.ELQe.ULf1(67748)] = page;
				notesBlurb.Text = pageNotes.GIlc(field.Name);
				yield return notesBlurb;
			}
		}

		private void StartSpellCheck()
		{
			textBlurbs = EnumerateTextBlurbs().GetEnumerator();
			// frDG is called before the first blurb is checked.
			spellChecker.frDG();
			NextTextBlurb();
		}

		private void OnDialogEvent(object sender, EventArgs e)
		{
		}

		private void NextTextBlurb()
		{
			// End of the text: it shows a message box, then cancels the dialog.
			if (!textBlurbs.MoveNext())
			{
				SetCheckFinished(true);
				B12G.C123.O127().aL26(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67680)), AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67726)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Asterisk);
				TNUd().Cancel();
				return;
			}

			SetCheckFinished(false);
			TextBlurb blurb = textBlurbs.Current;
			// Selects the owning object so that its text can be seen while it is checked.
			if (blurb.Owner is eI6b.FI6j diagramObject)
				GetHost().Editor.HcM2(diagramObject, false, true);

			if (blurb.Type == TextBlurbType.PageNotes)
			{
				GetHost().Editor.Client.qLnu().ShowPageNotesEditor.Info.Value = true;
				GetHost().Editor.Client.qLnu().SetCurrentNotesView.Info.Value = blurb.Properties[lLQ0.ELQe.ULf1(34432)];
			}

			if (blurb.Type == TextBlurbType.AnnotationField)
			{
				GetHost().Client.qLnu().ShowAnnotationsEditor.Info.Value = true;
				aAHd.DAHt field = (aAHd.DAHt)blurb.Properties[lLQ0.ELQe.ULf1(34432)];
				// Calls WLnP(null) when MLn6() is set and UA9U rejects this blurb's field.
				if (GetHost().Client.MLn6() != null && !GetHost().Client.MLn6().UA9U(field))
					GetHost().Client.WLnP(null);
			}

			currentText = blurb.Text;
			incorrectSpellingContextTextBox.Text = currentText;
			incorrectSpellingSuggestionsList.gU6a();
			// spellCheckCount is filled by the call but is not read elsewhere in this class.
			mistakes = new List<hrDO.nrDU>(spellChecker.SpellCheck(currentText, out spellCheckCount));
			mistakeIndex = -1;
			NextMistake();
		}

		private void NextMistake()
		{
			// Recursive. Skipped and auto-replaced mistakes call back into NextMistake, and
			// running past the last one moves on to the next blurb.
			mistakeIndex = mistakeIndex + 1;
			if (mistakeIndex >= mistakes.Count)
			{
				NextTextBlurb();
				return;
			}

			hrDO.nrDU mistake = mistakes[mistakeIndex];
			if (spellChecker.MrDw(mistake.urDs()))
			{
				NextMistake();
				return;
			}

			// A replacement returned by krDt is applied without showing anything.
			if (spellChecker.krDt(mistake.urDs(), out string autoReplacement))
			{
				Replace(autoReplacement);
				NextMistake();
				return;
			}

			// The checker's offset refers to the text before any fixes, so it is moved by the
			// length changes of fixes already made in this blurb.
			int offset = AdjustOffset(mistake.srDM());
			SpellingErrorType errorType = mistake.ErrorType;
			if (errorType == default(SpellingErrorType))
			{
				// ShowMistake clears the suggestion list, so it must run before zUP4 fills it.
				ShowMistake(currentText, mistake.urDs(), offset);
				incorrectSpellingIgnoreAllButton.nO94(true);
				incorrectSpellingAddButton.nO94(true);
				incorrectSpellingSuggestionsList.zUP4(spellChecker.crDY(mistake.urDs()));
				// Selection is first reset to -1. Index 0 is chosen only when yV7Q reports on the
				// items, and each item then gets OnSuggestionActivated.
				incorrectSpellingSuggestionsList.EUPH(-1);
				if (eVaz.mVap.yV7Q<nUd5.yUdP>(incorrectSpellingSuggestionsList.Items))
				{
					incorrectSpellingSuggestionsList.EUPH(0);
					foreach (nUd5.yUdP item in incorrectSpellingSuggestionsList.Items)
					{
						item.NOTg(new EventHandler<q1JU.P1J1>(OnSuggestionActivated));
					}
				}
			}
			else if (errorType == SpellingErrorType.DoubledWord)
			{
				ShowMistake(currentText, mistake.urDs(), offset);
				// For a doubled word, Ignore All, Change All and Add are disabled and no
				// suggestions are loaded. The default branch re-enables Ignore All and Add, but
				// Change All comes back only through OnReplaceTextChanged.
				incorrectSpellingIgnoreAllButton.nO94(false);
				incorrectSpellingChangeAllButton.nO94(false);
				incorrectSpellingAddButton.nO94(false);
			}
		}

		private void OnAddClick(object sender, EventArgs e)
		{
			spellChecker.HrDE(mistakes[mistakeIndex].urDs());
			NextMistake();
		}

		private void OnCloseClick(object sender, EventArgs e)
		{
			TNUd().Cancel();
		}

		private void OnIgnoreAllClick(object sender, EventArgs e)
		{
			spellChecker.Ignore(mistakes[mistakeIndex].urDs());
			NextMistake();
		}

		private void OnIgnoreClick(object sender, EventArgs e)
		{
			NextMistake();
		}

		private void OnChangeAllClick(object sender, EventArgs e)
		{
			string replaceWord = incorrectSpellingReplaceTextBox.Text;
			Replace(replaceWord);
			// Hands the word and its replacement pair to the checker through crD3 after fixing the
			// current spot.
			spellChecker.crD3(mistakes[mistakeIndex].urDs(), replaceWord);
			NextMistake();
		}

		private void OnChangeClick(object sender, EventArgs e)
		{
			string replaceWord = incorrectSpellingReplaceTextBox.Text;
			Replace(replaceWord);
			NextMistake();
		}

		private void OnDialogClosing(object sender, O155.J15P e)
		{
			HideDialog();
		}

		private void OnSuggestionActivated(object sender, EventArgs e)
		{
			OnChangeClick(sender, e);
		}

		private void OnSuggestionSelected(object sender, EventArgs e)
		{
			// Copies the chosen suggestion into the replace box only while an index (KUP9) of 0 or
			// more is selected.
			if (incorrectSpellingSuggestionsList.KUP9() >= 0)
				incorrectSpellingReplaceTextBox.Text = incorrectSpellingSuggestionsList.FUPi().Text;
		}

		private void OnReplaceTextChanged(object sender, EventArgs e)
		{
			// Change and Change All are enabled only when the replace box has text.
			bool hasReplacement = EVXj.StringExtensions.IsNotNullOrEmpty(incorrectSpellingReplaceTextBox.Text);
			incorrectSpellingChangeButton.nO94(hasReplacement);
			incorrectSpellingChangeAllButton.nO94(hasReplacement);
		}

		private void HideDialog()
		{
			Visible = false;
			XOFN.YOFg focusTarget = vO9I();
			if (focusTarget != null)
				focusTarget.Focus();
		}

		private int AdjustOffset(int offset)
		{
			int shift = 0;
			// Walks back from the newest fix and stops at the first one from another blurb. For
			// example, "alot"→"a lot" earlier in this blurb gives +1, so a later mistake at offset
			// 10 maps to 11. Every trailing fix for the blurb counts, whatever its position.
			for (int index = replacements.Count - 1; index >= 0; index--)
			{
				Replacement replacement = replacements[index];
				// Compares by reference, since TextBlurb is a class and the comparison operator is
				// not overloaded.
				if (replacement.Blurb != textBlurbs.Current)
					break;
				shift = shift + (replacement.NewWord.Length - replacement.Mistake.urDs().Length);
			}
			return offset + shift;
		}

		private void Replace(string replaceWord)
		{
			TextBlurb blurb = textBlurbs.Current;
			hrDO.nrDU mistake = mistakes[mistakeIndex];
			// Keeps an initial capital: for "Teh", the replacement "the" becomes "The" using the
			// current UI culture.
			if (char.IsUpper(mistake.urDs(), 0))
				replaceWord = replaceWord.Substring(0, 1).ToUpper(CultureInfo.CurrentUICulture) + replaceWord.Substring(1);

			int offset = AdjustOffset(mistake.srDM());
			string newText = currentText.Substring(0, offset) + replaceWord;
			int end = offset + mistake.urDs().Length;
			// When the mistake ends the text, there is no tail to append.
			if (end < currentText.Length)
				newText = newText + currentText.Substring(end);
			currentText = newText;
			incorrectSpellingContextTextBox.Text = newText;

			Replacement replacement = default(Replacement);
			replacement.Blurb = blurb;
			replacement.Mistake = mistake;
			replacement.NewWord = replaceWord;
			// Recorded before the model is changed, so later mistakes in this blurb are shifted by
			// AdjustOffset.
			replacements.Add(replacement);

			switch (blurb.Type)
			{
				case TextBlurbType.TextObject:
				{
					eI6b.FI6j diagramObject = (eI6b.FI6j)blurb.Owner;
					diagramObject.CIPQ(offset, mistake.urDs().Length, replaceWord);
					diagramObject.FORD().RL6h(true);
					GetHost().Editor.Client.DLnw();
					break;
				}
				case TextBlurbType.AnnotationField:
				{
					aAHd.DAHt field = (aAHd.DAHt)blurb.Properties[lLQ0.ELQe.ULf1(34432)];
					mIKp.QIK2 annotation = (mIKp.QIK2)blurb.Properties[lLQ0.ELQe.ULf1(34462)];
					c17M.P17A fieldValue = annotation.AIlN(field.Name).t170();
					fieldValue.M17l(offset, mistake.urDs().Length, replaceWord);
					annotation.TIlg(field.Name, fieldValue);
					GetHost().Editor.HcM2(null, false, true);
					GetHost().Editor.HcM2((eI6b.FI6j)blurb.Owner, false, true);
					break;
				}
				case TextBlurbType.Label:
				{
					eI6b.FI6j diagramObject = (eI6b.FI6j)blurb.Owner;
					// A label is replaced as a whole string: Name becomes the full corrected text.
					diagramObject.Name = newText;
					// HcM2 is called with null and then with the owner, as in the annotation case.
					GetHost().Editor.HcM2(null, false, true);
					GetHost().Editor.HcM2(diagramObject, false, true);
					break;
				}
				case TextBlurbType.PageNotes:
				{
					oyUQ.gyUo page = (oyUQ.gyUo)blurb.Properties[lLQ0.ELQe.ULf1(67748)];
					aAHd.DAHt field = (aAHd.DAHt)blurb.Properties[lLQ0.ELQe.ULf1(34432)];
					c17M.P17A notes = page.Annotation.AIlN(field.Name).t170();
					notes.M17l(offset, mistake.urDs().Length, replaceWord);
					page.Annotation.TIlg(field.Name, notes);
					break;
				}
			}
		}

		/// <summary>
		/// Builds the controls and nests them into grids: the word context, replace panel and
		/// suggestions go into one grid, and the buttons into another with an empty spacer before
		/// Close. The Change button ends up enabled unconditionally, and Change All copies its
		/// state. The dialog closing event is wired to HideDialog.
		/// </summary>
		private void InitializeComponent()
		{
			cOFv(true);
			incorrectSpellingSuggestionsList = new CU60.GU6n<nUd5.yUdP>(null);
			incorrectSpellingSuggestionsList.jFry(true);
			double listHeight = 105d;
			Height = listHeight;
			incorrectSpellingSuggestionsList.EO9n(listHeight);
			incorrectSpellingSuggestionsList.PU5m(new EventHandler(OnSuggestionSelected));

			incorrectSpellingReplaceTextBox = new KUQl.PUQK();
			incorrectSpellingReplaceTextBox.VUvY(ControlSize.Regular);
			incorrectSpellingReplaceTextBox.FUv8(new EventHandler(OnReplaceTextChanged));

			incorrectSpellingChangeToLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			incorrectSpellingChangeToLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67778));

			incorrectSpellingSuggestionsLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			incorrectSpellingSuggestionsLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67808));

			incorrectSpellingIgnoreButton = new oOIL.zOIq();
			incorrectSpellingIgnoreButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67836));
			incorrectSpellingIgnoreButton.GOLJ(new EventHandler<b14t.c14w>(OnIgnoreClick));

			incorrectSpellingChangeButton = new oOIL.zOIq();
			incorrectSpellingChangeButton.nO94(EVXj.StringExtensions.IsNotNullOrEmpty(incorrectSpellingReplaceTextBox.Text));
			incorrectSpellingChangeButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(26998));
			incorrectSpellingChangeButton.GOLJ(new EventHandler<b14t.c14w>(OnChangeClick));
			incorrectSpellingChangeButton.nO94(true);

			incorrectSpellingChangeAllButton = new oOIL.zOIq();
			incorrectSpellingChangeAllButton.nO94(incorrectSpellingChangeButton.CO95());
			incorrectSpellingChangeAllButton.UO9S(true);
			incorrectSpellingChangeAllButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67852));
			incorrectSpellingChangeAllButton.GOLJ(new EventHandler<b14t.c14w>(OnChangeAllClick));

			incorrectSpellingIgnoreAllButton = new oOIL.zOIq();
			incorrectSpellingIgnoreAllButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67878));
			incorrectSpellingIgnoreAllButton.GOLJ(new EventHandler<b14t.c14w>(OnIgnoreAllClick));

			incorrectSpellingCloseButton = new oOIL.zOIq();
			incorrectSpellingCloseButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67902));
			incorrectSpellingCloseButton.GOLJ(new EventHandler<b14t.c14w>(OnCloseClick));

			incorrectSpellingContextTextBox = new jUo0.bUoe();
			incorrectSpellingContextTextBox.ReadOnly = true;

			incorrectSpellingWordDescriptionLabel = new nUd5.yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
			incorrectSpellingWordDescriptionLabel.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(67918));

			incorrectSpellingAddButton = new oOIL.zOIq();
			incorrectSpellingAddButton.Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738));
			incorrectSpellingAddButton.GOLJ(new EventHandler<b14t.c14w>(OnAddClick));

			TNUd().FixedSize = new global::Geometry.Size2D(450d, 363d);

			WUWq.GridDefinition rootGrid = new WUWq.GridDefinition();
			rootGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI });
			rootGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy });
			rootGrid.PUWJ(15d);

			WUWq.GridDefinition contentGrid = new WUWq.GridDefinition();
			contentGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.PUWI, iU02.GridSize.VUWy, iU02.GridSize.VUWy });
			contentGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			contentGrid.KO99(new BAW8.BoundingBox(0d, 0d, 0d, 0d));
			contentGrid.EUW5(CNUY.lNUB.pNU6);

			WUWq.GridDefinition wordGrid = new WUWq.GridDefinition();
			wordGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.PUWI });
			wordGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			wordGrid.pUWp(CNUY.lNUB.pNU6);

			WUWq.GridDefinition buttonGrid = new WUWq.GridDefinition();
			buttonGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.PUWI, iU02.GridSize.VUWy });
			buttonGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy });
			buttonGrid.pUWp(CNUY.lNUB.pNU6);
			buttonGrid.KO99(new BAW8.BoundingBox(0d, 25d, 0d, 0d));

			hOM0.wOMe replacePanel = new hOM0.wOMe(true, 0d, true, default(IEnumerable<XOFN.YOFg>));
			replacePanel.Vertical = true;
			replacePanel.IOM4(CNUY.lNUB.pNU6);

			WUWq.GridDefinition suggestionsGrid = new WUWq.GridDefinition();
			suggestionsGrid.bUWD(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.VUWy });
			suggestionsGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.PUWI });
			suggestionsGrid.pUWp(CNUY.lNUB.pNU6);

			wordGrid.WOFX(new XOFN.YOFg[] { incorrectSpellingWordDescriptionLabel, incorrectSpellingContextTextBox });
			buttonGrid.WOFX(new XOFN.YOFg[] { incorrectSpellingIgnoreButton, incorrectSpellingIgnoreAllButton, incorrectSpellingAddButton, incorrectSpellingChangeButton, incorrectSpellingChangeAllButton, new XOFN.YOFg(), incorrectSpellingCloseButton });
			replacePanel.WOFX(new XOFN.YOFg[] { incorrectSpellingChangeToLabel, incorrectSpellingReplaceTextBox });
			suggestionsGrid.WOFX(new XOFN.YOFg[] { incorrectSpellingSuggestionsLabel, incorrectSpellingSuggestionsList });
			contentGrid.WOFX(new XOFN.YOFg[] { wordGrid, replacePanel, suggestionsGrid });
			rootGrid.WOFX(new XOFN.YOFg[] { contentGrid, buttonGrid });
			Content = rootGrid;

			TNUd().Title = lLQ0.ELQe.ULf1(67960);
			TNUd().CNAt(new EventHandler<O155.J15P>(OnDialogClosing));
			TNUd().Shown += new EventHandler(OnDialogEvent);
			rOFn();
			bOFW();
		}

		private void ShowMistake(string text, string word, int offset)
		{
			// cNUw runs only when the dialog is hidden, before focus moves to it.
			if (!Visible)
				cNUw();
			Focus();

			if (word.Length > 0)
			{
				// The text is split into three runs: before the word, the word in the mistake
				// style, and the rest. For "a wrod here" with offset 2, these are "a ", "wrod" and
				// " here".
				iO8F.FilledTextStyle mistakeStyle = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(67986), false);
				mistakeStyle.ForeGroundFill = KABK.fABu.nAwY().PAB2();
				iO8F.FilledTextStyle textStyle = new iO8F.FilledTextStyle(lLQ0.ELQe.ULf1(68006), false);
				textStyle.ForeGroundFill = gUig.yUir.zUBD().PrimaryTextColor.PAB2();
				c17M.P17A attributedText = new c17M.P17A(new M1kH.V1k9[]
				{
					new M1kH.V1k9(new Y1ko.g1kh[]
					{
						new Y1ko.g1kh(text.Substring(0, offset), textStyle),
						new Y1ko.g1kh(word, mistakeStyle),
						new Y1ko.g1kh(text.Substring(offset + word.Length), textStyle)
					}, default(global::Contracts.ITypefaceSource))
				});
				incorrectSpellingContextTextBox.AttributedString = attributedText;
				incorrectSpellingContextTextBox.Select(offset, word.Length);
				incorrectSpellingContextTextBox.sUoK();
				incorrectSpellingContextTextBox.Focus();
			}
			else
			{
				// An empty word has no span to highlight.
				incorrectSpellingContextTextBox.Text = incorrectSpellingContextTextBox.Text + text;
			}

			incorrectSpellingSuggestionsList.gU6a();
			incorrectSpellingReplaceTextBox.Text = string.Empty;
			incorrectSpellingReplaceTextBox.Focus();
		}

		protected internal override void OL0r(S18i.p18b e)
		{
			// Enter is handled only when L18v() is false. A focused button is pressed, a focused
			// suggestion list acts as Change, and any other focus skips to the next mistake. The
			// event is then marked handled.
			if (!e.L18v() && e.Q18m() == AxKeys.Enter)
			{
				XOFN.YOFg focused = Host.FocusedControl;
				if (focused is oOIL.zOIq button)
					button.POLP();
				else if (ReferenceEquals(focused, incorrectSpellingSuggestionsList))
					incorrectSpellingChangeButton.POLP();
				else
					NextMistake();
				e.J18n(true);
			}

			base.OL0r(e);
		}

		private class TextBlurb
		{
			/// <summary>
			/// Keyed by string. The entries depend on Type: the field for AnnotationField and
			/// PageNotes, the annotation for AnnotationField, and the page for PageNotes.
			/// </summary>
			public readonly SortedDictionary<string, object> Properties = new SortedDictionary<string, object>();

			public TextBlurbType Type { get; set; }

			/// <summary>
			/// A diagram object for every type except PageNotes, where it is the diagram itself.
			/// </summary>
			public wORE.RORG Owner { get; set; }

			public string Text { get; set; }
		}

		private enum TextBlurbType
		{
			TextObject = 0,
			AnnotationField = 1,
			Label = 2,
			PageNotes = 3,
		}

		/// <summary>
		/// One applied fix, kept so that AdjustOffset can compute the length change of the new word
		/// against the misspelled word.
		/// </summary>
		private struct Replacement
		{
			public TextBlurb Blurb;
			public hrDO.nrDU Mistake;
			public string NewWord;
		}
	}
}
