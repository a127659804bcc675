/*
 * Builds the inspector's widget-specific property controls and applies their edits to the selected
 * widgets. Each factory method creates a control and records it in two lookups indexed by control:
 * the affected ids in sj8k and the WidgetSpecificProps value in gj8A. The shared change handlers
 * read both back from the event sender and pick the rQF call or generic helper that matches that
 * property. The image, flip, SVG and vector-operation buttons set Info.Value to true on commands
 * obtained from Client.KF3R(). The vector-operation buttons are also kept in fields so that
 * command state-change events can update them later.
 */
using System;
using System.Collections.Generic;
using Quaratia.DocumentModel.Objects;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using CL3;
using CRj;
using cwp;
using DfF;
using FHt;
using FRF;
using fraD;
using LOj;
using LQ5;
using No7;
using Qw3;
using FormatPanels;
using RrbM;
using sWC;
using t7O;
using GridDefinitions;
using wWE;
using xrnm;

namespace QuaratiaRP.Extensions.Panes.Inspector
{
    public partial class WidgetPropertyWrapper : GridDefinitions.GridDefinition, drbs, co5
    {
        /// <summary>
        /// Shared handler for every boolean property control. It reads the ids and property
        /// registered for the sender and runs the branch for that property. A property with no
        /// branch changes nothing, but the button still takes focus at the end. When GjCa() returns
        /// false, the handler exits before any change is made and without refocusing.
        /// </summary>
        private void HandleBooleanControlChanged(object arg1, EventArgs arg2)
        {
            if (!GjCa()) return;

            var button = (XOw)arg1;

            var selected = button.Selected;
            // Both lookups are indexed by the button itself, so the button must have been
            // registered before this event fires, otherwise the lookup has no entry for it.
            var widgetObjects = sj8k[(kwG)button];
            var prop = gj8A[(kwG)button];

            if (prop == WidgetSpecificProps.AutoFitHeight)
            {    
                rQF.wOch(widgetObjects, selected);
            }
            else if (prop == WidgetSpecificProps.FitToImage)
            {
                rQF.iOYf(widgetObjects, selected);
            }
            else if (prop == WidgetSpecificProps.FitToContent)
            {
                rQF.YOYW(widgetObjects, selected, null);
            }
            else if (prop == WidgetSpecificProps.IsPercentWidth)
            {
                // The ids are narrowed to DynamicPanel widgets through OfTypeNames, and the
                // narrowed set is passed along with the full id collection.
                var widgets = LogicExtensions.OfTypeNames<DynamicPanel>(Widgets, widgetObjects);
                rQF.LOYM(widgetObjects, selected, widgets);
            }
            else if (prop == WidgetSpecificProps.ShowTreeNodeIcon)
            {
                // Builds one TreeNodeShowIconChange per tree node. Each change carries the node's
                // identity, its current icon flag and default image reference, and the new value.
                // The lambda reads button.Selected when it runs rather than using the local copied
                // above.
                tj0w(
                    widgetObjects,
                    new kHp.VHP<TreeNodeObject, EditBase>(node =>
                    {
                        var change = new TreeNodeShowIconChange(node.Id, node.ObjectPath, node.VMaster,
                            node.VUnit, node.ShowIcon, node.IconDefault.ImageReference, button.Selected);
                        return change;
                    })
                );
            }
            else if (prop == WidgetSpecificProps.Selected)
            {
                // Selected, Disable, ErrorStyle and Propagate share a shape: the ids, the new
                // flag, and the result of OjNo for the same ids.
                rQF.wOc0(widgetObjects, selected, OjNo(widgetObjects));
            }
            else if (prop == WidgetSpecificProps.Disable)
            {
                rQF.bOcb(widgetObjects, selected, OjNo(widgetObjects));
            }
            else if (prop == WidgetSpecificProps.ErrorStyle)
            {
                rQF.oOct(widgetObjects, selected, OjNo(widgetObjects));
            }
            else if (prop == WidgetSpecificProps.AutoFitWidth)
            {
                rQF.XOcU(widgetObjects, selected);
            }
            else if (prop == WidgetSpecificProps.IsolateSelectionButtons)
            {
                rQF.uOYt(
                    widgetObjects,
                    selected,
                    LogicExtensions.OfTypeNames(Widgets, widgetObjects)
                );
            }
            else if (prop == WidgetSpecificProps.IsolateRadioButtons)
            {
                rQF.cOY8(
                    widgetObjects,
                    selected,
                    LogicExtensions.OfTypeNames(Widgets, widgetObjects)
                );
            }
            else if (prop == WidgetSpecificProps.PreserveCorners)
            {
                rQF.KOYL(widgetObjects, selected);
            }
            else if (prop == WidgetSpecificProps.Propagate)
            {
                rQF.qOIG(widgetObjects, selected, OjNo(widgetObjects));
            }
            else if (prop == WidgetSpecificProps.FitToHtmlContent)
            {
                var widgets = LogicExtensions.OfTypeNames<Repeater>(Widgets, widgetObjects);
                // Generic path: cjNZ receives the narrowed widgets, the new value, a getter and a
                // setter for the property, and true as its final argument.
                this.cjNZ<bool, Repeater>(
                    widgets,
                    selected,
                    repeater => repeater.FitToHtmlContent,
                    (repeater, value) => repeater.FitToHtmlContent = value,
                    true
                );
            }
            else if (prop == WidgetSpecificProps.Readonly)
            {
                var inputWidgets = LogicExtensions.OfTypeNames<PlainTextObject>(Widgets, widgetObjects);
                this.cjNZ<bool, PlainTextObject>(
                    inputWidgets,
                    selected,
                    input => input.ReadOnly,
                    (input, value) => input.ReadOnly = value,
                    true
                );
            }
            else if (prop == WidgetSpecificProps.AutoUpdate)
            {
                var widgets = LogicExtensions.OfTypeNames(Widgets, widgetObjects);
                // Unlike the other cjNZ calls, the type argument here is sR1 while the ids are
                // narrowed by the non-generic OfTypeNames overload.
                this.cjNZ<bool, sR1>(
                    widgets,
                    selected,
                    widget => widget.AutoUpdate,
                    (widget, value) => widget.AutoUpdate = value,
                    true
                );
            }

            button.Focus();
        }

