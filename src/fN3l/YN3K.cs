/*
 * Builds a settings view whose controls read and write values held by xN3S and by a
 * documentSettings object taken from Configuration. The constructor lays out an enabled check box,
 * a list panel with a combo box and add/remove buttons, a grid of eight labelled text boxes, and
 * an option check box. Each change handler writes its control's value straight back through an
 * xN3S member or documentSettings. The Configuration setter loads every control from those same
 * sources and rebuilds itemEditors, one omr.Fmx per stored item in the stored order.
 * ShowItemEditor keeps the shown editor in the slot directly after listPanel.
 */
using System;
using System.Collections.Generic;

namespace fN3l
{
    public class YN3K : gN3Z.rN3X
    {
        /// <summary>
        /// Its Selected state goes both to settingsPanel.nO94 and to xN3S.pyY1, here and in the
        /// Configuration setter.
        /// </summary>
        HUwh.IUwm enabledCheckBox;
        hOM0.wOMe settingsPanel;
        hOM0.wOMe listPanel;
        Quaratia.Components.ComboBox itemList;
        oOIL.zOIq removeButton;
        KUQl.PUQK objectIdHeadingBox;
        KUQl.PUQK headingBox2;
        KUQl.PUQK headingBox3;
        KUQl.PUQK headingBox4;
        KUQl.PUQK headingBox5;
        KUQl.PUQK headingBox6;
        KUQl.PUQK headingBox7;
        KUQl.PUQK headingBox8;
        /// <summary>
        /// Kept parallel to xN3S.myYO(): entry i edits stored item i. Configuration, OnAddClicked
        /// and OnRemoveClicked each change both sides together so the combo box index can address
        /// either.
        /// </summary>
        List<omr.Fmx> itemEditors;
        /// <summary>
        /// Null until Configuration is assigned; OnOptionChanged reads it, so the option check box
        /// depends on Configuration having been set first.
        /// </summary>
        ayEt.GyEw documentSettings;
        HUwh.IUwm optionCheckBox;

        public YN3K()
        {
            dLvA.DLvO.MTTr();

            // enabledCheckBox sits in root beside settingsPanel rather than inside it, so it stays
            // outside the panel whose nO94 it drives.
            hOM0.wOMe root = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            root.IOM4(CNUY.lNUB.pNU6);

            enabledCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
            {
                Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(153982))
            };
            enabledCheckBox.uUtw(new EventHandler(OnEnabledChanged));

            settingsPanel = new hOM0.wOMe(true, 0d, true, (IEnumerable<XOFN.YOFg>)null);
            settingsPanel.IOM4(CNUY.lNUB.pNU6);

            // Built with false and 10 where the other panels use true and 0; it holds the combo
            // box and both buttons.
            listPanel = new hOM0.wOMe(false, 10d, true, (IEnumerable<XOFN.YOFg>)null);

            itemList = new Quaratia.Components.ComboBox();
            itemList.RO9Q(125d);
            itemList.AutoSizeDropDownWidth = true;
            itemList.KO99(new BAW8.BoundingBox(0d, 0d, 4d, 0d));
            itemList.nON7(new EventHandler<B148.r144>(OnSelectedItemChanged));

            wOVy.sOVI addButton = new wOVy.sOVI(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(36738)));
            addButton.GOLJ(new EventHandler<b14t.c14w>(OnAddClicked));

