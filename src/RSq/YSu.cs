/*
 * Runs an interactive spell check over a diagram's text, one piece at a time. GetTextBlurbs lazily
 * yields blurbs for each object's text, name and annotation fields, then for the page's note
 * fields. Selected objects come first and the rest follow in position order, with containers and
 * panels expanded. CheckNextBlurb pulls the next blurb and checks it, and ShowNextError walks that
 * blurb's errors, skipping, auto-replacing or showing each one. Button and key handlers settle the
 * shown error and call ShowNextError again, which moves to the next blurb once the errors run out.
 * Replace edits the working text, writes the change back to its source and records it so
 * AdjustPosition can shift later offsets.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Quaratia.Client.SpellCheck;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace RSq
{
    public class YSu : mEc.hEL
    {
        private sWC.MWO addToDictionaryButton;
        private sWC.MWO closeButton;
        private sWC.MWO ignoreAllButton;
        private sWC.MWO ignoreOnceButton;
        private sWC.MWO changeAllButton;
        private sWC.MWO changeButton;
        private eCr.MCy changeToLabel;
        private nCs.HCP changeToTextBox;
        private readonly fSo.kS8 spellChecker;
        private f21.ListWidget<eCr.MCy> suggestionsList;
        private eCr.MCy suggestionsLabel;
        private mCA.jCg contextTextBox;
        private eCr.MCy notInDictionaryLabel;
        /// <summary>
        /// Set true when OnOpened finds no editor or when CheckNextBlurb runs out of blurbs, and
        /// set false each time a new blurb is taken.
        /// </summary>
        private bool isFinished;
        /// <summary>
        /// Lazy enumerator over GetTextBlurbs; its Current is the blurb under check and the
        /// reference AdjustPosition compares recorded replacements against.
        /// </summary>
        private IEnumerator<TextBlurb> textBlurbs;
        /// <summary>
        /// Working copy of the current blurb's text, rewritten by every Replace so later
        /// replacements see earlier ones.
        /// </summary>
        private string currentText;
        /// <summary>
        /// Errors reported for the current blurb, with start offsets measured in the blurb's
        /// original text, not in currentText after replacements.
        /// </summary>
        private List<ESa.SpellingError> currentErrors;
        /// <summary>
        /// Index into currentErrors of the error on screen; it is -1 between loading a blurb and
        /// the first ShowNextError, which increments before reading.
        /// </summary>
        private int errorIndex;
        private int checkedLength;
        /// <summary>
        /// Every replacement made during the check, in order; entries for one blurb are contiguous
        /// at the end while that blurb is current.
        /// </summary>
        private readonly List<Replacement> replacements;
        private BNr.nNy context;

        public bool IsFinished
        {
            get { return isFinished; }
            private set { isFinished = value; }
        }

        /// <summary>
        /// Must be set before the window opens, because OnOpened and every later step read
        /// Context.Editor or Context.Client through the private getter.
        /// </summary>
        public BNr.nNy Context
        {
            private get { return context; }
            set { context = value; }
        }

        /// <summary>
        /// Sorts in place top to bottom, then left to right: Y decides first and X only breaks
        /// ties, so (10,5) comes before (0,8). Equal locations compare as 0.
        /// </summary>
        private void SortByLocation(List<FRF.sR1> A_0)
        {
            A_0.Sort((FRF.sR1 obj1, FRF.sR1 obj2) => 
            {
                if (obj1.Location.Y < obj2.Location.Y)
                {
                    return -1;
                }
                if (obj1.Location.Y > obj2.Location.Y)
                {
                    return 1;
                }
                if (obj1.Location.X < obj2.Location.X)
                {
                    return -1;
                }
                if (obj1.Location.X > obj2.Location.X)
                {
                    return 1;
                }
                return 0;
            });
        }

        /// <summary>
        /// Lazily yields the editor's current selection first, then all top-level diagram objects
        /// sorted by location, leaving out any already yielded. The set is filled during the first
        /// loop and, because the enumeration is lazy, it is complete before the second loop filters
        /// against it.
        /// </summary>
        private IEnumerable<FRF.sR1> GetOrderedObjects()
        {
            BGc.IGt<FRF.sR1> selection = new BGc.IGt<FRF.sR1>();
            foreach (FRF.sR1 selected in this.Context.Editor.lG03())
            {
                selection.Add(selected);
                yield return selected;
            }
            List<FRF.sR1> objects = new List<FRF.sR1>(this.Context.Editor.Diagram.DiagramObjects);
            this.SortByLocation(objects);
            foreach (FRF.sR1 obj in objects.Where(obj => !selection.Contains(obj)))
            {
                yield return obj;
            }
        }

        /// <summary>
        /// Depth-first, pre-order collection: an object is added before its children. A VectorShape
        /// with HasReferencePageOrFolder is dropped together with anything beneath it. Containers
        /// return early, so the DynamicPanel branch runs only for objects that are not
        /// IDiagramObjectContainer.
        /// </summary>
        private void CollectObjects(FRF.sR1 A_0, List<FRF.sR1> A_1)
        {
            VectorShape vectorShape = A_0 as VectorShape;
            if (vectorShape != null && vectorShape.HasReferencePageOrFolder)
            {
                return;
            }
            A_1.Add(A_0);
            IDiagramObjectContainer diagramObjectContainer = A_0 as IDiagramObjectContainer;
            if (diagramObjectContainer != null)
            {
                foreach (FRF.sR1 item in diagramObjectContainer.DiagramObjects)
                {
                    this.CollectObjects(item, A_1);
                }
                return;
            }
            DynamicPanel dynamicPanel = A_0 as DynamicPanel;
            if (dynamicPanel != null)
            {
                foreach (EIy.G9z panelDiagram in dynamicPanel.PanelDiagrams)
                {
                    foreach (FRF.sR1 item2 in panelDiagram.DiagramObjects)
                    {
                        this.CollectObjects(item2, A_1);
                    }
                }
            }
        }

        /// <summary>
        /// Consumes the whole ordered sequence eagerly, so the object list is fixed once the first
        /// blurb is requested.
        /// </summary>
        private IEnumerable<FRF.sR1> FlattenObjects(IEnumerable<FRF.sR1> A_0)
        {
            List<FRF.sR1> list = new List<FRF.sR1>();
            foreach (FRF.sR1 item in A_0)
            {
                this.CollectObjects(item, list);
            }
            return list;
        }

        /// <summary>
        /// A missing editor ends the check without starting it. StartCheck can also finish
        /// immediately when there are no blurbs, so IsFinished is tested after either path, and
        /// I70d(false) is then passed to the host.
        /// </summary>
        private void OnOpened(object A_0, EventArgs A_1)
        {
            if (this.Context.Editor == null)
            {
                this.IsFinished = true;
            }
            else
            {
                this.StartCheck();
            }
            if (this.IsFinished)
            {
                this.D7NI().I70d(false);
            }
        }

        /// <summary>
        /// For each flattened object, yields a text blurb only when its attributed string is not
        /// blank, and a name blurb every time, even for an empty name. Annotation field blurbs
        /// follow only when TFiH() is true. The key from qESJ(35214) stores the field, and the key
        /// from qESJ(35244) stores the annotation, for Replace to read back.
        /// </summary>
        private IEnumerable<TextBlurb> GetTextBlurbs()
        {
            foreach (FRF.sR1 obj in this.FlattenObjects(this.GetOrderedObjects()))
            {
                P5x.t5b attributedString = obj.AttributedString;
                if (aFR.InlineExtensions.IsNotBlank(attributedString))
                {
                    TextBlurb textBlurb = new TextBlurb();
                    textBlurb.Target = obj;
                    textBlurb.Type = TextBlurbType.TextObject;
                    textBlurb.Text = attributedString.Text;
                    yield return textBlurb;
                }
                TextBlurb labelBlurb = new TextBlurb();
                labelBlurb.Target = obj;
                labelBlurb.Type = TextBlurbType.Label;
                labelBlurb.Text = obj.Name;
                yield return labelBlurb;
                if (!obj.TFiH())
                {
                    continue;
                }
                foreach (AnnotationModel.Annotation annotation in obj.Ngge())
                {
                    foreach (DocumentDataNames.PropertyNameData field in annotation.GetFieldSet().bn6t())
                    {
                        string value = annotation.GetText(field.Name);
                        TextBlurb fieldBlurb = new TextBlurb();
                        fieldBlurb.Target = obj;
                        fieldBlurb.Type = TextBlurbType.AnnotationField;
                        fieldBlurb.Properties[fraD.xraI.qESJ(35214)] = field;
                        fieldBlurb.Properties[fraD.xraI.qESJ(35244)] = annotation;
                        fieldBlurb.Text = value;
                        yield return fieldBlurb;
                    }
                }
            }
            // Page notes come last and are skipped when the diagram is an E9l.U9j or TngZ() does
            // not return an E92.f9C. Their target is the diagram itself, so CheckNextBlurb does
            // not select anything for them.
            E92.f9C page = this.Context.Editor.Diagram.TngZ() as E92.f9C;
            if (this.Context.Editor.Diagram is E9l.U9j || page == null)
            {
                yield break;
            }
            AnnotationModel.Annotation notes = page.Annotation;
            foreach (DocumentDataNames.PropertyNameData field in notes.GetFieldSet().bn6t())
            {
                TextBlurb notesBlurb = new TextBlurb();
                notesBlurb.Target = this.Context.Editor.Diagram;
                notesBlurb.Type = TextBlurbType.PageNotes;
                notesBlurb.Properties[fraD.xraI.qESJ(35214)] = field;
                notesBlurb.Properties[fraD.xraI.qESJ(68444)] = page;
                notesBlurb.Text = notes.GetText(field.Name);
                yield return notesBlurb;
            }
        }

        /// <summary>
        /// The enumerator has to exist before CheckNextBlurb calls MoveNext on it. xjZn is called
        /// on the spell checker before the first blurb is checked.
        /// </summary>
        private void StartCheck()
        {
            this.textBlurbs = this.GetTextBlurbs().GetEnumerator();
            this.spellChecker.xjZn();
            this.CheckNextBlurb();
        }

        /// <summary>
        /// Registered on the host through H7Cg in BuildLayout; it does nothing.
        /// </summary>
        private void OnHostEvent(object A_0, EventArgs A_1)
        {
        }

        /// <summary>
        /// Advances to the next blurb. At the end it marks the check finished, shows an OK message
        /// box and calls d7NW on the host. Otherwise it selects the blurb's object, opens the
        /// matching notes or annotations editor, loads the text and starts the error walk.
        /// </summary>
        private void CheckNextBlurb()
        {
            if (!this.textBlurbs.MoveNext())
            {
                this.IsFinished = true;
                B7o.O78.jq5V().kFRq(DfF.nf1.i2JE(fraD.xraI.qESJ(68376)), DfF.nf1.i2JE(fraD.xraI.qESJ(68422)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Asterisk);
                this.D7NI().d7NW();
                return;
            }
            this.IsFinished = false;
            TextBlurb blurb = this.textBlurbs.Current;
            if (blurb.Target is FRF.sR1 widget)
            {
                this.Context.Editor.PGv3(widget, false, true);
            }
            if (blurb.Type == TextBlurbType.PageNotes)
            {
                this.Context.Editor.Client.KF3R().ShowPageNotesEditor.Info.Value = true;
                // The field object stored with the blurb is passed as the current notes view
                // value.
                this.Context.Editor.Client.KF3R().SetCurrentNotesView.Info.Value = blurb.Properties[fraD.xraI.qESJ(35214)];
            }
            if (blurb.Type == TextBlurbType.AnnotationField)
            {
                this.Context.Client.KF3R().ShowAnnotationsEditor.Info.Value = true;
                DocumentDataNames.PropertyNameData field = (DocumentDataNames.PropertyNameData)blurb.Properties[fraD.xraI.qESJ(35214)];
                // When UF3X() returns something and Ln6u rejects the blurb's field, vF3y(null) is
                // called on the client.
                if (this.Context.Client.UF3X() != null && !this.Context.Client.UF3X().Ln6u(field))
                {
                    this.Context.Client.vF3y(null);
                }
            }
            this.currentText = blurb.Text;
            this.contextTextBox.Text = this.currentText;
            this.suggestionsList.Clear();
            // checkedLength receives the out value of SpellCheck; only the returned errors drive
            // the walk.
            this.currentErrors = new List<ESa.SpellingError>(this.spellChecker.SpellCheck(this.currentText, out this.checkedLength));
            // Starts one before the first error, because ShowNextError increments before indexing.
            this.errorIndex = -1;
            this.ShowNextError();
        }

        /// <summary>
        /// Moves to the next error, and to the next blurb when none remain. An error passes
        /// silently when bjZI accepts its word. When ajZE yields a replacement, it is applied
        /// without showing anything. These cases recurse into the same method, so a run of skipped
        /// or auto-replaced errors is handled in one call.
        /// </summary>
        private void ShowNextError()
        {
            this.errorIndex = this.errorIndex + 1;
            if (this.errorIndex >= this.currentErrors.Count)
            {
                this.CheckNextBlurb();
                return;
            }
            ESa.SpellingError error = this.currentErrors[this.errorIndex];
            if (this.spellChecker.bjZI(error.GetWord()))
            {
                this.ShowNextError();
                return;
            }
            if (this.spellChecker.ajZE(error.GetWord(), out string replacement))
            {
                this.Replace(replacement);
                this.ShowNextError();
                return;
            }
            // Error starts refer to the blurb's original text, so they are shifted by the length
            // changes of replacements already made in this blurb.
            int position = this.AdjustPosition(error.GetStart());
            SpellingErrorType errorType = error.ErrorType;
            if (errorType == SpellingErrorType.UnknownWord)
            {
                // ShowError clears the suggestions list, so the suggestions are filled after it
                // and not before.
                this.ShowError(this.currentText, error.GetWord(), position);
                this.ignoreAllButton.VYLW(true);
                this.suggestionsList.ItemTexts = this.spellChecker.CjZq(error.GetWord());
                this.suggestionsList.SelectedIndex = -1;
                // When F2en reports items, the first suggestion is selected and each item gets
                // OnSuggestionActivated, so activating an item performs Change.
                if (FHt.jHD.F2en<eCr.MCy>(this.suggestionsList.Items))
                {
                    this.suggestionsList.SelectedIndex = 0;
                    foreach (eCr.MCy item in this.suggestionsList.Items)
                    {
                        item.DYhv(new EventHandler<K7T.C7v>(this.OnSuggestionActivated));
                    }
                }
            }
            else if (errorType == SpellingErrorType.DoubledWord)
            {
                this.ShowError(this.currentText, error.GetWord(), position);
                // A doubled word offers only ignore once, change and close; ignore all, change all
                // and add to dictionary are disabled for it.
                this.ignoreAllButton.VYLW(false);
                this.changeAllButton.VYLW(false);
                this.addToDictionaryButton.VYLW(false);
            }
        }

        /// <summary>
        /// TjZc is given the word of the error on screen before moving on.
        /// </summary>
        private void OnAddToDictionaryClick(object A_0, EventArgs A_1)
        {
            this.spellChecker.TjZc(this.currentErrors[this.errorIndex].GetWord());
            this.ShowNextError();
        }

        private void OnCloseClick(object A_0, EventArgs A_1)
        {
            this.D7NI().d7NW();
        }

        /// <summary>
        /// Ignore is given the current error's word before moving on.
        /// </summary>
        private void OnIgnoreAllClick(object A_0, EventArgs A_1)
        {
            this.spellChecker.Ignore(this.currentErrors[this.errorIndex].GetWord());
            this.ShowNextError();
        }

        private void OnIgnoreOnceClick(object A_0, EventArgs A_1)
        {
            this.ShowNextError();
        }

        /// <summary>
        /// Replaces this occurrence from the change-to box, then passes the original word and the
        /// replacement to ojZY before moving on.
        /// </summary>
        private void OnChangeAllClick(object A_0, EventArgs A_1)
        {
            string replacement = this.changeToTextBox.Text;
            this.Replace(replacement);
            this.spellChecker.ojZY(this.currentErrors[this.errorIndex].GetWord(), replacement);
            this.ShowNextError();
        }

        /// <summary>
        /// Uses the change-to box text as typed; Replace adjusts its first letter to match the
        /// error's case.
        /// </summary>
        private void OnChangeClick(object A_0, EventArgs A_1)
        {
            string replacement = this.changeToTextBox.Text;
            this.Replace(replacement);
            this.ShowNextError();
        }

        /// <summary>
        /// Only hides the window and returns focus through HideWindow.
        /// </summary>
        private void OnHostClosing(object A_0, f5i.F5X A_1)
        {
            this.HideWindow();
        }

        private void OnSuggestionActivated(object A_0, EventArgs A_1)
        {
            this.OnChangeClick(A_0, A_1);
        }

        /// <summary>
        /// Copies the selected suggestion into the change-to box only when HYeG() reports a
        /// selection at index 0 or above.
        /// </summary>
        private void OnSuggestionSelected(object A_0, EventArgs A_1)
        {
            if (this.suggestionsList.HYeG() >= 0)
            {
                this.changeToTextBox.Text = this.suggestionsList.SelectedItem.Text;
            }
        }

        /// <summary>
        /// Both change buttons follow Y2qf on the box text, so this can re-enable change all after
        /// a doubled word turned it off.
        /// </summary>
        private void OnChangeToTextChanged(object A_0, EventArgs A_1)
        {
            bool enabled = hUM.aUs.Y2qf(this.changeToTextBox.Text);
            this.changeButton.VYLW(enabled);
            this.changeAllButton.VYLW(enabled);
        }

        /// <summary>
        /// After hiding, focus goes to whatever xYQN returns, when it returns anything.
        /// </summary>
        private void HideWindow()
        {
            this.Visible = false;
            Qw3.kwG focusTarget = this.xYQN();
            if (focusTarget != null)
            {
                focusTarget.Focus();
            }
        }

        /// <summary>
        /// Walks replacements from the newest backwards while they belong to the current blurb,
        /// matched by reference, and adds each length change. Example: after "colour"→"color" (−1)
        /// and "teh"→"the" (0) in this blurb, an error starting at 20 maps to 19. The walk stops at
        /// the first replacement from another blurb.
        /// </summary>
        private int AdjustPosition(int A_0)
        {
            int offset = 0;
            for (int i = this.replacements.Count - 1; i >= 0; i--)
            {
                Replacement replacement = this.replacements[i];
                if (!object.ReferenceEquals(replacement.Blurb, this.textBlurbs.Current))
                {
                    break;
                }
                offset = offset + (replacement.NewText.Length - replacement.Error.GetWord().Length);
            }
            return A_0 + offset;
        }

        private void Replace(string replaceWord)
        {
            TextBlurb blurb = this.textBlurbs.Current;
            ESa.SpellingError error = this.currentErrors[this.errorIndex];
            // When the misspelled word starts with an upper-case letter, the replacement's first
            // letter is upper-cased with the current UI culture, so "Teh" with "the" becomes
            // "The".
            if (char.IsUpper(error.GetWord(), 0))
            {
                replaceWord = replaceWord.Substring(0, 1).ToUpper(CultureInfo.CurrentUICulture) + replaceWord.Substring(1);
            }
            int position = this.AdjustPosition(error.GetStart());
            string newText = this.currentText.Substring(0, position) + replaceWord;
            int end = position + error.GetWord().Length;
            // A word ending exactly at the end of the text leaves no suffix to append.
            if (end < this.currentText.Length)
            {
                newText = newText + this.currentText.Substring(end);
            }
            this.currentText = newText;
            this.contextTextBox.Text = newText;
            // Recorded before the model is edited, so the entry is available to AdjustPosition for
            // the next error of this blurb.
            Replacement replacement = default(Replacement);
            replacement.Blurb = blurb;
            replacement.Error = error;
            replacement.NewText = replaceWord;
            this.replacements.Add(replacement);
            switch (blurb.Type)
            {
                case TextBlurbType.TextObject:
                    {
                        FRF.sR1 widget = (FRF.sR1)blurb.Target;
                        widget.zgjC(position, error.GetWord().Length, replaceWord);
                        // Passes true to AFs9 on the object's TngZ() result, then calls BF3d on
                        // the editor client.
                        widget.TngZ().AFs9(true);
                        this.Context.Editor.Client.BF3d();
                        break;
                    }
                case TextBlurbType.AnnotationField:
                    {
                        DocumentDataNames.PropertyNameData field = (DocumentDataNames.PropertyNameData)blurb.Properties[fraD.xraI.qESJ(35214)];
                        AnnotationModel.Annotation annotation = (AnnotationModel.Annotation)blurb.Properties[fraD.xraI.qESJ(35244)];
                        // The value from Tq1O is edited with Qq1I and then stored back with
                        // SetValue, instead of being edited where it sits.
                        P5x.t5b value = annotation.GetValue(field.Name).Tq1O();
                        value.Qq1I(position, error.GetWord().Length, replaceWord);
                        annotation.SetValue(field.Name, value);
                        // Calls PGv3 with null and then with the target.
                        this.Context.Editor.PGv3(null, false, true);
                        this.Context.Editor.PGv3((FRF.sR1)blurb.Target, false, true);
                        break;
                    }
                case TextBlurbType.Label:
                    {
                        FRF.sR1 widget = (FRF.sR1)blurb.Target;
                        // A label blurb holds the whole name, so the full rewritten text becomes
                        // the new name, not just the spliced word.
                        widget.Name = newText;
                        this.Context.Editor.PGv3(null, false, true);
                        this.Context.Editor.PGv3(widget, false, true);
                        break;
                    }
                case TextBlurbType.PageNotes:
                    {
                        // Page and field come from the properties stored when the notes blurb was
                        // built.
                        E92.f9C page = (E92.f9C)blurb.Properties[fraD.xraI.qESJ(68444)];
                        DocumentDataNames.PropertyNameData field = (DocumentDataNames.PropertyNameData)blurb.Properties[fraD.xraI.qESJ(35214)];
                        P5x.t5b value = page.Annotation.GetValue(field.Name).Tq1O();
                        value.Qq1I(position, error.GetWord().Length, replaceWord);
                        page.Annotation.SetValue(field.Name, value);
                        break;
                    }
            }
        }

        /// <summary>
        /// Builds the dialog: a context box, a change-to box and a suggestions list stacked on the
        /// left, and a column of buttons on the right. Handlers are wired to each control, and the
        /// host receives a size, a title and the closing and event handlers.
        /// </summary>
        private void BuildLayout()
        {
            this.QYUJ(true);
            this.suggestionsList = new f21.ListWidget<eCr.MCy>(null);
            this.suggestionsList.yFVP(true);
            this.Height = 105d;
            this.suggestionsList.uYL4(105d);
            this.suggestionsList.SelectionChanged += new EventHandler(this.OnSuggestionSelected);
            this.changeToTextBox = new nCs.HCP();
            this.changeToTextBox.Xq8y(ControlSize.Regular);
            this.changeToTextBox.uq8N(new EventHandler(this.OnChangeToTextChanged));
            this.changeToLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            this.changeToLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68474));
            this.suggestionsLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            this.suggestionsLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68504));
            this.ignoreOnceButton = new sWC.MWO();
            this.ignoreOnceButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68532));
            this.ignoreOnceButton.eYmH(new EventHandler<P57.H55>(this.OnIgnoreOnceClick));
            this.changeButton = new sWC.MWO();
            this.changeButton.VYLW(hUM.aUs.Y2qf(this.changeToTextBox.Text));
            this.changeButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(28162));
            this.changeButton.eYmH(new EventHandler<P57.H55>(this.OnChangeClick));
            // This overrides the Y2qf-based state set just above, so the change button starts
            // enabled; change all copies that state through yYLP.
            this.changeButton.VYLW(true);
            this.changeAllButton = new sWC.MWO();
            this.changeAllButton.VYLW(this.changeButton.yYLP());
            this.changeAllButton.bYLx(true);
            this.changeAllButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68548));
            this.changeAllButton.eYmH(new EventHandler<P57.H55>(this.OnChangeAllClick));
            this.ignoreAllButton = new sWC.MWO();
            this.ignoreAllButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68574));
            this.ignoreAllButton.eYmH(new EventHandler<P57.H55>(this.OnIgnoreAllClick));
            this.closeButton = new sWC.MWO();
            this.closeButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68598));
            this.closeButton.eYmH(new EventHandler<P57.H55>(this.OnCloseClick));
            this.contextTextBox = new mCA.jCg();
            this.contextTextBox.ReadOnly = true;
            this.notInDictionaryLabel = new eCr.MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            this.notInDictionaryLabel.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(68614));
            this.addToDictionaryButton = new sWC.MWO();
            this.addToDictionaryButton.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(37520));
            this.addToDictionaryButton.eYmH(new EventHandler<P57.H55>(this.OnAddToDictionaryClick));
            this.D7NI().W70E(new xrnm.wrnp(450d, 363d));

            GridDefinitions.GridDefinition rootGrid = new GridDefinitions.GridDefinition();
            rootGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            rootGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            rootGrid.tYj7(15d);

            GridDefinitions.GridDefinition leftGrid = new GridDefinitions.GridDefinition();
            leftGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            leftGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            leftGrid.PYL2(new NrVy.prKz(0d, 0d, 0d, 0d));
            leftGrid.vYrz(mEc.hEL.L7Nx);

            GridDefinitions.GridDefinition contextGrid = new GridDefinitions.GridDefinition();
            contextGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star });
            contextGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            contextGrid.eYjO(mEc.hEL.L7Nx);

            GridDefinitions.GridDefinition buttonsGrid = new GridDefinitions.GridDefinition();
            // Seven sizes for the seven children added below; the blank kwG sits in the Star slot
            // and separates close from the other buttons.
            buttonsGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
            buttonsGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
            buttonsGrid.eYjO(mEc.hEL.L7Nx);
            buttonsGrid.PYL2(new NrVy.prKz(0d, 25d, 0d, 0d));

            cwp.AwM changeToPanel = new cwp.AwM(true, 0d, true, (IEnumerable<Qw3.kwG>)null);
            changeToPanel.Vertical = true;
            changeToPanel.NYxC(mEc.hEL.L7Nx);

            GridDefinitions.GridDefinition suggestionsGrid = new GridDefinitions.GridDefinition();
            suggestionsGrid.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            suggestionsGrid.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            suggestionsGrid.eYjO(mEc.hEL.L7Nx);

            contextGrid.LYU6(new Qw3.kwG[] { this.notInDictionaryLabel, this.contextTextBox });
            buttonsGrid.LYU6(new Qw3.kwG[] { this.ignoreOnceButton, this.ignoreAllButton, this.addToDictionaryButton, this.changeButton, this.changeAllButton, new Qw3.kwG(), this.closeButton });
            changeToPanel.LYU6(new Qw3.kwG[] { this.changeToLabel, this.changeToTextBox });
            suggestionsGrid.LYU6(new Qw3.kwG[] { this.suggestionsLabel, this.suggestionsList });
            leftGrid.LYU6(new Qw3.kwG[] { contextGrid, changeToPanel, suggestionsGrid });
            rootGrid.LYU6(new Qw3.kwG[] { leftGrid, buttonsGrid });
            this.Content = rootGrid;
            this.D7NI().Title = fraD.xraI.qESJ(68656);
            this.D7NI().N7CG(new EventHandler<f5i.F5X>(this.OnHostClosing));
            this.D7NI().H7Cg(new EventHandler(this.OnHostEvent));
            this.cYU4();
            this.JYUA();
        }

        /// <summary>
        /// Shows the window with J7Nn if it is hidden. A non-empty word is shown in three runs: the
        /// text before it in the normal style, the word in the error style and the rest normal. For
        /// example, "a teh cat" with "teh" at 2 becomes "a ", "teh", " cat". An empty word only
        /// appends the text to the box.
        /// </summary>
        private void ShowError(string A_0, string A_1, int A_2)
        {
            if (!this.Visible)
            {
                this.J7Nn();
            }
            this.Focus();
            if (A_1.Length > 0)
            {
                frrZ.JrrB errorStyle = new frrZ.JrrB(fraD.xraI.qESJ(68682), false);
                errorStyle.ForeGroundFill = XrKJ.WrKo.GnKQ().unQY();
                frrZ.JrrB normalStyle = new frrZ.JrrB(fraD.xraI.qESJ(68702), false);
                normalStyle.ForeGroundFill = hOX.TOf.Uqam().PrimaryTextColor.unQY();
                this.contextTextBox.AttributedString = new P5x.t5b(new H5N.B5e[]
                {
                    new H5N.B5e(new U5V.I5K[]
                    {
                        new U5V.I5K(A_0.Substring(0, A_2), normalStyle),
                        new U5V.I5K(A_1, errorStyle),
                        new U5V.I5K(A_0.Substring(A_2 + A_1.Length), normalStyle)
                    }, (qrr0.BrrQ)null)
                });
                this.contextTextBox.Select(A_2, A_1.Length);
                this.contextTextBox.eqNB();
                this.contextTextBox.Focus();
            }
            else
            {
                this.contextTextBox.Text = this.contextTextBox.Text + A_0;
            }
            // The suggestions and change-to box are cleared for every shown error; the caller
            // fills suggestions afterwards.
            this.suggestionsList.Clear();
            this.changeToTextBox.Text = string.Empty;
            this.changeToTextBox.Focus();
        }

        /// <summary>
        /// When sqFt() is false and the key is Enter, calls ManualDrag on a focused button, on the
        /// change button when the suggestions list has focus, and otherwise skips to the next
        /// error. It then passes true to CqFz before the base handling runs.
        /// </summary>
        protected internal override void YFvo(P7V.y7K A_0)
        {
            if (!A_0.sqFt() && A_0.sqFb() == AxKeys.Enter)
            {
                Qw3.kwG focused = this.Host.EYZp();
                if (focused is sWC.MWO button)
                {
                    button.ManualDrag();
                }
                else if (object.ReferenceEquals(focused, this.suggestionsList))
                {
                    this.changeButton.ManualDrag();
                }
                else
                {
                    this.ShowNextError();
                }
                A_0.CqFz(true);
            }
            base.YFvo(A_0);
        }

        /// <summary>
        /// One checkable piece of text together with where it came from. Properties carries the
        /// field, annotation or page that Replace needs to write the edit back.
        /// </summary>
        private class TextBlurb
        {
            public readonly SortedDictionary<string, object> Properties = new SortedDictionary<string, object>();

            public TextBlurbType Type { get; set; }

            public MryA.pryg Target { get; set; }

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
        /// One applied change: the blurb it belongs to, the error it fixed and the final
        /// replacement text, after case adjustment, whose length AdjustPosition uses.
        /// </summary>
        private struct Replacement
        {
            public TextBlurb Blurb;
            public ESa.SpellingError Error;
            public string NewText;
        }
    }
}