        /// <summary>
        /// Returns the outer grid, with the header in the first cell and the textbox in the second.
        /// The textbox, not the grid, is registered because the string and suggestion handlers
        /// receive the textbox as sender. Which extra behaviour and handlers the textbox gets
        /// depends on prop. Other property values get a plain textbox with no change handler.
        /// </summary>
        private kwG AddTextBoxControl(
            ICollection<string> ids,
            WidgetSpecificProps prop,
            string text,
            string placeholder = null
        ) {
            var stack = new GridDefinitions.GridDefinition();
            // Two Fit entries and one Star entry with spacing 4 lay out the header and the
            // textbox.
            stack.qYrN(new[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Fit });
            stack.CYrC(new[] { GridSizing.GridSize.Star });
            stack.eYjO(4);
            stack.lYUx(FormatPanel.CreateHeader(text, false), true);

            var textbox = new mWT();
            textbox.OYyv(true);

            if (placeholder != null)
            {
                textbox.GYyb(placeholder);
            }

            // SelectionGroup and AssignRadio take free text with suggestions. The suggestion list
            // is refreshed both when the list is requested and when it opens, and
            // HandleStringControlChanged is subscribed through SYKr.
            if (prop == WidgetSpecificProps.SelectionGroup || prop == WidgetSpecificProps.AssignRadio)
            {
                textbox.zY5h(true);
                textbox.IY5x(true);
                textbox.sY5U(true);
                textbox.SYKr(new EventHandler(HandleStringControlChanged));
                textbox.IYJS(new EventHandler<B5z.g5l>(HandleSuggestionsRequested));
                textbox.oYo8(new EventHandler(HandleSuggestionsOpened));
            }
            else if (prop == WidgetSpecificProps.DPScrollBars)
            {
                // DPScrollBars and InputType offer a fixed list set through bYyf and subscribe
                // HandleStringControlChanged through TYJG instead.
                textbox.iY5f(false);
                textbox.tYy7(true);
                textbox.bYyf(PanelFunctions.ScrollBarNames);
                textbox.TYJG(new EventHandler(HandleStringControlChanged));
            }
            else if (prop == WidgetSpecificProps.InputType)
            {
                textbox.iY5f(false);
                textbox.tYy7(true);
                // The list entries come from InputTypeFunctions.AllTypes() in order, and the
                // change handler later indexes the same sequence, so both sides must keep that
                // order.
                textbox.bYyf(jHD.Select<InputType, string>(InputTypeFunctions.AllTypes(), type => type.ToString()));
                textbox.TYJG(new EventHandler(HandleStringControlChanged));
            }

            textbox.BY5F(ControlSize.Regular);
            stack.lYUx(textbox, true);

            sj8k[(kwG)textbox] = ids;
            gj8A[(kwG)textbox] = prop;

            return stack;
        }

