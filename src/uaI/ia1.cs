// Build C's spell-check dialog, ported from build B's twin RSq.YSu (build A's twin: NrCD.WrC7) onto
// build C's dialog base (H4h.k4c), widgets and model (YJv.oJ2 and the readable model joined to it).
// No build holds the spell engine the twins call (B's fSo.kS8, A's krDB.orDi): the dictionary work
// is handed to the NuGet package WeCantSpell.Hunspell (a Hunspell port), behind the private
// SpellChecker below, which keeps only what this dialog calls.
//
// Hidden strings: B's ids taken over with build C's offset for their range.
//   B 35214 -> C 35578, B 35244 -> C 35608 (+364): the same keys of the same field and annotation
//     in C's search (FXl.YXr.SearchAnnotations) and notes panel (y74.H7L) against B's fbE.NotesPanel;
//     neighbouring pairs at +364: rbg.abS/t78.U7a 34042, 34064, 34094, 34112, 34138, 34160, 34192,
//     34326, 34340, 34356; Dni.wnX/n73.P7V 36412, 36436, 36464, 36498.
//   B 37520 -> C 37884 (+364): rvi.zvX/xjN.Tj3 (also oLB.PLY, m7c.z7B, AjZ.cj4) 37396, 37414,
//     37436, 37520.
//   B 28162 -> C 28162 (+0): INV.Dk27/tHQ.iHA, 21 pairs from 27502 to 28230 (28150, 28162, 28180).
//   B 68422, 68474, 68548, 68598 -> C 68810, 68862, 68936, 68986: the ids C's first-commit
//     uLn.HLf (finished message, replace label, change-all button) and cancel buttons hold.
//   B's 68376 (message title), 68504, 68532, 68574, 68614 (suggestions label, ignore buttons,
//     not-in-dictionary label), 68656 (dialog title) and 68682, 68702 (style names) are hidden
//     strings whose build C ids are not known, so they are left out. The page key (B's 68444)
//     is not known either: both sites that store and read it use the class name instead.
//   C 22958, 22970: the dictionary folder and extension, as tHQ.iHA.SpellCheckDictionaryExists
//     builds the same path.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Quaratia.Client.SpellCheck;
using Quaratia.Constants;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;

namespace uaI
{
    public class ia1 : H4h.k4c
    {
        private Eff.wfO addToDictionaryButton;
        private Eff.wfO closeButton;
        private Eff.wfO ignoreAllButton;
        private Eff.wfO ignoreOnceButton;
        private Eff.wfO changeAllButton;
        private Eff.wfO changeButton;
        private V0H.TextLabel changeToLabel;
        private P0y.H0b changeToTextBox;
        private readonly SpellChecker spellChecker;
        private global::MelsaVan.DotNet.Forms.Controls.LinesPanel<V0H.TextLabel> suggestionsList;
        private V0H.TextLabel suggestionsLabel;
        private W0C.d0T contextTextBox;
        private V0H.TextLabel notInDictionaryLabel;
        private bool isFinished;
        private IEnumerator<TextBlurb> textBlurbs;
        private string currentText;
        private List<SpellingError> currentErrors;
        private int errorIndex;
        private readonly List<Replacement> replacements;
        private iHx.QHs context;

        /// <summary>
        /// The checker reads the dictionary of the current culture, from the file whose presence
        /// the shell tests before it offers the spell check.
        /// </summary>
        public ia1()
        {
            VxDz.txDm.oWct5B();
            spellChecker = new SpellChecker(Path.Combine(AppRuntime.AppHost.Storage.SCYc(), wxDc.FxDB.bJku(22958), Thread.CurrentThread.CurrentCulture.Name + wxDc.FxDB.bJku(22970)));
            replacements = new List<Replacement>();
            BuildLayout();
            // The dialog has its own buttons, so the host adds no OK and Cancel row (as the find
            // and replace dialog uHLf does).
            qhp5().ShowButtons = false;
            qhp5().Opened += OnOpened;
        }

        /// <summary>
        /// True once every text has been checked (build B: IsFinished).
        /// </summary>
        public bool Gt2W()
        {
            return isFinished;
        }

