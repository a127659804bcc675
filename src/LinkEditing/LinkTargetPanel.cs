/*
 * A panel for editing the link target of an IxTarget. A header and a content box hold the
 * target-type selector and a URL row, and the URL row is shown only for the WebUrl type. Assigning
 * Target loads the selector and URL text from that object. After that, selector changes, URL
 * typing and the scope dialog write back to the object, and the multi-field writes run inside a
 * v1qX using block. The event handlers read Target, so most of them assume it has been assigned.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Interaction;
namespace LinkEditing
{
    public class LinkTargetPanel : hOM0.wOMe
    {
        protected WUWq.GridDefinition topRow;
        protected WUWq.GridDefinition bottomRow;
        protected hOM0.wOMe contentPanel;
        private KUQl.PUQK urlTextBox;
        private EOVT.MOVH scopeButton;
        private readonly qsM.MsA client;
        private readonly RIkh.WIkm data;
        private ENJm.tNJd targetSelector;
        private XOFN.YOFg urlRow;
        private IxTarget target;
        private BIpd.yIpt scopeContext;
        public qsM.MsA Client => this.client;
        public RIkh.WIkm Data => this.data;
        private urKz.OrKp PagePicker => this.targetSelector.uNJS();
        private IxTargetType SelectedTargetType
        {
            get => this.targetSelector.bNJa();
            set => this.targetSelector.HNJk(value);
        }
        public bool ShowHistoryTargets
        {
            get => this.targetSelector.mNJ5();
            set
            {
                // Returns early when the value is unchanged, so the selection is reset only on a
                // real change.
                if (this.targetSelector.mNJ5() == value)
                    return;
                this.targetSelector.sNJ4(value);
                // If history targets are switched off while ReloadPage or BackUrl is selected, the
                // selection falls back to Page.
                if (!value && (this.SelectedTargetType == IxTargetType.ReloadPage || this.SelectedTargetType == IxTargetType.BackUrl))
                    this.SelectedTargetType = IxTargetType.Page;
            }
        }
        /// <summary>
        /// Builds the layout. The panel holds a header and a content box, and the content box holds
        /// the selector's ENJz followed by the URL row. The selector and text box handlers are
        /// attached here.
        /// </summary>
        private void InitializeComponents()
        {
            this.IOM4(4.0);
            hOM0.wOMe contentBox = new hOM0.wOMe(true, 0.0, true, null);
            contentBox.IOM4(14.0);
            this.WOFX(new XOFN.YOFg[]
            {
                FNaU.aNa1.GNaM(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(185750)), true),
                contentBox
            });
            this.targetSelector = new ENJm.tNJd(this.Client, true);
            this.targetSelector.DNJJ(this.OnTargetTypeChanged);
            this.urlTextBox = new KUQl.PUQK()
            {
                Text = lLQ0.ELQe.ULf1(73848)
            };
            this.urlTextBox.FUv8(this.OnUrlTextChanged);
            this.urlTextBox.OOjM(this.OnUrlTextBoxLeave);
            this.urlTextBox.JOjU(this.OnUrlTextBoxEnter);
            vUEa.oUEl scopeButtonHost = FNaU.aNa1.bNaF(out this.scopeButton);
            this.scopeButton.GOLJ(this.OnScopeButtonClicked);
            // One row and two columns, with the text box in the PUWI column and the scope button
            // host in the VUWy column.
            this.urlRow = new WUWq.GridDefinition((IEnumerable<iU02.GridSize>)new[] { iU02.GridSize.VUWy }, (IEnumerable<iU02.GridSize>)new[]
            {
                iU02.GridSize.PUWI,
                iU02.GridSize.VUWy
            });
            this.urlRow.WOFX(new XOFN.YOFg[]
            {
                this.urlTextBox,
                scopeButtonHost
            });
            // Starts hidden; UpdateUrlText shows the row once the selected type is WebUrl.
            this.urlRow.Visible = false;
            contentBox.WOFX(new XOFN.YOFg[]
            {
                this.targetSelector.ENJz,
                this.urlRow
            });
        }
        public void ActivateTargetSelector() => this.targetSelector.ENJz.POLP();
        private void OnScopeButtonClicked(object sender, b14t.c14w e)
        {
            TNOc.DialogControl dialog = new TNOc.DialogControl()
            {
                Title = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(84148))
            };
            dialog.InitialSize = new global::Geometry.Size2D(700.0, 350.0);
            dialog.MinimumSize = new global::Geometry.Size2D(700.0, 300.0);
            // A direct cast, so it throws InvalidCastException if PFrl returns anything other than
            // an oyUQ.gyUo.
            oyUQ.gyUo widget = (oyUQ.gyUo)this.Target.PFrl();
            orpe.lrpn editor = new orpe.lrpn(dialog, this.Client, widget.Diagram, this.Literal.Scope, this.urlTextBox.Text, this.scopeContext, null);
            editor.drpJ((dIDy.DesignDocument)widget.rFrX());
            dialog.AllowViewReset = false;
            // The literal's scopes and the URL text are written back only on OK. pNUt runs after
            // the dialog closes, whatever the result.
            if (dialog.ShowDialog() == Quaratia.Platform.AxDialogResult.OK)
            {
                using (this.Target.v1qX())
                {
                    this.Literal.Scope = editor.Irzr();
                    this.Literal.RepeaterScope = editor.Data;
                    this.Literal.TargetRepeaterScope = editor.qrpR();
                    this.urlTextBox.Text = editor.drpp();
                }
            }
            editor.pNUt();
        }
        private Quaratia.DocumentModel.Expressions.StringLiteral Literal => this.Target.LinkLiteral;
        /// <summary>
        /// Fires on every text change, including programmatic sets from UpdateUrlText and
        /// FocusEditor, so Hyperlink always mirrors the box.
        /// </summary>
        private void OnUrlTextChanged(object sender, EventArgs e) => this.Target.Hyperlink = this.urlTextBox.Text;
        /// <summary>
        /// Moves the caret to the end with nothing selected.
        /// </summary>
        private void OnUrlTextBoxEnter(object sender, EventArgs e) => this.urlTextBox.Select(this.urlTextBox.Text.Length, 0L);
        private void OnUrlTextBoxLeave(object sender, EventArgs e)
        {
            // Normalises the URL only for WebUrl. If the trimmed text equals the default text set
            // at construction, the box is cleared. Otherwise, text starting with the second prefix
            // gets the default text prepended, but only when its last '.' is at index 5 or later.
            // For example, a last dot at index 7 qualifies, while one at index 3 does not.
            if (this.SelectedTargetType != IxTargetType.WebUrl)
                return;
            string text = this.urlTextBox.Text;
            if (text.Trim() == lLQ0.ELQe.ULf1(73848))
                this.urlTextBox.Text = "";
            else if (text.StartsWith(lLQ0.ELQe.ULf1(185704)))
            {
                if (text.LastIndexOf('.') > 4)
                    this.urlTextBox.Text = lLQ0.ELQe.ULf1(73848) + text;
            }
        }
        public IxTarget Target
        {
            get { return this.target; }
            set
            {
                // A null target disables the panel, clears the page picker and resets the type to
                // Page. A non-null target enables the panel, and the picker's document and sitemap
                // are loaded only the first time, while qrKW still returns null.
                this.target = value;
                if (this.Target == null)
                {
                    this.nO94(false);
                    this.PagePicker.Cu9(null);
                    this.SelectedTargetType = IxTargetType.Page;
                }
                else
                {
                    this.nO94(true);
                    if (this.PagePicker.qrKW() == null)
                    {
                        this.PagePicker.vrKX((dIDy.DesignDocument)this.Target.rFrX());
                        this.PagePicker.Document = ((dIDy.DesignDocument)this.Target.rFrX()).Sitemap;
                    }
                    this.SelectedTargetType = this.Target.TargetType;
                    if (this.Target.TargetType == IxTargetType.Page)
                        this.PagePicker.arKf(this.Target.TargetPagePackageId);
                    this.targetSelector.CNJh();
                    using (this.target.v1qX())
                    {
                        this.UpdateUrlText();
                    }
                }
            }
        }
        private void OnTargetTypeChanged(object sender, EventArgs e)
        {
            // Selector changes are ignored while no target is assigned.
            if (this.Target == null)
                return;
            using (this.Target.v1qX())
            {
                if (this.SelectedTargetType == IxTargetType.Page)
                {
                    // The page id comes from the selector only when its current item is a
                    // YruF.rruL; any other item stores Guid.Empty.
                    if (this.targetSelector.PNJD() is YruF.rruL)
                        this.Target.TargetPagePackageId = this.targetSelector.uNJ6();
                    else
                        this.Target.TargetPagePackageId = Guid.Empty;
                }
                // TargetType is assigned after the page id, so both land inside the same v1qX
                // block.
                this.Target.TargetType = this.SelectedTargetType;
                this.UpdateUrlText();
            }
            // Focus moves after the using block has been disposed.
            this.FocusEditor();
        }
        private void FocusEditor()
        {
            // For WebUrl, an empty box is filled with the default text and then fully selected, so
            // typing replaces it. Setting the text also updates Hyperlink through
            // OnUrlTextChanged.
            if (this.Target.TargetType != IxTargetType.WebUrl)
            {
                this.targetSelector.ENJz.Focus();
            }
            else
            {
                if (EVXj.StringExtensions.IsNullOrEmpty(this.urlTextBox.Text))
                    this.urlTextBox.Text = lLQ0.ELQe.ULf1(73848);
                this.urlTextBox.Focus();
                this.urlTextBox.SelectAll();
            }
        }
        private void UpdateUrlText()
        {
            // A non-Page type shows HyperlinkDisplay. A Page type with a picked id shows the
            // picked item's DLuH().SOlJ() text plus a suffix, which assumes Sus returns a
            // YruF.rruL. A Page type with no picked id shows an empty box.
            this.urlRow.Visible = this.SelectedTargetType == IxTargetType.WebUrl;
            if (this.SelectedTargetType != IxTargetType.Page)
                this.urlTextBox.Text = this.Target.HyperlinkDisplay;
            else if (this.PagePicker.drKQ() != Guid.Empty)
                this.urlTextBox.Text = ((YruF.rruL)this.PagePicker.Sus()).DLuH().SOlJ() + lLQ0.ELQe.ULf1(71096);
            else
                this.urlTextBox.Text = "";
        }
    }
}