        private void HandleSuggestionsOpened(object arg1, EventArgs arg2)
        {
            UpdateGroupSuggestions(arg1);
        }

        private void HandleSuggestionsRequested(object arg1, B5z.g5l arg2)
        {
            UpdateGroupSuggestions(arg1);
        }

        /// <summary>
        /// Replaces the textbox's suggestion list with rQF.KOIO(false) for SelectionGroup or
        /// rQF.KOIO(true) for AssignRadio. For any other property the list is left unchanged.
        /// </summary>
        private void UpdateGroupSuggestions(object sender)
        {
            var textbox = (mWT)sender;
            var prop = gj8A[(kwG)textbox];

            if (prop == WidgetSpecificProps.SelectionGroup)
            {
                textbox.bYyf(rQF.KOIO(false));
            }
            else if (prop == WidgetSpecificProps.AssignRadio)
            {
                textbox.bYyf(rQF.KOIO(true));
            }
        }

        /// <summary>
        /// Applies a committed text or list choice to the registered ids. Only the SelectionGroup
        /// and DPScrollBars branches consult GjCa(). The InputType and AssignRadio branches call
        /// AjNf directly with an rQF method group, the ids and the new value.
        /// </summary>
        private void HandleStringControlChanged(object obj, EventArgs args)
        {
            var textbox = (mWT)obj;

            var pageIds = sj8k[(kwG)textbox];
            var prop = gj8A[(kwG)textbox];

            if (prop == WidgetSpecificProps.SelectionGroup)
            {
                if (!GjCa()) return;

                rQF.bOIq(pageIds, textbox.Text, OjNo(pageIds));
            }
            else if (prop == WidgetSpecificProps.DPScrollBars)
            {
                if (!GjCa()) return;

                // The value from sYSN() is cast straight to PanelScrollbars, so the order of
                // PanelFunctions.ScrollBarNames has to line up with that enum's values.
                rQF.EOYX(
                    pageIds,
                    (PanelScrollbars)textbox.sYSN(),
                    LogicExtensions.OfTypeNames<DynamicPanel>(Widgets, pageIds)
                );
            }
            else if (prop == WidgetSpecificProps.InputType)
            {
                this.AjNf<InputType>(
                    rQF.sOnc,
                    sj8k[(kwG)textbox],
                    jHD.c2ed<InputType>(InputTypeFunctions.AllTypes())[textbox.sYSN()]
                );
            }
            else if (prop == WidgetSpecificProps.AssignRadio)
            {
                this.AjNf<string>(
                    rQF.lOnU,
                    sj8k[(kwG)textbox],
                    textbox.Text
                );
            }
        }

        /// <summary>
        /// Only ImportImage is supported, and any other property throws with the property in the
        /// message. When ids contains the specific id passed to qESJ, the LaV variant is built
        /// instead of zaK. Both variants use a 32 by 32 size and false for the last argument.
        /// </summary>
        private kwG AddImageControl(ICollection<string> ids, WidgetSpecificProps prop)
        {
            zaK c;
            if (prop == WidgetSpecificProps.ImportImage)
            {
                if (!ids.Contains(xraI.qESJ(17656)))
                {
                    c = new zaK(this, ids, prop, new wrnp(32, 32), false);
                }
                else
                {
                    c = new LaV(this, ids, prop, new wrnp(32, 32), false);
                }
            }
            else
            {
                throw new Exception(string.Format(xraI.qESJ(86460), prop));
            }

            // Registration is keyed by the control returned from FOZR(), since that is what raises
            // events, while the zaK wrapper itself is what gets returned.
            sj8k[(kwG)c.FOZR()] = ids;
            gj8A[(kwG)c.FOZR()] = prop;

            return c;
        }

