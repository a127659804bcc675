/*
 * Edits the style of the current component through a panel that holds a select panel and a content
 * panel, the latter stacking a pin container editor, a container editor and a widget style editor
 * with a style bar. Assigning CurrentComponent unhooks the old component, shows or hides the three
 * editors depending on whether the new one is a MasterEvents.MasterRootObject, and loads its style
 * into the editor. Edits from the editor go through ChangeStyle, which runs the change inside a
 * batch built from the current component and hands it to Client.Editor. The m_lockStyleChange flag
 * keeps editor events and component notifications from feeding back into each other.
 */
using System;
using System.Collections.Generic;

namespace QuaratiaRP.Forms
{
    public class WidgetStylePanel : hOM0.wOMe
    {
        private readonly iNcD.tNc7 m_widgetStyle;
        private readonly jriB.qrii m_containerStyle;
        private readonly jriB.qrii m_pinContainerStyle;
        private readonly JrBt.mrBw m_selectPanel;
        private readonly hOM0.wOMe m_contentPanel;
        /// <summary>
        /// Pending batch for ChangeStyle; it is null between commits, and a change made with commit
        /// set to false leaves it open so the next committed change submits it too.
        /// </summary>
        private m1o4.O1o5 m_batch;
        /// <summary>
        /// While true, ChangeStyle returns at once, and OnStyleValueChanged and
        /// OnComponentStyleChanged skip copying styles, so a change echoed back from the other side
        /// does not re-enter.
        /// </summary>
        private bool m_lockStyleChange;
        private oyUQ.gyUo m_currentComponent;
        private readonly Yrdj.krdT m_styleBar;
        private qsM.MsA m_client;

        public WidgetStylePanel(qsM.MsA client)
            : base(true, 0.0, true, null)
        {
            // Assigned first because the Client setter subscribes to client events and the
            // following lines pass client to the child editors.
            Client = client;
            m_selectPanel = new JrBt.mrBw(client);
            vOFS(m_selectPanel, true);
            m_contentPanel = new hOM0.wOMe(true, 0.0, true, null);
            m_pinContainerStyle = new jriB.qrii(client, true);
            m_contentPanel.vOFS(m_pinContainerStyle, true);
            m_containerStyle = new jriB.qrii(client, false);
            m_contentPanel.vOFS(m_containerStyle, true);
            m_containerStyle.Mri8(OnContainerStyleToggled);
            m_styleBar = new Yrdj.krdT(OnStyleBarValueChanged, OnStyleBarRemoveClick, OnPageStyleSelectClicked, true, Quaratia.Platform.ControlSize.Regular);
            iNcD.tNc7 widgetStyle = new iNcD.tNc7(true, m_styleBar);
            widgetStyle.Style = new OOzw.gOzE(null, lLQ0.ELQe.ULf1(52760), true);
            m_widgetStyle = widgetStyle;
            Style.JO48(OnStyleValueChanged);
            Style.bO4p(OnStyleNameChanged);
            m_widgetStyle.sNVU(OnPageStyleSelectClicked);
            m_contentPanel.vOFS(m_widgetStyle, true);
            vOFS(m_contentPanel, true);
        }

        private void OnContainerStyleToggled(object sender, V15o.N15m<bool> e)
        {
            // The widget editor receives the inverse of the container toggle, so turning the
            // container style on passes false to hNc6.
            m_widgetStyle.hNc6(!e.Value);
        }

        private void BeginBatch()
        {
            m_batch = new m1o4.O1o5(CurrentComponent);
        }

        private void CommitBatch()
        {
            // The show handler is attached only when ycM1 returns true, but the batch reference is
            // cleared either way so the next ChangeStyle starts a fresh batch.
            if (Client.Editor.ycM1(m_batch, false))
            {
                m_batch.J1wB(OnShowPageStyleEditor);
            }
            m_batch = null;
        }

        private void OnShowPageStyleEditor(object sender, EventArgs e)
        {
            Client.zHb().DLvv(lLQ0.ELQe.ULf1(8084));
            Client.qLnu().ShowPageStyleEditor.Info.Value = true;
        }

        private void ChangeStyle(rVaK.dVau change, bool commit = true)
        {
            if (m_lockStyleChange)
            {
                return;
            }
            if (m_batch == null)
            {
                BeginBatch();
            }
            // The early return above guarantees the flag is false here, so QVS4 is given false
            // along with a setter for the flag while change runs.
            using (YVS5.dVSP.QVS4(value => m_lockStyleChange = value, m_lockStyleChange))
            {
                change();
            }
            if (commit)
            {
                CommitBatch();
            }
        }

        private void OnStyleNameChanged(object sender, V15o.N15m<tA1v.lA1f> e)
        {
            // Uses commit false, so the renamed style stays in the open batch until a later change
            // commits it.
            ChangeStyle(() => CurrentComponent.nyOu().SetValue(e.Value.Name, e.Value.SFgy()), false);
        }

