/*
 * Runs a panel that edits a text style for the client's diagram. BuildLayout stacks an option
 * check box, a framed style editor and a row of reset, apply and close buttons. The edited style
 * lives in the editor, and the Style property swaps it while moving the property-change handler
 * from the old style to the new one, which keeps the check box in step. Document changes reload
 * the style sheet into the editor. Reset copies the controller's style into the edited one, Apply
 * passes a copy built from it to the controller, and closing clears the style, drops the document
 * handler and releases the client.
 */
namespace WTz
{
    using sQP;
    using eCr;
    using fgy;
    using GridSizing;
    using QuaratiaRPHelper.RPComponents.Views;
    using sO9;
    using LOj;
    using Err8;
    using lEp;
    using GridDefinitions;
    using doC;
    using kWb;
    using sWC;
    using C5a;
    using u7n;
    using OUX;
    using P57;
    using NrVy;
    using SouS;
    using sHu;
    using qw3;
    using DfF;
    using mEc;
    using s2d;
    using veD;
    using Qw3;
    using fraD;
    using brkM;
    using f5i;
    using Quaratia;
    using System;
    using Quaratia.Constants;
    using Quaratia.Platform;
    using Quaratia.Platform.Controls;
    using Quaratia.DocumentModel.Saving;



    public partial class WTl : hEL
    {
        private coO client;

        private XOw optionCheckBox;

        private xEM styleEditor;

        /// <summary>
        /// True while UpdateCheckBox writes the check box, so OnCheckBoxChanged does not echo that
        /// write back into the editor.
        /// </summary>
        private bool isUpdating;

        private void OnPanelClosed(object sender, F5X e)
        {
            OYUP();
            // Goes through the setter, which hands the handler to the outgoing style via TnnT,
            // loads null into the editor and refreshes the check box; it must run while Client is
            // still set.
            Style = null;
            // Detached so a later document change does not call RefreshStyleSheet after Client is
            // cleared below.
            Client.MF3x().DocumentChanged -= new System.EventHandler<j5B<DocumentChangeAction>>(this.OnDocumentChanged);

            // Focus goes back only when the diagram editor is an HQ4; any other editor is left
            // alone.
            if (Client.DiagramEditor is HQ4 hQ)
            {
                hQ.Focus();
            }

            Client = null;
        }

        private void OnDocumentChanged(object sender, j5B<DocumentChangeAction> e)
        {
            // Every change action reloads the whole style sheet, whatever kind of action it was.
            RefreshStyleSheet(Client);
        }

        private void RefreshStyleSheet(coO source) => styleEditor.m7D1<rrra>(source.bF35().StyleSheet);

        private coO Client
        {
            get
            {
                return this.client;
            }

            set
            {
                this.client = value;
            }
        }

        private Lrks Controller => Client.Controller;

        private rrra Style
        {
            get
            {
                return styleEditor.Style;
            }

            set
            {
                // Checked before K7Do, because the getter reads the editor and would return the
                // incoming style afterwards.
                if (Style != null)
                {
                    Style.TnnT(new System.EventHandler<R7b<PName>>(this.OnStylePropertyChanged));
                }

                styleEditor.K7Do(value, true);
                UpdateCheckBox();

                // Style is now the incoming value; a null style gets no handler.
                if (Style != null)
                {
                    Style.tnnf(new System.EventHandler<R7b<PName>>(this.OnStylePropertyChanged));
                }
            }
        }

