/*
 * Provides editing panels for the hyHH entries kept in the M194 list of a b1Fp. XNHC edits one
 * hyHH: a checkbox sets Disabled, a name textbox sets Name, and a two-way switch picks whether
 * Text comes from a free textbox or a font combo box, recording that choice in FontFace. gNTO
 * shows one XNHC for each entry, adds and removes entries together with their panels, and hides
 * the separator of the last panel. When the list is empty, gNTO swaps Wrapper out of LeftStack for
 * a placeholder built by BuildEmptyState. XNHC reports remove clicks through a weak event that
 * gNTO subscribes to.
 */
using System;
using System.Collections.Generic;
using AIVB;
using Quaratia.Platform;
using b14t;
using BAW8;
using D1Fz;
using eVaz;
using FyHT;
using hOM0;
using HUwh;
using jUo0;
using KUQl;
using lLQ0;
using Size2D = global::Geometry.Size2D;
using LNqQ;
using nUd5;
using oOIL;
using pIyO;
using POUh;
using SNHR;
using vUEa;
using WUWq;
using XOFN;
using YUp2;

namespace SNHR
{
    internal class XNHC : oUEl
    {
        /// <summary>
        /// The entry this panel edits; gNTO reads it when the panel asks to be removed, to drop the
        /// same entry from the list.
        /// </summary>
        public readonly hyHH iNTr;
        private readonly wOMe contentPanel;
        private readonly wOMe fontPanel;
        private readonly PUQK textTextbox;
        private readonly bUoe fontComboBox;
        private readonly SimpleButtonGroup modeSwitch;
        private IUwm disabledCheckbox;
        private YOFg separator;
        /// <summary>
        /// Listeners added through dNHp and dropped through KNHz; OnRemoveClicked raises it with
        /// this panel as sender.
        /// </summary>
        private readonly SimpleWeakEvent removeHandlers;

        /// <summary>
        /// Set by the owning list, which hides the separator only on the last panel.
        /// </summary>
        public void lNH6(bool visible)
        {
            separator.Visible = visible;
        }

        private void OnDisabledChanged(object sender, EventArgs e)
        {
            iNTr.Disabled = disabledCheckbox.Selected;
        }

        private void OnNameChanged(object sender, EventArgs e)
        {
            iNTr.Name = ((PUQK)sender).Text;
        }

        /// <summary>
        /// Text is shared by both modes. Typing in the textbox changes it only while FontFace is
        /// off, and OnFontChanged does the same for the combo box while it is on.
        /// </summary>
        private void OnTextChanged(object sender, EventArgs e)
        {
            if (!iNTr.FontFace)
                iNTr.Text = textTextbox.Text;
        }

        private void OnFontChanged(object sender, EventArgs e)
        {
            if (iNTr.FontFace)
                iNTr.Text = fontComboBox.Text;
        }

        public void dNHp(EventHandler handler)
        {
            removeHandlers.Add(handler, true);
        }

        public void KNHz(EventHandler handler)
        {
            removeHandlers.Remove(handler);
        }

        private void OnRemoveClicked(object sender, c14w e)
        {
            removeHandlers.Raise(this, e);
        }

        /// <summary>
        /// Index 0 shows the textbox and any other index shows the font panel. Switching modes does
        /// not copy text between the two controls, so Text keeps the last value written until the
        /// newly shown control changes.
        /// </summary>
        private void OnModeChanged(object sender, EventArgs e)
        {
            var shown = modeSwitch.SelectedIndex != 0 ? (YOFg)fontPanel : textTextbox;
            var hidden = shown == textTextbox ? (YOFg)fontPanel : textTextbox;
            contentPanel.nOF7(hidden, shown);
            iNTr.FontFace = shown == fontPanel;
        }
    }
}
namespace FNTA
{
    public class gNTO : oUEl
    {
        /// <summary>
        /// Holds the panel list; ShowList and ShowEmptyState put either this or AboutsPaneElement
        /// into LeftStack, never both.
        /// </summary>
        private readonly JUpJ Wrapper;
        private wOMe AboutsPanel;
        private oUEl AboutsPaneElement;
        private zOIq AddButton;
        private zOIq RemoveButton;
        private yUdP HeaderText;
        private GridDefinition LeftStack;
        private b1Fp Actions;