        /// <summary>
        /// Horizontal button group with two buttons whose image and tooltip come from the GcaP and
        /// icaM commands. Only the ids are registered, with no property entry in gj8A.
        /// </summary>
        private kwG AddSegmentedTabsImageControl(ICollection<string> ids)
        {
            var tabImageButtons = new AwM(true, 0, true, null)
            {
                Vertical = false
            };
            tabImageButtons.NYxC(11);
            sj8k[(kwG)tabImageButtons] = ids;

            var button1 = new MWO
            {
                Image = Client.KF3R().GcaP().och9(),
                ToolTip = Client.KF3R().GcaP().xchs(),
            };
            button1.fYdw(ControlSize.Regular);
            button1.eYmH(new EventHandler<P57.H55>(TabImageButtonClick));

            var button2 = new MWO
            {
                Image = Client.KF3R().icaM().och9(),
                ToolTip = Client.KF3R().icaM().xchs(),
            };
            button2.fYdw(ControlSize.Regular);
            button2.eYmH(new EventHandler<P57.H55>(TabImageDefaultButtonClick));

            tabImageButtons.LYU6(new kwG[]
            {
                button1,
                button2
            });

            return tabImageButtons;
        }

        private void TabImageButtonClick(object arg1, EventArgs arg2)
        {
            // Setting Info.Value to true is the way every button in this group triggers its
            // command.
            Client.KF3R().GcaP().Info.Value = true;
        }

        private void TabImageDefaultButtonClick(object arg1, EventArgs arg2)
        {
            Client.KF3R().icaM().Info.Value = true;
        }

        /// <summary>
        /// One Fit-by-Fit cell with spacing 5 holding a link-style button that uses the gj84 font.
        /// The wrapper is registered under SvgToShapes, and clicking the button triggers the rcML
        /// command.
        /// </summary>
        private kwG AddSvgButtonsControl(ICollection<string> ids)
        {
            GridDefinitions.GridDefinition wrapper;
            MWO button;
            wrapper = new GridDefinitions.GridDefinition();
            wrapper.qYrN(new[] { GridSizing.GridSize.Fit });
            wrapper.CYrC(new[] { GridSizing.GridSize.Fit });
            wrapper.eYjO(5);

            button = new MWO(
                nf1.i2JE(xraI.qESJ(86556)),
                ControlSize.Regular,
                false,
                true,
                ControlContext.Panel)
            {
                Link = true,
            };
            button.bYLx(true);
            button.Font = gj84;
            
            sj8k[(kwG)wrapper] = ids;
            gj8A[(kwG)wrapper] = WidgetSpecificProps.SvgToShapes;

            button.eYmH(new EventHandler<P57.H55>(SvgToShapesButtonClick));
            
            wrapper.LYU6(new kwG[] { button });

            return wrapper;
        }

        private void SvgToShapesButtonClick(object arg1, P57.H55 arg2)
        {
            Client.KF3R().rcML().Info.Value = true;
        }

        /// <summary>
        /// Same horizontal-group layout as the tab image buttons, with spacing 11. The horizontal
        /// and vertical flip buttons trigger the Cca4 and nca5 commands. Only the ids are
        /// registered.
        /// </summary>
        private kwG AddFlipButtons(ICollection<string> ids)
        {
            var button = new AwM(true, 0, true, null)
            {
                Vertical = false
            };
            button.NYxC(11);
            
            sj8k[(kwG)button] = ids;

            var flipHorizontalButton = new MWO
            {
                Image = c77.flip_horizontal_12,
                ToolTip = nf1.i2JE(xraI.qESJ(86602)),
            };
            flipHorizontalButton.fYdw(ControlSize.Regular);
            flipHorizontalButton.eYmH(new EventHandler<P57.H55>(FlipHorizontalButtonClick));

            var flipVerticalButton = new MWO
            {
                Image = c77.flip_vert_12,
                ToolTip = nf1.i2JE(xraI.qESJ(86636)),
            };
            flipVerticalButton.fYdw(ControlSize.Regular);
            flipVerticalButton.eYmH(new EventHandler<P57.H55>(FlipVerticalButtonClick));

            button.LYU6(new kwG[]
            {
                flipHorizontalButton,
                flipVerticalButton
            });

            return button;
        }