        /// <summary>
        /// The view whose page is checked (build B: the Context setter).
        /// </summary>
        public void jt2q(iHx.QHs value)
        {
            context = value;
        }

        private iHx.QHs Context
        {
            get { return context; }
        }

        /// <summary>
        /// Sorts top to bottom, then left to right. Ties on both coordinates keep no defined order,
        /// because List.Sort is not stable.
        /// </summary>
        private void SortByLocation(List<YJv.oJ2> objects)
        {
            objects.Sort((YJv.oJ2 obj1, YJv.oJ2 obj2) =>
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
        /// Selected objects come first, then every other object in reading order. The set keeps
        /// selected objects from being yielded twice. The iterator is lazy, so the selection is
        /// read when enumeration starts.
        /// </summary>
        private IEnumerable<YJv.oJ2> GetOrderedObjects()
        {
            HashSet<YJv.oJ2> selection = new HashSet<YJv.oJ2>();
            foreach (YJv.oJ2 selected in Context.Editor.Selection)
            {
                selection.Add(selected);
                yield return selected;
            }
            List<YJv.oJ2> objects = new List<YJv.oJ2>(Context.Editor.Diagram.DiagramObjects);
            SortByLocation(objects);
            foreach (YJv.oJ2 obj in objects.Where(obj => !selection.Contains(obj)))
            {
                yield return obj;
            }
        }

        /// <summary>
        /// A shape with a reference page or folder is skipped together with anything below it. A
        /// container returns after its children, so it is never also treated as a dynamic panel.
        /// Each panel diagram of a dynamic panel is walked in turn.
        /// </summary>
        private void CollectObjects(YJv.oJ2 obj, List<YJv.oJ2> result)
        {
            VectorShape vectorShape = obj as VectorShape;
            if (vectorShape != null && vectorShape.HasReferencePageOrFolder)
            {
                return;
            }
            result.Add(obj);
            IDiagramObjectContainer container = obj as IDiagramObjectContainer;
            if (container != null)
            {
                foreach (YJv.oJ2 item in container.DiagramObjects)
                {
                    CollectObjects(item, result);
                }
                return;
            }
            DynamicPanel dynamicPanel = obj as DynamicPanel;
            if (dynamicPanel != null)
            {
                foreach (yYd.cYx panelDiagram in dynamicPanel.PanelDiagrams)
                {
                    foreach (YJv.oJ2 item in panelDiagram.DiagramObjects)
                    {
                        CollectObjects(item, result);
                    }
                }
            }
        }

        private IEnumerable<YJv.oJ2> FlattenObjects(IEnumerable<YJv.oJ2> objects)
        {
            List<YJv.oJ2> list = new List<YJv.oJ2>();
            foreach (YJv.oJ2 item in objects)
            {
                CollectObjects(item, list);
            }
            return list;
        }

        /// <summary>
        /// With no editor there is nothing to check, so the dialog is marked finished at once.
        /// </summary>
        private void OnOpened(object sender, h2J.VariableEventArgs e)
        {
            if (Context.Editor == null)
            {
                isFinished = true;
            }
            else
            {
                StartCheck();
            }
            // Builds A and B clear the host's modal flag here (A: bNOR(false), B: I70d(false), as
            // the find and replace openers of all three builds clear Modal).
            if (isFinished)
            {
                qhp5().Modal = false;
            }
        }

        /// <summary>
        /// Yields in order: widget text (when present), the widget name, then annotation fields,
        /// and finally the page notes. A name is yielded even when it is empty.
        /// </summary>
        private IEnumerable<TextBlurb> GetTextBlurbs()
        {
            // FlattenObjects builds its whole list before the first blurb is yielded, so later
            // tree edits do not change which objects are visited.
            foreach (YJv.oJ2 obj in FlattenObjects(GetOrderedObjects()))
            {
                Y2a.I2u attributedString = obj.AttributedString;
                if (attributedString != null && !attributedString.IsEmpty())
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
                if (!obj.yCae())
                {
                    continue;
                }
                foreach (YJW.mJD annotation in obj.a0v1())
                {
                    foreach (global::DocumentNames.DocumentNameProperty field in annotation.aTXC().cmld())
                    {
                        string value = annotation.TTXJ(field.Name);
                        TextBlurb fieldBlurb = new TextBlurb();
                        fieldBlurb.Target = obj;
                        fieldBlurb.Type = TextBlurbType.AnnotationField;
                        fieldBlurb.Properties[wxDc.FxDB.bJku(35578)] = field;
                        fieldBlurb.Properties[wxDc.FxDB.bJku(35608)] = annotation;
                        fieldBlurb.Text = value;
                        yield return fieldBlurb;
                    }
                }
            }
            yFn.SFf page = Context.Editor.Diagram.qCEh() as yFn.SFf;
            // Page notes are skipped for a diagram that a widget owns, or when no page is found.
            if (Context.Editor.Diagram is OYs.oFz || page == null)
            {
                yield break;
            }
            YJW.mJD notes = page.Annotation;
            foreach (global::DocumentNames.DocumentNameProperty field in notes.aTXC().cmld())
            {
                TextBlurb notesBlurb = new TextBlurb();
                notesBlurb.Target = Context.Editor.Diagram;
                notesBlurb.Type = TextBlurbType.PageNotes;
                notesBlurb.Properties[wxDc.FxDB.bJku(35578)] = field;
                notesBlurb.Properties[nameof(yFn.SFf)] = page;
                notesBlurb.Text = notes.TTXJ(field.Name);
                yield return notesBlurb;
            }
        }

        private void StartCheck()
        {
            textBlurbs = GetTextBlurbs().GetEnumerator();
            spellChecker.Reset();
            CheckNextBlurb();
        }

        private void OnHostEvent(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Runs when the dialog opens and after each blurb's last error. Once the enumerator is
        /// exhausted the dialog is marked finished, a message is shown and the host is closed.
        /// </summary>
        private void CheckNextBlurb()
        {
            if (!textBlurbs.MoveNext())
            {
                isFinished = true;
                AppRuntime.AppHost.Services.dCth(string.Empty, hVv.VV2.DT1g(wxDc.FxDB.bJku(68810)), AxMessageBoxButtons.OK, AxMessageBoxIcon.Asterisk);
                qhp5().Cancel();
                return;
            }
            isFinished = false;
            TextBlurb blurb = textBlurbs.Current;
            // Page-notes blurbs target the diagram rather than a widget, so nothing is selected
            // for them.
            if (blurb.Target is YJv.oJ2 widget)
            {
                Context.Editor.SelectOnlyObject(widget, false, true);
            }
            if (blurb.Type == TextBlurbType.PageNotes)
            {
                Context.Editor.Client.DCA6().ShowPageNotesEditor.Info.Value = true;
                Context.Editor.Client.DCA6().SetCurrentNotesView.Info.Value = blurb.Properties[wxDc.FxDB.bJku(35578)];
            }
            if (blurb.Type == TextBlurbType.AnnotationField)
            {
                Context.Client.DCA6().ShowAnnotationsEditor.Info.Value = true;
                global::DocumentNames.DocumentNameProperty field = (global::DocumentNames.DocumentNameProperty)blurb.Properties[wxDc.FxDB.bJku(35578)];
                if (Context.Client.fCAY() != null && !Context.Client.fCAY().fmIp(field))
                {
                    Context.Client.dCAi(null);
                }
            }
            currentText = blurb.Text;
            contextTextBox.Text = currentText;
            suggestionsList.Clear();
            // The errors come from the text as it was before any edit. Their positions are
            // corrected later by AdjustPosition.
            currentErrors = spellChecker.Check(currentText);
            errorIndex = -1;
            ShowNextError();
        }

        /// <summary>
        /// errorIndex starts at -1 for each blurb, so the first call lands on error 0. Running past
        /// the last error moves on to the next blurb, and that in turn ends the whole check.
        /// </summary>
        private void ShowNextError()
        {
            errorIndex = errorIndex + 1;
            if (errorIndex >= currentErrors.Count)
            {
                CheckNextBlurb();
                return;
            }
            SpellingError error = currentErrors[errorIndex];
            // Words ignored or added since the list was made are skipped without showing anything.
            // This calls the method again, so a long run of such words nests calls.
            if (spellChecker.IsIgnored(error.Word))
            {
                ShowNextError();
                return;
            }
            // A word given a "change all" mapping earlier is replaced in place, with no prompt.
            if (spellChecker.TryGetReplacement(error.Word, out string replacement))
            {
                Replace(replacement);
                ShowNextError();
                return;
            }
            int position = AdjustPosition(error.Start);
            SpellingErrorType errorType = error.ErrorType;
            // For an unknown word the first suggestion is preselected if there are any. Ignore-all
            // and add are enabled again because a doubled word disables them (build B re-enables
            // only ignore-all, which leaves add off after a doubled word; build A re-enables both).
            if (errorType == SpellingErrorType.UnknownWord)
            {
                ShowError(currentText, error.Word, position);
                ignoreAllButton.SetActive(true);
                addToDictionaryButton.SetActive(true);
                suggestionsList.ItemTexts = spellChecker.Suggest(error.Word);
                suggestionsList.SelectedIndex = -1;
                if (suggestionsList.Items.Any())
                {
                    suggestionsList.SelectedIndex = 0;
                    foreach (V0H.TextLabel item in suggestionsList.Items)
                    {
                        item.MouseUp += new EventHandler<QvZ.Sv4>(OnSuggestionActivated);
                    }
                }
            }
            else if (errorType == SpellingErrorType.DoubledWord)
            {
                ShowError(currentText, error.Word, position);
                ignoreAllButton.SetActive(false);
                changeAllButton.SetActive(false);
                addToDictionaryButton.SetActive(false);
            }
        }

        private void OnAddToDictionaryClick(object sender, C20.a2t e)
        {
            spellChecker.Add(currentErrors[errorIndex].Word);
            ShowNextError();
        }

        private void OnCloseClick(object sender, C20.a2t e)
        {
            qhp5().Cancel();
        }

        private void OnIgnoreAllClick(object sender, C20.a2t e)
        {
            spellChecker.Ignore(currentErrors[errorIndex].Word);
            ShowNextError();
        }

        private void OnIgnoreOnceClick(object sender, C20.a2t e)
        {
            ShowNextError();
        }

        /// <summary>
        /// The current occurrence is replaced first; the mapping then lets ShowNextError replace
        /// later occurrences automatically.
        /// </summary>
        private void OnChangeAllClick(object sender, C20.a2t e)
        {
            string replacement = changeToTextBox.Text;
            Replace(replacement);
            spellChecker.SetReplacement(currentErrors[errorIndex].Word, replacement);
            ShowNextError();
        }

        private void OnChangeClick(object sender, EventArgs e)
        {
            string replacement = changeToTextBox.Text;
            Replace(replacement);
            ShowNextError();
        }

        private void OnHostClosing(object sender, h2J.VariableEventArgs e)
        {
            HideWindow();
        }

        private void OnSuggestionActivated(object sender, QvZ.Sv4 e)
        {
            OnChangeClick(sender, e);
        }

        /// <summary>
        /// A negative index means nothing is selected, so the box is left as it is.
        /// </summary>
        private void OnSuggestionSelected(object sender, EventArgs e)
        {
            if (suggestionsList.SelectedIndex >= 0)
            {
                changeToTextBox.Text = suggestionsList.SelectedItem.Text;
            }
        }

        /// <summary>
        /// The Change buttons are enabled only while the box holds some text.
        /// </summary>
        private void OnChangeToTextChanged(object sender, EventArgs e)
        {
            bool enabled = global::MelsaVan.StringExtensions.IsNotEmpty(changeToTextBox.Text);
            changeButton.SetActive(enabled);
            changeAllButton.SetActive(enabled);
        }

        /// <summary>
        /// Focus goes back to the parent element, if there is one, after the window is hidden.
        /// </summary>
        private void HideWindow()
        {
            Visible = false;
            GnV.JnP focusTarget = Parent;
            if (focusTarget != null)
            {
                focusTarget.Focus();
            }
        }

        /// <summary>
        /// Maps an error offset from the text as first checked onto the current, already edited
        /// text. It walks the replacement log from newest to oldest and stops at the first entry
        /// that belongs to another blurb.
        /// </summary>
        private int AdjustPosition(int start)
        {
            int offset = 0;
            // Entries are compared by blurb reference, so only the current blurb's edits count.
            // Example: "wrod" (4) changed to "words" (5) adds +1, so an error reported at 10 is
            // shown at 11.
            for (int i = replacements.Count - 1; i >= 0; i--)
            {
                Replacement replacement = replacements[i];
                if (!object.ReferenceEquals(replacement.Blurb, textBlurbs.Current))
                {
                    break;
                }
                offset = offset + (replacement.NewText.Length - replacement.Error.Word.Length);
            }
            return start + offset;
        }

        /// <summary>
        /// Error offsets are measured in the blurb's text as it was spell-checked, so each earlier
        /// replacement in the same blurb shifts later errors. This adjusted position is also what
        /// the widget, annotation and notes edits below use.
        /// </summary>
        private void Replace(string replaceWord)
        {
            TextBlurb blurb = textBlurbs.Current;
            SpellingError error = currentErrors[errorIndex];
            // Keeps an initial capital. "Teh" with the suggestion "the" is written as "The". Only
            // the first character is changed.
            if (char.IsUpper(error.Word, 0))
            {
                replaceWord = replaceWord.Substring(0, 1).ToUpper(CultureInfo.CurrentUICulture) + replaceWord.Substring(1);
            }
            int position = AdjustPosition(error.Start);
            string newText = currentText.Substring(0, position) + replaceWord;
            int end = position + error.Word.Length;
            // When the misspelt word ends the text there is no tail to append.
            if (end < currentText.Length)
            {
                newText = newText + currentText.Substring(end);
            }
            currentText = newText;
            contextTextBox.Text = newText;
            // Logged after the position is taken, so that AdjustPosition shifts only the remaining
            // errors of this blurb.
            Replacement logged = default(Replacement);
            logged.Blurb = blurb;
            logged.Error = error;
            logged.NewText = replaceWord;
            replacements.Add(logged);
            switch (blurb.Type)
            {
                case TextBlurbType.TextObject:
                    {
                        YJv.oJ2 widget = (YJv.oJ2)blurb.Target;
                        widget.C0Ms(position, error.Word.Length, replaceWord);
                        widget.qCEh().tCaO(true);
                        Context.Editor.Client.UCAX();
                        break;
                    }
                case TextBlurbType.AnnotationField:
                    {
                        global::DocumentNames.DocumentNameProperty field = (global::DocumentNames.DocumentNameProperty)blurb.Properties[wxDc.FxDB.bJku(35578)];
                        YJW.mJD annotation = (YJW.mJD)blurb.Properties[wxDc.FxDB.bJku(35608)];
                        Y2a.I2u value = annotation.mTXB(field.Name).Ov43();
                        value.Iv4l(position, error.Word.Length, replaceWord);
                        annotation.VTXW(field.Name, value);
                        // The selection is cleared and then set again on the same widget, after
                        // the annotation value has been written back. An empty list clears it
                        // (build B: PGv3(null)); SelectOnlyObject(null) would wrap the null.
                        Context.Editor.SelectOnly(new YJv.oJ2[0], false, true);
                        Context.Editor.SelectOnlyObject((YJv.oJ2)blurb.Target, false, true);
                        break;
                    }
                case TextBlurbType.Label:
                    {
                        // A label is a plain string, so the whole edited text replaces the name
                        // rather than a span.
                        YJv.oJ2 widget = (YJv.oJ2)blurb.Target;
                        widget.Name = newText;
                        Context.Editor.SelectOnly(new YJv.oJ2[0], false, true);
                        Context.Editor.SelectOnlyObject(widget, false, true);
                        break;
                    }
                case TextBlurbType.PageNotes:
                    {
                        yFn.SFf page = (yFn.SFf)blurb.Properties[nameof(yFn.SFf)];
                        global::DocumentNames.DocumentNameProperty field = (global::DocumentNames.DocumentNameProperty)blurb.Properties[wxDc.FxDB.bJku(35578)];
                        Y2a.I2u value = page.Annotation.mTXB(field.Name).Ov43();
                        value.Iv4l(position, error.Word.Length, replaceWord);
                        page.Annotation.VTXW(field.Name, value);
                        break;
                    }
            }
        }

        private void BuildLayout()
        {
            BeginUpdate(true);
            suggestionsList = new global::MelsaVan.DotNet.Forms.Controls.LinesPanel<V0H.TextLabel>(null);
            suggestionsList.rCEj(true);
            Height = 105d;
            suggestionsList.Height = 105d;
            suggestionsList.SelectionChanged += new EventHandler(OnSuggestionSelected);
            changeToTextBox = new P0y.H0b();
            changeToTextBox.nvLH(ControlSize.Regular);
            changeToTextBox.qvzJ(new EventHandler(OnChangeToTextChanged));
            changeToLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            changeToLabel.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(68862));
            suggestionsLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            ignoreOnceButton = new Eff.wfO();
            ignoreOnceButton.osDP(new EventHandler<C20.a2t>(OnIgnoreOnceClick));
            changeButton = new Eff.wfO();
            changeButton.SetActive(global::MelsaVan.StringExtensions.IsNotEmpty(changeToTextBox.Text));
            changeButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(28162));
            changeButton.osDP(new EventHandler<C20.a2t>(OnChangeClick));
            changeButton.SetActive(true);
            changeAllButton = new Eff.wfO();
            changeAllButton.SetActive(changeButton.IsEffectivelyActive());
            changeAllButton.Qs8T(true);
            changeAllButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(68936));
            changeAllButton.osDP(new EventHandler<C20.a2t>(OnChangeAllClick));
            ignoreAllButton = new Eff.wfO();
            ignoreAllButton.osDP(new EventHandler<C20.a2t>(OnIgnoreAllClick));
            closeButton = new Eff.wfO();
            closeButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(68986));
            closeButton.osDP(new EventHandler<C20.a2t>(OnCloseClick));
            contextTextBox = new W0C.d0T();
            contextTextBox.ReadOnly = true;
            notInDictionaryLabel = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            addToDictionaryButton = new Eff.wfO();
            addToDictionaryButton.Text = hVv.VV2.DT1g(wxDc.FxDB.bJku(37884));
            addToDictionaryButton.osDP(new EventHandler<C20.a2t>(OnAddToDictionaryClick));
            qhp5().FixedSize = new global::Quaratia.SizeD(450d, 363d);