            removeButton = new wOVy.sOVI(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(112114)));
            removeButton.GOLJ(new EventHandler<b14t.c14w>(OnRemoveClicked));

            listPanel.WOFX(new XOFN.YOFg[] { itemList, addButton, removeButton });

            // Starts empty; the Configuration setter fills it.
            itemEditors = new List<omr.Fmx>();

            vUmW.UppercaseButton listTitle = new vUmW.UppercaseButton("")
            {
                Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154028))
            };
            listTitle.KO99(new BAW8.BoundingBox(0d, CNUY.lNUB.YNUP, 0d, 0d));

            WUWq.GridDefinition headingsGrid = new WUWq.GridDefinition();
            headingsGrid.pUWp(10d);
            // Two columns, VUWy for the labels and a fixed 120 for the text boxes, with eight VUWy
            // rows, one for each label and text box pair added below.
            headingsGrid.iUWR(new iU02.GridSize[] { iU02.GridSize.VUWy, iU02.GridSize.Fixed(120d, double.MinValue) });
            headingsGrid.bUWD(new iU02.GridSize[]
            {
                iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy,
                iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy, iU02.GridSize.VUWy
            });
            headingsGrid.KO99(new BAW8.BoundingBox(0d));

            objectIdHeadingBox = CreateTextBox();
            objectIdHeadingBox.FUv8(new EventHandler(OnObjectIdHeadingChanged));
            headingsGrid.WOFX(new XOFN.YOFg[] { CreateLabel(154074), objectIdHeadingBox });

            headingBox2 = CreateTextBox();
            headingBox2.FUv8(new EventHandler(OnHeading2Changed));
            headingsGrid.WOFX(new XOFN.YOFg[] { CreateLabel(154096), headingBox2 });

            headingBox3 = CreateTextBox();
            headingBox3.FUv8(new EventHandler(OnHeading3Changed));
            headingsGrid.WOFX(new XOFN.YOFg[] { CreateLabel(73560), headingBox3 });

            headingBox4 = CreateTextBox();
            headingBox4.FUv8(new EventHandler(OnHeading4Changed));
            headingsGrid.WOFX(new XOFN.YOFg[] { CreateLabel(35432), headingBox4 });

            headingBox5 = CreateTextBox();
            headingBox5.FUv8(new EventHandler(OnHeading5Changed));
            headingsGrid.WOFX(new XOFN.YOFg[] { CreateLabel(79278), headingBox5 });

            headingBox6 = CreateTextBox();
            headingBox6.FUv8(new EventHandler(OnHeading6Changed));
            headingsGrid.WOFX(new XOFN.YOFg[] { CreateLabel(154122), headingBox6 });

            headingBox7 = CreateTextBox();
            headingBox7.FUv8(new EventHandler(OnHeading7Changed));
            headingsGrid.WOFX(new XOFN.YOFg[] { CreateLabel(154142), headingBox7 });

            headingBox8 = CreateTextBox();
            headingBox8.FUv8(new EventHandler(OnHeading8Changed));
            headingsGrid.WOFX(new XOFN.YOFg[] { CreateLabel(108992), headingBox8 });

            vUmW.UppercaseButton optionTitle = new vUmW.UppercaseButton("")
            {
                Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154168))
            };
            optionTitle.KO99(new BAW8.BoundingBox(0d, CNUY.lNUB.YNUP, 0d, 0d));

            optionCheckBox = new HUwh.IUwm("", Quaratia.Platform.ControlSize.Regular, true, false, false, true)
            {
                Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(154192))
            };
            optionCheckBox.uUtw(new EventHandler(OnOptionChanged));

            oOL0.rOLe separator = new oOL0.rOLe(new BAW8.BoundingBox(0d, 7d, 211d, 0d));

            // Child order matters: ShowItemEditor inserts the current editor at listPanel's index
            // plus one, which places it between listPanel and separator.
            settingsPanel.WOFX(new XOFN.YOFg[] { listPanel, separator, listTitle, headingsGrid, optionTitle, optionCheckBox });
            root.WOFX(new XOFN.YOFg[] { enabledCheckBox, settingsPanel });

            vUEa.oUEl container = new vUEa.oUEl(Quaratia.Platform.LayoutAlignment.Fill, Quaratia.Platform.LayoutAlignment.Fill, default(BAW8.BoundingBox));
            container.VerticalAlignment = Quaratia.Platform.LayoutAlignment.FitCenter;
            container.HorizontalAlignment = Quaratia.Platform.LayoutAlignment.Fill;
            container.Padding = CNUY.lNUB.hNUR + new BAW8.BoundingBox(-5d, 0d, 0d, 0d);
            container.Content = root;
            Content = container;
        }

        /// <summary>
        /// Builds a label whose text comes from the same lookup chain used for every caption, keyed
        /// by textKey.
        /// </summary>
        static nUd5.yUdP CreateLabel(int textKey)
        {
            return new nUd5.yUdP("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true)
            {
                Text = AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(textKey))
            };
        }

        void OnObjectIdHeadingChanged(object sender, EventArgs e)
        {
            // This heading is written through the ObjectIdFieldHeading property, while the other
            // seven go through setter methods; the Configuration setter reads each one back
            // through its matching getter.
            xN3S.ObjectIdFieldHeading = objectIdHeadingBox.Text;
        }
        void OnHeading2Changed(object sender, EventArgs e)
        {
            xN3S.myYb(headingBox2.Text);
        }
        void OnHeading3Changed(object sender, EventArgs e)
        {
            xN3S.PyYH(headingBox3.Text);
        }
        void OnHeading4Changed(object sender, EventArgs e)
        {
            xN3S.TyYY(headingBox4.Text);
        }
        void OnHeading5Changed(object sender, EventArgs e)
        {
            xN3S.kyYd(headingBox5.Text);
        }
        void OnHeading6Changed(object sender, EventArgs e)
        {
            xN3S.TyYE(headingBox6.Text);
        }
        void OnHeading7Changed(object sender, EventArgs e)
        {
            xN3S.oyYo(headingBox7.Text);
        }
        void OnHeading8Changed(object sender, EventArgs e)
        {
            xN3S.ryYv(headingBox8.Text);
        }
        void OnOptionChanged(object sender, EventArgs e)
        {
            documentSettings.Jywg(optionCheckBox.Selected);
        }
        void OnEnabledChanged(object sender, EventArgs e)
        {
            // The same value reaches both settingsPanel.nO94 and xN3S.pyY1, so the panel and the
            // stored flag change together.
            settingsPanel.nO94(enabledCheckBox.Selected);
            xN3S.pyY1(enabledCheckBox.Selected);
        }
        static KUQl.PUQK CreateTextBox()
        {
            return new KUQl.PUQK();
        }
        void OnAddClicked(object sender, b14t.c14w e)
        {
            // The stored list is copied, extended and written back whole through uyYA rather than
            // changed in place.
            var items = new List<YyTz.tyTp>(xN3S.myYO());
            var item = new YyTz.tyTp(xN3S.FORD());
            items.Add(item);
            xN3S.uyYA(items);
            // The editor is appended in the same step as the item, so both lists grow to the same
            // length. With two stored items, the new one lands at index 2 in each, and MOrh
            // receives Count - 1 = 2.
            AddItemEditor(item);
            UpdateRemoveButton();
            RefreshItemList();
            itemList.MOrh(items.Count - 1);
        }
        void OnRemoveClicked(object sender, b14t.c14w e)
        {
            // This index addresses both the copied list and itemEditors, which relies on the two
            // staying in step.
            var idx = itemList.cOrm();
            var list = new List<YyTz.tyTp>(xN3S.myYO());
            var tp = list[idx];
            list.Remove(tp);
            xN3S.uyYA(list);
            itemEditors.RemoveAt(idx);
            UpdateRemoveButton();
            RefreshItemList();
            // The index drops by one but stops at zero: removing entry 3 passes 2, and removing
            // entry 0 passes 0.
            itemList.MOrh(idx <= 0 ? 0 : idx - 1);
        }
        void UpdateRemoveButton()
        {
            // Passes true only while two or more editors exist. With one left, nO94 receives
            // false, so the list is not offered for removal down to nothing.
            removeButton.nO94((itemEditors.Count > 1));
        }
        void OnSelectedItemChanged(object sender, B148.r144 e)
        {
            ShowItemEditor(itemList.cOrm());
        }
        void AddItemEditor(YyTz.tyTp item)
        {
            itemEditors.Add(new omr.Fmx(item));
        }
        void ShowItemEditor(int index)
        {
            // With listPanel as child 0, position is 1, the slot that separator starts in.
            int position = settingsPanel.vOFK(listPanel) + 1;
            var current = settingsPanel.mOFa(position) as omr.Fmx;
            if (current != null)
            {
                // The handler is detached before the old editor leaves the panel, so only the
                // editor on show has its Jmb wired to OnItemEdited.
                current.Jmb.kOjq(new EventHandler(OnItemEdited));
                settingsPanel.ALWB(current);
            }
            var editor = itemEditors[index];
            editor.Jmb.OOjM(new EventHandler(OnItemEdited));
            // Whichever editor is inserted here gets OnItemEdited attached, so later edits in it
            // refresh the combo box entries.
            settingsPanel.jOFu(position, editor, true);
        }
        void OnItemEdited(object sender, EventArgs e)
        {
            // The selection is read before PONF replaces the entries and is passed back to MOrh
            // afterwards, so an edit does not move the selection.
            var selected = itemList.cOrm();
            RefreshItemList();
            itemList.MOrh(selected);
        }
        void RefreshItemList()
        {
            itemList.PONF(xN3S.MyYq());
        }
        public override Q1iz.O1ip Configuration
        {
            set
            {
                base.Configuration = value;
                // Assigned before any control is loaded, so OnOptionChanged has an object to write
                // to from here on.
                documentSettings = value.B1Bx().pyEN();
                // Clearing first means a repeated assignment rebuilds the editors instead of
                // appending to stale ones.
                itemEditors.Clear();
                foreach (var item in xN3S.myYO())
                {
                    AddItemEditor(item);
                }
                itemList.PONF(xN3S.MyYq());
                // Index 0 is passed after the entries are replaced, so each new configuration
                // starts at the first stored item.
                itemList.MOrh(0);
                UpdateRemoveButton();

                enabledCheckBox.Selected = xN3S.FyYy();
                // Repeats the panel step of OnEnabledChanged directly, so the panel matches the
                // loaded value.
                settingsPanel.nO94(enabledCheckBox.Selected);
                objectIdHeadingBox.Text = xN3S.ObjectIdFieldHeading;
                headingBox2.Text = xN3S.KyYj();
                headingBox3.Text = xN3S.vyY9();
                headingBox4.Text = xN3S.PyYB();
                headingBox5.Text = xN3S.syYt();
                headingBox6.Text = xN3S.PyYG();
                headingBox7.Text = xN3S.byYh();
                headingBox8.Text = xN3S.VyYf();

                // Read from documentSettings, unlike the other controls, which load from xN3S.
                optionCheckBox.Selected = documentSettings.Nywr();
            }
        }
    }
}