        private void OnStyleValueChanged(object sender, QuaratiaRP.Shapes.TooltipEventArgs<Quaratia.Constants.PName> e)
        {
            if (!m_lockStyleChange)
            {
                ChangeStyle(() =>
                {
                    // Only the first property name carried by the tooltip is copied from the
                    // editor's style to the component's style.
                    Quaratia.Constants.PName name = eVaz.mVap.First<Quaratia.Constants.PName>(e.Tooltip);
                    CurrentComponent.nyOu().SetValue(name, Style[name].SFgy());
                }, true);
            }
        }

        private OOzw.gOzE Style
        {
            get
            {
                return (OOzw.gOzE)m_widgetStyle.Style;
            }
        }

        private bool IsPageStyle
        {
            // False when there is no component, so a null selection is treated as a non-page
            // component by the visibility rules.
            get { return (object)CurrentComponentOrNull is MasterEvents.MasterRootObject; }
        }

        private oyUQ.gyUo CurrentComponentOrNull
        {
            get { return m_currentComponent; }
            set { m_currentComponent = value; }
        }

        public oyUQ.gyUo CurrentComponent
        {
            get { return CurrentComponentOrNull; }
            set
            {
                // The flag is forced to false for the whole reload so events raised while loading
                // the new style are not swallowed by a leftover lock.
                using (VOFf(true))
                {
                    using (YVS5.dVSP.QVS4(locked => m_lockStyleChange = locked, false))
                    {
                        if (CurrentComponentOrNull != null)
                        {
                            // Unhooked before the field is replaced, so the old component no
                            // longer notifies this panel.
                            CurrentComponentOrNull.syAq(OnComponentStyleChanged);
                        }
                        CurrentComponentOrNull = value;

                        // The container editor is shown only for non-page components and the pin
                        // container editor only for page components; the widget editor's
                        // visibility depends on CODD() alone, not on the component.
                        bool containerVisible = !IsPageStyle;
                        m_containerStyle.nO94(containerVisible);
                        m_containerStyle.Visible = containerVisible;
                        m_containerStyle.srBE = Client.hLn7().CODD();

                        bool widgetVisible = !Client.hLn7().CODD();
                        m_widgetStyle.nO94(widgetVisible);
                        m_widgetStyle.Visible = widgetVisible;
                        m_widgetStyle.ANcR(IsPageStyle);

                        bool pinContainerVisible = IsPageStyle;
                        m_pinContainerStyle.nO94(pinContainerVisible);
                        m_pinContainerStyle.Visible = pinContainerVisible;

                        // With no component the panel gets false; otherwise Client.DLeb() decides.
                        nO94(CurrentComponentOrNull != null ? Client.DLeb() : false);

                        // Only non-page components are hooked for style changes and get a style
                        // bar refresh; a page component has its style loaded without a
                        // subscription, and a null component resets the editor to HOzk in both
                        // branches.
                        if (!IsPageStyle)
                        {
                            if (CurrentComponentOrNull != null)
                            {
                                CurrentComponentOrNull.myAM(OnComponentStyleChanged);
                                Style.AO4t<OOzw.gOzE>(CurrentComponentOrNull.nyOu(), true);
                            }
                            else
                            {
                                Style.GO4w(OOzw.gOzE.HOzk, true, false);
                            }
                            UpdateStyleBar();
                        }
                        else if (CurrentComponentOrNull != null)
                        {
                            Style.AO4t<OOzw.gOzE>(CurrentComponentOrNull.nyOu(), true);
                        }
                        else
                        {
                            Style.GO4w(OOzw.gOzE.HOzk, true, false);
                        }
                    }
                }
            }
        }

        public void RefreshContainerStyles()
        {
            // Exactly one of the two container editors is bound to the component and its
            // CurrentAdaptiveView, and the other is cleared with null, matching the visibility
            // chosen in the CurrentComponent setter.
            if (CurrentComponent == null)
            {
                return;
            }
            if (IsPageStyle)
            {
                m_containerStyle.Yriu(null);
                m_containerStyle.jria(null);
                m_pinContainerStyle.Yriu(CurrentComponent.CurrentAdaptiveView);
                m_pinContainerStyle.jria(CurrentComponent);
            }
            else
            {
                m_pinContainerStyle.Yriu(null);
                m_pinContainerStyle.jria(null);
                m_containerStyle.Yriu(CurrentComponent.CurrentAdaptiveView);
                m_containerStyle.jria(CurrentComponent);
            }
        }

        private UO7f.QO7Q StyleSheet
        {
            get
            {
                return Client.hLn7().PageStyleSheet;
            }
        }

        private iA1F.HA1L CurrentStyle
        {
            get
            {
                // Requires a non-null current component; there is no null check here.
                return CurrentComponentOrNull.nyOu();
            }
        }

        /// <summary>
        /// Falls back to the sheet's DefaultStyle both when no component is selected and when jyOD
        /// returns null.
        /// </summary>
        private OOzw.gOzE GetStyle()
        {
            if (CurrentComponent == null)
            {
                return StyleSheet.DefaultStyle;
            }
            return CurrentComponentOrNull.jyOD() ?? StyleSheet.DefaultStyle;
        }

        private Quaratia.Components.ComboBox OverrideStyleKeys
        {
            get
            {
                return m_widgetStyle.JNVy();
            }
        }