            global::MelsaVan.Models.Grid.GridTrackSizeList rootGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            rootGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            rootGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            rootGrid.cshi(15d);

            global::MelsaVan.Models.Grid.GridTrackSizeList leftGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            leftGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            leftGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            leftGrid.Margin = new global::Quaratia.RectD(0d, 0d, 0d, 0d);
            leftGrid.NshR(H4h.k4c.thXy);

            global::MelsaVan.Models.Grid.GridTrackSizeList contextGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            contextGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            contextGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            contextGrid.eshP(H4h.k4c.thXy);

            global::MelsaVan.Models.Grid.GridTrackSizeList buttonsGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            buttonsGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.OneProportion, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            buttonsGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            buttonsGrid.eshP(H4h.k4c.thXy);
            buttonsGrid.Margin = new global::Quaratia.RectD(0d, 25d, 0d, 0d);

            VnM.jni changeToPanel = new VnM.jni(true, 0d, true, (IEnumerable<GnV.JnP>)null);
            changeToPanel.Vertical = true;
            changeToPanel.zsCZ(H4h.k4c.thXy);

            global::MelsaVan.Models.Grid.GridTrackSizeList suggestionsGrid = new global::MelsaVan.Models.Grid.GridTrackSizeList();
            suggestionsGrid.nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit, global::MelsaVan.Models.Grid.GridTrackSize.Fit });
            suggestionsGrid.Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.OneProportion });
            suggestionsGrid.eshP(H4h.k4c.thXy);

            contextGrid.AddControls(new GnV.JnP[] { notInDictionaryLabel, contextTextBox });
            buttonsGrid.AddControls(new GnV.JnP[] { ignoreOnceButton, ignoreAllButton, addToDictionaryButton, changeButton, changeAllButton, new GnV.JnP(), closeButton });
            changeToPanel.AddControls(new GnV.JnP[] { changeToLabel, changeToTextBox });
            suggestionsGrid.AddControls(new GnV.JnP[] { suggestionsLabel, suggestionsList });
            leftGrid.AddControls(new GnV.JnP[] { contextGrid, changeToPanel, suggestionsGrid });
            rootGrid.AddControls(new GnV.JnP[] { leftGrid, buttonsGrid });
            Content = rootGrid;
            qhp5().VhA8(new EventHandler<h2J.VariableEventArgs>(OnHostClosing));
            qhp5().Shown += new EventHandler(OnHostEvent);
            EndUpdate();
            UpdateLayout();
        }

        /// <summary>
        /// position is the adjusted offset and word the word. position + word.Length must not
        /// exceed text.Length, or Substring throws. The text is split into three runs so that only
        /// the word takes the error style.
        /// </summary>
        private void ShowError(string text, string word, int position)
        {
            if (!Visible)
            {
                Khp2();
            }
            Focus();
            if (word.Length > 0)
            {
                PxxW.gxxD errorStyle = new PxxW.gxxD(null, false);
                errorStyle.ForeGroundFill = nxAg.NxAU.ImHq().Cm7N();
                PxxW.gxxD normalStyle = new PxxW.gxxD(null, false);
                normalStyle.ForeGroundFill = norratra.HtN.avcn().PrimaryTextColor.Cm7N();
                contextTextBox.AttributedString = new Y2a.I2u(new T2Q.M2A[]
                {
                    new T2Q.M2A(new C9f.z9O[]
                    {
                        new x2q.j27(text.Substring(0, position), normalStyle),
                        new x2q.j27(word, errorStyle),
                        new x2q.j27(text.Substring(position + word.Length), normalStyle)
                    }, (txxe.IMaster)null)
                });
                contextTextBox.Select(position, word.Length);
                contextTextBox.Focus();
            }
            else
            {
                contextTextBox.Text = contextTextBox.Text + text;
            }
            suggestionsList.Clear();
            // Clearing this box triggers OnChangeToTextChanged, so the Change buttons follow the
            // new contents.
            changeToTextBox.Text = string.Empty;
            changeToTextBox.Focus();
        }

        /// <summary>
        /// Enter clicks the focused button. On the suggestion list it acts as Change, and anywhere
        /// else it skips to the next error. The key is marked handled before the base handler runs.
        /// </summary>
        protected internal override void OnKeyStroke(Cvq.gv7 e)
        {
            if (!e.rvPx() && e.ivPu() == AxKeys.Enter)
            {
                GnV.JnP focused = Host.Js2G();
                if (focused is Eff.wfO button)
                {
                    button.PerformClick();
                }
                else if (object.ReferenceEquals(focused, suggestionsList))
                {
                    changeButton.PerformClick();
                }
                else
                {
                    ShowNextError();
                }
                e.RvPa(true);
            }
            base.OnKeyStroke(e);
        }

        /// <summary>
        /// One checkable piece of text and where it came from. Properties holds the field,
        /// annotation or page that Replace needs to write the edit back.
        /// </summary>
        private class TextBlurb
        {
            public readonly SortedDictionary<string, object> Properties = new SortedDictionary<string, object>();

            public TextBlurbType Type { get; set; }

            public pxsC.gxsT Target { get; set; }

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
        /// One applied change, kept so that later error offsets in the same blurb can be moved.
        /// </summary>
        private struct Replacement
        {
            public TextBlurb Blurb;
            public SpellingError Error;
            public string NewText;
        }

        /// <summary>
        /// One word the checker flagged: where it starts in the checked text, and why.
        /// </summary>
        private sealed class SpellingError
        {
            public SpellingError(SpellingErrorType errorType, int start, string word)
            {
                ErrorType = errorType;
                Start = start;
                Word = word;
            }

            public SpellingErrorType ErrorType { get; }

            public int Start { get; }

            public string Word { get; }
        }

        /// <summary>
        /// The dialog's checker: the Hunspell dictionary of one culture plus this session's
        /// ignore-all words, added words and change-all mappings. Added words go into the loaded
        /// word list only, so they last while the dialog is open. A missing dictionary file gives
        /// no errors at all.
        /// </summary>
        private sealed class SpellChecker
        {
            private readonly WeCantSpell.Hunspell.WordList wordList;
            private readonly HashSet<string> ignored = new HashSet<string>(StringComparer.Ordinal);
            private readonly HashSet<string> added = new HashSet<string>(StringComparer.Ordinal);
            private readonly Dictionary<string, string> changeAll = new Dictionary<string, string>(StringComparer.Ordinal);

            /// <summary>
            /// The affix file is read from beside the dictionary file, under the same name.
            /// </summary>
            public SpellChecker(string dictionaryPath)
            {
                if (File.Exists(dictionaryPath))
                {
                    wordList = WeCantSpell.Hunspell.WordList.CreateFromFiles(dictionaryPath);
                }
            }

            /// <summary>
            /// Forgets the ignore-all words and change-all mappings of an earlier check.
            /// </summary>
            public void Reset()
            {
                ignored.Clear();
                changeAll.Clear();
            }

            /// <summary>
            /// Words are runs of letters and digits with inner apostrophes; words with digits are
            /// not looked up. A word that repeats the one before it, with only white space between,
            /// is a doubled word (case is ignored); any other word the dictionary lacks is unknown.
            /// </summary>
            public List<SpellingError> Check(string text)
            {
                List<SpellingError> errors = new List<SpellingError>();
                if (wordList == null || string.IsNullOrEmpty(text))
                {
                    return errors;
                }
                string previousWord = null;
                int previousEnd = 0;
                int index = 0;
                while (index < text.Length)
                {
                    if (!char.IsLetterOrDigit(text[index]))
                    {
                        index++;
                        continue;
                    }
                    int start = index;
                    while (index < text.Length && (char.IsLetterOrDigit(text[index]) || (IsApostrophe(text[index]) && index + 1 < text.Length && char.IsLetter(text[index + 1]))))
                    {
                        index++;
                    }
                    string word = text.Substring(start, index - start);
                    bool onlySpaceBetween = previousWord != null && string.IsNullOrWhiteSpace(text.Substring(previousEnd, start - previousEnd));
                    if (onlySpaceBetween && string.Equals(previousWord, word, StringComparison.CurrentCultureIgnoreCase))
                    {
                        errors.Add(new SpellingError(SpellingErrorType.DoubledWord, start, word));
                    }
                    else if (!word.Any(char.IsDigit) && !wordList.Check(word))
                    {
                        errors.Add(new SpellingError(SpellingErrorType.UnknownWord, start, word));
                    }
                    previousWord = word;
                    previousEnd = index;
                }
                return errors;
            }

            private static bool IsApostrophe(char c)
            {
                return c == '\'' || c == '\u2019';
            }

            /// <summary>
            /// True for a word ignored or added during this check.
            /// </summary>
            public bool IsIgnored(string word)
            {
                return ignored.Contains(word) || added.Contains(word);
            }

            public bool TryGetReplacement(string word, out string replacement)
            {
                return changeAll.TryGetValue(word, out replacement);
            }

            public IEnumerable<string> Suggest(string word)
            {
                if (wordList == null)
                {
                    return new string[0];
                }
                return wordList.Suggest(word).ToList();
            }

            public void Add(string word)
            {
                added.Add(word);
                if (wordList != null)
                {
                    wordList.Add(word);
                }
            }

            public void Ignore(string word)
            {
                ignored.Add(word);
            }

            public void SetReplacement(string word, string replacement)
            {
                changeAll[word] = replacement;
            }
        }
    }
}