        /// <summary>
        /// Builds the placeholder shown while the list is empty: a header line above bars of fixed
        /// size (a row of 130, 35 and 35 wide, then one 200 wide, all 7 high). They sit in a 205 by
        /// 70 box inside an element that fills the available space.
        /// </summary>
        private void BuildEmptyState()
        {
            var placeholderPanel = new wOMe(true, 0, true, (IEnumerable<YOFg>)null);
            var headerText = new yUdP("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            headerText.Text = sIVi.UIVh(ELQe.ULf1(146572));
            headerText.HorizontalAlignment = AxStringAlignment.Center;
            headerText.jLZp(ELQe.ULf1(31572));
            headerText.KO99(new BoundingBox(0, 0, 0, 10));
            var rowPanel = new wOMe(true, 0, true, (IEnumerable<YOFg>)null);
            rowPanel.Vertical = false;
            rowPanel.KO99(new BoundingBox(0, 0, 0, 7));
            var firstBar = new YOFg();
            firstBar.BO9L(new Size2D(130, 7));
            firstBar.DLlo(ELQe.ULf1(143888));
            firstBar.KO99(new BoundingBox(0, 0, 8, 0));
            var secondBar = new YOFg();
            secondBar.BO9L(new Size2D(35, 7));
            secondBar.DLlo(ELQe.ULf1(143888));
            secondBar.KO99(new BoundingBox(0, 0, 4, 0));
            var thirdBar = new YOFg();
            thirdBar.BO9L(new Size2D(35, 7));
            thirdBar.DLlo(ELQe.ULf1(143888));
            rowPanel.WOFX(new YOFg[] { firstBar, secondBar, thirdBar });
            var wideBar = new YOFg();
            wideBar.BO9L(new Size2D(200, 7));
            wideBar.DLlo(ELQe.ULf1(143888));
            placeholderPanel.WOFX(new YOFg[] { headerText, rowPanel, wideBar });
            var centered = new oUEl(LayoutAlignment.Fill, LayoutAlignment.Fill, default(BoundingBox));
            centered.HorizontalAlignment = LayoutAlignment.Center;
            centered.VerticalAlignment = LayoutAlignment.Near;
            centered.KO99(new BoundingBox(0, 40, 0, 0));
            centered.Content = placeholderPanel;
            centered.BO9L(new Size2D(205, 70));
            var emptyState = new oUEl(LayoutAlignment.Fill, LayoutAlignment.Fill, default(BoundingBox));
            emptyState.HorizontalAlignment = LayoutAlignment.Fill;
            emptyState.VerticalAlignment = LayoutAlignment.Fill;
            emptyState.Content = centered;
            AboutsPaneElement = emptyState;
        }

        public b1Fp bNTj()
        {
            return Actions;
        }

        /// <summary>
        /// The same yV7Q test on M194 that OnActionRemoved uses picks between building the list and
        /// showing the placeholder.
        /// </summary>
        public void sNTb(b1Fp value)
        {
            Actions = value;
            AboutsPanel.jLpp();
            if (mVap.yV7Q<hyHH>(Actions.M194()))
            {
                ShowList();
                foreach (var action in Actions.M194())
                    AddActionPanel(action);
                UpdateSeparators();
                AboutsPanel.COF6(false, false);
            }
            else
                ShowEmptyState();
        }

        private void AddActionPanel(hyHH action)
        {
            var panel = new XNHC(action);
            panel.dNHp(new EventHandler(OnActionRemoved));
            AboutsPanel.vOFS(panel, true);
        }

        /// <summary>
        /// Every child is cast to XNHC, so AboutsPanel may hold only these panels. With three
        /// panels, last is 2, so panels 0 and 1 show a separator and panel 2 hides it; with none,
        /// last is -1 and the loop does not run.
        /// </summary>
        private void UpdateSeparators()
        {
            var last = mVap.Count(AboutsPanel.mOsB()) - 1;
            for (var i = 0; i < mVap.Count(AboutsPanel.mOsB()); i++)
                ((XNHC)AboutsPanel.mOFa(i)).lNH6(i != last);
        }

        /// <summary>
        /// The entry leaves the model before its panel leaves the view. Separators are then
        /// recomputed, so the new last panel loses its separator, and the placeholder returns once
        /// the list is empty.
        /// </summary>
        private void OnActionRemoved(object sender, EventArgs e)
        {
            var panel = (XNHC)sender;
            var action = panel.iNTr;
            Actions.M194().Remove(action);
            panel.KNHz(new EventHandler(OnActionRemoved));
            mVap.eVRb<YOFg>(AboutsPanel, panel);
            AboutsPanel.ALWB(panel);
            UpdateSeparators();
            if (!mVap.yV7Q<hyHH>(Actions.M194()))
                ShowEmptyState();
        }

        /// <summary>
        /// ShowList runs first so Wrapper is back in LeftStack before the new panel is added. Then
        /// the new last panel's rOs2 value is passed to Wrapper.
        /// </summary>
        private void OnAddClicked(object sender, c14w e)
        {
            ShowList();
            var action = new hyHH(Actions.FORD(), "");
            Actions.M194().Add(action);
            AddActionPanel(action);
            UpdateSeparators();
            Wrapper.CUzA(mVap.Last<YOFg>(AboutsPanel.mOsB()).rOs2());
        }

        private void OnSettingsClicked(object sender, c14w e)
        {
            new NNqo(Actions).cNUw();
        }

        /// <summary>
        /// Has no guard; it is called only from sNTb and after a removal leaves the list empty.
        /// </summary>
        private void ShowEmptyState()
        {
            LeftStack.ALWB(Wrapper);
            LeftStack.vOFS(AboutsPaneElement, true);
        }

        private void ShowList()
        {
            // Swaps only when AboutsPaneElement is among LeftStack's children, so calling this
            // while the list is already shown does not insert Wrapper a second time.
            if (mVap.IVRU<YOFg>(LeftStack.mOsB(), AboutsPaneElement))
            {
                LeftStack.ALWB(AboutsPaneElement);
                LeftStack.vOFS(Wrapper, true);
            }
        }
    }
}