        private void FlipHorizontalButtonClick(object arg1, EventArgs arg2)
        {
            Client.KF3R().Cca4().Info.Value = true;
        }

        private void FlipVerticalButtonClick(object arg1, EventArgs arg2)
        {
            Client.KF3R().nca5().Info.Value = true;
        }

        /// <summary>
        /// Builds four buttons for unite, subtract, intersect and exclude. Each button is stored in
        /// a field so that the state-changed handlers can reach it after this method returns. Each
        /// one subscribes through qchH to its command's state event and hooks a click handler.
        /// </summary>
        private kwG AddVectorOpsButtons(ICollection<string> ids)
        {
            var button = new AwM(true, 0, true, null)
            {
                Vertical = false
            };
            button.NYxC(11);

            sj8k[(kwG)button] = ids;
            gj8A[(kwG)button] = WidgetSpecificProps.VectorOps;

            yj83 = new MWO
            {
                Image = c77.unite,
                ToolTip = nf1.i2JE(xraI.qESJ(57412))
            };
            yj83.fYdw(ControlSize.Regular);
            // The subscription is made before the click handler is attached, and it stays on the
            // command object after this method returns.
            Client.KF3R().Rcaj().qchH(new EventHandler(UniteStateChanged));
            yj83.eYmH(new EventHandler<P57.H55>(UnitButtonClick));

            sj8F = new MWO
            {
                Image = c77.subtract,
                ToolTip = nf1.i2JE(xraI.qESJ(57426))
            };
            sj8F.fYdw(ControlSize.Regular);
            Client.KF3R().dcaq().qchH(new EventHandler(SubtractStateChanged));
            sj8F.eYmH(new EventHandler<P57.H55>(SubtractButtonClick));

            Hj8S = new MWO
            {
                Image = c77.intersect,
                ToolTip = nf1.i2JE(xraI.qESJ(57446))
            };
            Hj8S.fYdw(ControlSize.Regular);
            Client.KF3R().YcaO().qchH(new EventHandler(IntersectStateChanged));
            Hj8S.eYmH(new EventHandler<P57.H55>(oj0g));

            tj85 = new MWO
            {
                Image = c77.exclude,
                ToolTip = nf1.i2JE(xraI.qESJ(57468))
            };
            tj85.fYdw(ControlSize.Regular);
            Client.KF3R().vcal().qchH(new EventHandler(Uj0q));
            tj85.eYmH(new EventHandler<P57.H55>(Kj0Y));

            button.LYU6(new kwG[]
            {
                yj83,
                sj8F,
                Hj8S,
                tj85
            });

            return button;
        }

        /// <summary>
        /// Mirrors the unite command's echZ() result onto its button through VYLW. The subtract and
        /// intersect handlers below do the same for their own buttons.
        /// </summary>
        private void UniteStateChanged(object arg1, EventArgs arg2)
        {
            yj83.VYLW(Client.KF3R().Rcaj().echZ());
        }

        private void UnitButtonClick(object arg1, EventArgs args)
        {
            // Clicking triggers the unite command, and any resulting state change flows back
            // through UniteStateChanged.
            Client.KF3R().Rcaj().Info.Value = true;
        }

        private void SubtractStateChanged(object arg1, EventArgs arg2)
        {
            sj8F.VYLW(Client.KF3R().dcaq().echZ());
        }

        private void SubtractButtonClick(object arg1, EventArgs args)
        {
            Client.KF3R().dcaq().Info.Value = true;
        }

        private void IntersectStateChanged(object arg1, EventArgs arg2)
        {
            Hj8S.VYLW(Client.KF3R().YcaO().echZ());
        }
    }
}