        private void BuildLayout(double editorSize)
        {
            // One star column and three rows, Fit, Star, Fit, which hold the check box, the framed
            // editor and the button grid in that order, so the editor takes the leftover height.
            GridDefinitions.GridDefinition container = new GridDefinitions.GridDefinition();
            container.eYjO(hEL.L7Nx);
            container.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
            container.qYrN(new GridSizing.GridSize[]
            {
            GridSizing.GridSize.Fit,
            GridSizing.GridSize.Star,
            GridSizing.GridSize.Fit
            });
            XOw w = new(string.Empty, ControlSize.Regular, true, false, false, true);
            w.bYLx(true);
            w.Text = DfF.nf1.i2JE(fraD.xraI.qESJ(135466));
            this.optionCheckBox = w;
            this.optionCheckBox.eqvX(new System.EventHandler(this.OnCheckBoxChanged));
            this.styleEditor = new xEM(editorSize, ControlSize.Regular, true);
            styleEditor.zFEJ(true, new PName[] { PName.IX_STYLES });
            styleEditor.zFEJ(false, new PName[] { PName.BOLD, PName.ITALIC });
            kWb.uWV uWV = new(fraD.xraI.qESJ(133164), true, false, null)
            {
                Content = this.styleEditor
            };
            uWV.UY3p(new prKz(1d));
            uWV.UY3z(true);
            uWV.xFEv(fraD.xraI.qESJ(31478));
            GridDefinitions.GridDefinition buttons = new GridDefinitions.GridDefinition();
            buttons.tYj7(5d);
            buttons.vYrz(hEL.L7Nx);
            buttons.PYL2(new prKz(0d, 5d, 0d, 0d));
            // First column is fixed at 80, the same width given to both MWO buttons through
            // eYL5(80).
            buttons.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Fixed(80d, double.MinValue), GridSizing.GridSize.Star });
            buttons.qYrN(new GridSizing.GridSize[]
            {
            GridSizing.GridSize.Fit,
            GridSizing.GridSize.Fit,
            GridSizing.GridSize.Fit
            });
            MWO mwo = new(DfF.nf1.i2JE(fraD.xraI.qESJ(20982)), ControlSize.Regular, true, true, ControlContext.Panel);
            mwo.eYL5(80d);
            mwo.eYmH(new System.EventHandler<H55>(this.OnResetClick));
            MCy mcy = new(DfF.nf1.i2JE(fraD.xraI.qESJ(135488)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
            MWO mwo2 = new(DfF.nf1.i2JE(fraD.xraI.qESJ(135566)), ControlSize.Regular, true, true, ControlContext.Panel);
            mwo2.eYL5(80d);
            mwo2.eYmH(new System.EventHandler<H55>(this.OnApplyClick));
            MCy mcy2 = new(DfF.nf1.i2JE(fraD.xraI.qESJ(135580)), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Small, true);
            CancelButton closeButton = new()
            {
                Text = DfF.nf1.i2JE(fraD.xraI.qESJ(56812))
            };
            closeButton.AutoWidth = true;
            closeButton.eYmH(new System.EventHandler<H55>(this.C7Ng));
            UIBase rOR = new()
            {
                VerticalAlignment = LayoutAlignment.Fit,
                HorizontalAlignment = LayoutAlignment.Far,
                Content = closeButton
            };
            rOR.PYL2(new prKz(0d, 10d, 0d, 0d));
            // Six children for two columns and three rows; the blank kwG sits before rOR so the
            // close button holder lands in the last cell, aligned far.
            buttons.LYU6(new kwG[] { mwo, mcy, mwo2, mcy2, new kwG(), rOR });
            container.LYU6(new kwG[] { this.optionCheckBox, uWV, buttons });
            lYUx(container, true);
        }

        private void OnStylePropertyChanged(object sender, System.EventArgs e)
        {
            UpdateCheckBox();
        }

        private void UpdateCheckBox()
        {
            // The scope built from SetUpdating and false brackets the write, so the check box
            // event raised by this assignment is ignored by OnCheckBoxChanged.
            using (Disposal.DisposableAction scope = Disposal.DisposableAction.Set(new JHH<bool>(this.SetUpdating), false))
            {
                optionCheckBox.Selected = styleEditor.S7pe();
            }
        }

        private void OnCheckBoxChanged(object sender, System.EventArgs e)
        {
            if (!isUpdating)
            {
                // Only user clicks reach the editor.
                styleEditor.f7p1(optionCheckBox.Selected);
            }
        }

        private void OnResetClick(object sender, H55 e)
        {
            ResetToSelectionStyle();
        }

        private void ResetToSelectionStyle()
        {
            rrra rrra = Style;
            // Pulls the controller's style into the edited style object itself, not into a copy.
            rrra.HnnR(Controller.Style);
            // Both flags are read before the Typeface assignment and written back after, so
            // whatever that assignment does to them is undone; NncM and hncH also take the saved
            // kncW flag.
            bool overridden = rrra.znc3().Overridden;
            bool overridden2 = rrra.kncW().Overridden;
            rrra.Typeface = Controller.Style.TypefaceForRender;
            rrra.znc3().Overridden = overridden;
            rrra.kncW().Overridden = overridden2;
            rrra.NncM().Overridden = overridden2;
            rrra.hncH().Overridden = overridden2;
            // Assigning the same object runs the setter anyway: the handler is passed off and back
            // on, K7Do reloads the editor with the changed values and the check box is refreshed.
            Style = rrra;
        }

        private void OnApplyClick(object sender, H55 e)
        {
            OYUP();
            // Bold and Italic below are set on this created rrra, not on Style.
            rrra rrra = rrra.Create(Style.YnnL(), fraD.xraI.qESJ(135672), null, Capabilities.All);
            // When xnPG(false) is true for the typeface, Bold and Italic are set to IGNORE before
            // the result goes to the controller.
            if (rrra.Typeface.xnPG(false))
            {
                rrra.Bold = BoolOverride.IGNORE;
                rrra.Italic = BoolOverride.IGNORE;
            }

            Controller.ccmh(rrra.YnnL());
        }

        /// <summary>
        /// Target of the DisposableAction in UpdateCheckBox.
        /// </summary>
        private void SetUpdating(bool value) => isUpdating = value;
    }
}