        /// <summary>
        /// For each property PO7v yields from the current style, filtered by pO7X, the component's
        /// own value of the same name is kept when eA1T accepts it and WA1W against the sheet's
        /// entry is false.
        /// </summary>
        private List<tA1v.lA1f> GetStylesForStyleBar()
        {
            List<tA1v.lA1f> styles = new List<tA1v.lA1f>();

            foreach (tA1v.lA1f styleKV in StyleSheet.PO7v(new OOzw.gOzE[] { GetStyle() }).GetProps(UO7f.QO7Q.pO7X))
            {
                tA1v.lA1f value = CurrentStyle[styleKV.Name];
                if (XA19.eA1s.eA1T(value) && !value.WA1W(styleKV))
                {
                    styles.Add(value);
                }
            }

            return styles;
        }

        private void UpdateStyleBar()
        {
            if (m_styleBar == null)
                return;
            // The list builder is passed as a delegate, not as a precomputed list.
            m_styleBar.Update(OverrideStyleKeys, GetStyle(), Quaratia.Platform.Controls.Capabilities.All, GetStylesForStyleBar);
        }

        private void OnStyleBarValueChanged(object sender, b14t.c14w e)
        {
            var newList = GetStylesForStyleBar();
            // Only when yV7Q holds for the rebuilt list is a K1QB with the style, list and
            // component submitted to the editor and the bar refreshed.
            if (eVaz.mVap.yV7Q<tA1v.lA1f>(newList))
            {
                Client.Editor.ycM1(new S1QY.K1QB(GetStyle(), newList, CurrentComponent), true);
                UpdateStyleBar();
            }
        }

        private void OnStyleBarRemoveClick(object sender, b14t.c14w e)
        {
            OOzw.gOzE style = GetStyle();
            // When PO5B holds, qgp3 is called with the current style and its result is ignored;
            // otherwise qgp3 gets the result of YFr7(null), and only a non-null return replaces
            // the editor's BaseStyle.
            if (VOPp.oOP2.PO5B(style))
            {
                IgpY.XgpB.qgp3(Client, style);
                return;
            }
            OOzw.gOzE newStyle = IgpY.XgpB.qgp3(Client, StyleSheet.YFr7(null));
            if (newStyle != null)
            {
                Style.BaseStyle = newStyle;
            }
        }

        private void OnPageStyleSelectClicked(object sender, EventArgs e)
        {
            IgpY.XgpB.qgp3(Client, null);
        }

        private qsM.MsA Client
        {
            get { return m_client; }
            set
            {
                m_client = value;
                m_client.QLna().EyoY(OnModelDirty);
                m_client.fLns(OnCurrentPageChanged);
                // Selection changes reach the panel through this event and reassign
                // CurrentComponent.
                Client.qLnu().SyncOuterObject.Info.OnFire += OnCurrentObjectChanged;
            }
        }

        private void OnCurrentObjectChanged(object sender, EventArgs e)
        {
            // A selection of type syMJ maps to null, and the as-cast also gives null for any
            // object that is not a gyUo.
            CurrentComponent = (object)Client.fLer() is cyM2.syMJ ? null : (object)Client.fLer() as oyUQ.gyUo;
        }

        private void OnCurrentPageChanged(object sender, I14L.g14q e)
        {
            COF5();
        }

        private void OnModelDirty(object sender, V15o.N15m<Quaratia.DocumentModel.Saving.DocumentChangeAction> e)
        {
            // Hooks OnDirty onto the page style sheet reached through QLna().gyor(), then passes
            // the sheet from hLn7() to the widget editor.
            Client.QLna().gyor().PageStyleSheet.FAA1(OnDirty);
            m_widgetStyle.cNg6<OOzw.gOzE>(m_client.hLn7().PageStyleSheet);
        }

        private void OnDirty(object sender, EventArgs e)
        {
            m_widgetStyle.cNg6<OOzw.gOzE>(m_client.hLn7().PageStyleSheet);
            UpdateStyleBar();
        }

        private void OnComponentStyleChanged(object sender, EventArgs e)
        {
            // The style bar is refreshed even when the lock skips copying the component's style
            // into the editor.
            if (!m_lockStyleChange)
            {
                using (YVS5.dVSP.QVS4(locked => m_lockStyleChange = locked, m_lockStyleChange))
                {
                    Style.AO4t<OOzw.gOzE>(CurrentStyle, true);
                }
            }
            UpdateStyleBar();
        }

        internal void ShowStyleSelectPanel()
        {
            m_selectPanel.Show(m_containerStyle.Uri5());
            m_contentPanel.Visible = false;
            // Hides the content panel until the back event fires; OnBackToStyleBar unhooks itself
            // first, so each show is matched by one back handling.
            m_selectPanel.mOjx(OnBackToStyleBar);
        }

        private void OnBackToStyleBar(object sender, EventArgs e)
        {
            m_selectPanel.ROjr(OnBackToStyleBar);
            m_contentPanel.Visible = true;
            // The selection returned by QrBf is passed to the container editor after the content
            // panel is visible again.
            m_containerStyle.QriY(m_selectPanel.QrBf());
        }
    }
}
