/*
 * Shows which events the current item fires and lets the user add or remove them. RefreshEvents
 * rebuilds the rows of fired events and fills the combo box with the events that are not fired. It
 * runs when Interactions is assigned from jC6O and after each add or remove. Clicking the add
 * label swaps it for the combo box, picking an entry adds that event, and closing the box swaps
 * back. On a reference diagram, events are raised-event IDs keyed by name; otherwise they are
 * IxEventType values keyed by their display note.
 */
using System;
using System.Collections.Generic;
using Quaratia.Constants;
using Quaratia.DocumentModel.Interaction;
using Quaratia.Platform;

namespace T63
{
    public class G6V : jGp.oGD<PTR.lT6>
    {
        /// <summary>
        /// One row of the event list, holding a text label and a small remove button. RaisedEventId
        /// is set only for reference-diagram events; other rows are identified by their Text alone.
        /// </summary>
        private class EventItem : global::MelsaVan.Models.Grid.GridTrackSizeList
        {
            public EfK.efS RemoveButton;
            public Guid RaisedEventId;
            
            public EventItem(string text, Guid raisedEventId = default)
            {
                VxDz.txDm.oWct5B();
                Text = text;
                RaisedEventId = raisedEventId;
                // One track is sized Fit, and two tracks are sized OneProportion then Fit; the
                // label and the button cell are added below in that same order.
                nshJ(new global::MelsaVan.Models.Grid.GridTrackSize[] { global::MelsaVan.Models.Grid.GridTrackSize.Fit });
                Oshq(new global::MelsaVan.Models.Grid.GridTrackSize[]
                {
                    global::MelsaVan.Models.Grid.GridTrackSize.OneProportion,
                    global::MelsaVan.Models.Grid.GridTrackSize.Fit
                });
                cshi(18.0);
                RemoveButton = new EfK.efS();
                global::Quaratia.SizeD size = new global::Quaratia.SizeD(7.0, 7.0);
                RemoveButton.MinimumSize = size;
                RemoveButton.Size = size;
                // The button sits inside this cell, so OnRemoveEventClicked reaches the row
                // through button.Parent.Parent.
                Tto.JnPProvider buttonCell = new Tto.JnPProvider(LayoutAlignment.Center, LayoutAlignment.Center, default(global::Quaratia.RectD));
                buttonCell.Content = RemoveButton;
                AddControls(new GnV.JnP[]
                {
                    new V0H.TextLabel(text, null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true),
                    buttonCell
                });
            }
        }
        private static readonly IxEventType[] ExcludedEventTypes = new IxEventType[]
        {
            IxEventType.OnItemLoad,
            IxEventType.OnItemResize
        };
        /// <summary>
        /// Maps each display note to its event type in non-reference mode, so that combo box names
        /// and row text can be turned back into types. Every refresh rebuilds it, and when two
        /// types share a note the later one overwrites the earlier.
        /// </summary>
        private readonly Dictionary<string, IxEventType> eventTypesByName = new Dictionary<string, IxEventType>();
        /// <summary>
        /// Maps a raised-event name to its ID for reference diagrams; every refresh replaces the
        /// whole dictionary.
        /// </summary>
        private Dictionary<string, Guid> raisedEventIdsByName = new Dictionary<string, Guid>();
        private xFg.gFU interactions;
        
        private V0H.TextLabel addEventLabel;
        private Qf6.QfZ eventComboBox;
        private VnM.jni eventList;
        public G6V()
        {
            VxDz.txDm.oWct5B();
            Content = JbL.sbj.IMGv(hVv.VV2.DT1g("MemberPickerCard.xml"), null, true);
            eventList = new VnM.jni(true, 4.0, true, null);
            // The add label starts inactive; jC6O and RefreshEvents decide when it becomes active.
            V0H.TextLabel label = new V0H.TextLabel("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true);
            label.SetActive(false);
            T2Q.M2A[] lines = new T2Q.M2A[1]
            {
                new T2Q.M2A(new x2q.j27[2]
                {
                    new x2q.j27("[Scripts]", null)
                    {
                        Typeface = AppRuntime.AppHost.Assets.BvNx().Pm5K()
                            .Om5e(),
                        Color = norratra.HtN.avcn().PrimaryUiAccentColor
                    },
                    new x2q.j27(hVv.VV2.DT1g("Local Variables"), null)
                    {
                        Typeface = AppRuntime.AppHost.Assets.BvNx().vm5G()
                            .Om5e(),
                        Color = norratra.HtN.avcn().PrimaryUiAccentColor
                    }
                }, default(AxStringAlignment), 0.0, default(global::TextLists.TextListStyle))
            };
            label.AttributedString = new Y2a.I2u(lines);
            addEventLabel = label;
            addEventLabel.osDP(OnAddEventLabelClicked);
            Af4.IfL comboBox = new Af4.IfL();
            comboBox.yskr(true);
            comboBox.Xs3l(true);
            comboBox.Cs1s(true);
            comboBox.bskz(false);
            comboBox.qs3b(50);
            comboBox.GsPM(hVv.VV2.DT1g("Local Variables"));
            // Hidden until the add label is clicked; OnEventComboBoxClosed hides it again.
            comboBox.Visible = false;
            eventComboBox = comboBox;
            eventComboBox.Bs1I(OnEventSelected);
            eventComboBox.Os1F(OnEventComboBoxClosed);
            Content.AddControls(new GnV.JnP[3]
            {
                eventList,
                addEventLabel,
                eventComboBox
            });
        }

        private xFg.gFU Interactions
        {
            get
            {
                return interactions;
            }
            set
            {
                // Assigning this rebuilds the list at once, so the assignment in jC6O is what
                // first fills the card.
                interactions = value;
                RefreshEvents();
            }
        }

        /// <summary>
        /// True only when Itpl().VylF().Q0JD() is false and the diagram object is a
        /// ReferenceDiagramObject. RefreshEvents uses the same Q0JD value to choose its event
        /// source.
        /// </summary>
        private bool IsReferenceDiagram
        {
            get
            {
                if (Itpl().VylF().Q0JD())
                {
                    return false;
                }
                return Itpl().DiagramObject is Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
            }
        }
        
        private void OnAddEventLabelClicked(object sender, C20.a2t e)
        {
            // Clicks are ignored while the label is inactive.
            if (!addEventLabel.IsEffectivelyActive())
            {
                return;
            }
            addEventLabel.Visible = false;
            eventComboBox.Visible = true;
            eventComboBox.zsP1();
        }

        private void OnEventSelected(object sender, tvx.evs e)
        {
            eventComboBox.BsPj();
            string name = eventComboBox.bskG();
            if (global::MelsaVan.StringExtensions.IsEmpty(name))
            {
                return;
            }
            // RefreshEvents fills the combo box entries and the matching dictionary together, so
            // every offered name is a key for the current mode; a name missing from it would throw
            // KeyNotFoundException.
            if (IsReferenceDiagram)
            {
                Itpl().AddFiredEvent(raisedEventIdsByName[name]);
                Interactions.tCaO(true);
            }
            else
            {
                IxEventType eventType = eventTypesByName[name];
                Itpl().AddFiredEvent(eventType);
            }
            // Rebuild so that both the rows and the combo box entries reflect the event just
            // added.
            RefreshEvents();
            eventComboBox.qsPC();
        }

        private void OnEventComboBoxClosed(object sender, EventArgs e)
        {
            addEventLabel.Visible = true;
            eventComboBox.Visible = false;
        }

        private void OnRemoveEventClicked(object sender, C20.a2t e)
        {
            GnV.JnP button = (GnV.JnP)sender;
            if (IsReferenceDiagram)
            {
                // sender is the remove button, and its grandparent is the EventItem built around
                // it. Reference rows are removed by their stored ID.
                Itpl().RemoveFiredEvent(((EventItem)(object)button.Parent.Parent).RaisedEventId);
                Interactions.tCaO(true);
            }
            else
            {
                // Non-reference rows carry no ID, so the row text is mapped back to its event
                // type.
                string name = ((EventItem)(object)button.Parent.Parent).Text;
                Itpl().RemoveFiredEvent(eventTypesByName[name]);
            }
            RefreshEvents();
        }
        
        /// <summary>
        /// With no item, the add label is deactivated and no list is built; otherwise assigning
        /// MyMaster to Interactions triggers a refresh.
        /// </summary>
        protected override void jC6O()
        {
            if (Itpl() != null)
            {
                Interactions = Itpl().MyMaster;
            }
            else
            {
                addEventLabel.SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds the list from scratch. Every row is recreated with a fresh remove handler, and
        /// each known event that is not fired goes into the names offered by the combo box.
        /// </summary>
        private void RefreshEvents()
        {
            eventList.ClearControls();
            List<string> unusedEvents = new List<string>();
            if (IsReferenceDiagram)
            {
                raisedEventIdsByName.Clear();
                raisedEventIdsByName = Wgh.zgc.mT4H<IxRaisedEventInfo, string, Guid>(Interactions.r0O0(), (IxRaisedEventInfo info) => new KeyValuePair<string, Guid>(info.Name, info.RaisedEventInfoId), false);
                foreach (KeyValuePair<string, Guid> entry in raisedEventIdsByName)
                {
                    if (Itpl().ContainsFiredEvent(entry.Value))
                    {
                        EventItem item = new EventItem(entry.Key, entry.Value);
                        item.RemoveButton.osDP(OnRemoveEventClicked);
                        eventList.AddControl(item, true);
                    }
                    else
                    {
                        unusedEvents.Add(entry.Key);
                    }
                }
            }
            else
            {
                eventTypesByName.Clear();
                // flag chooses the source of event types and is also passed to GetNoteByEventType.
                // When it is true, the context from ntp7().Vmsi() is cast to yFn.SFf; otherwise
                // the diagram object's supported types are used.
                bool flag = Itpl().VylF().Q0JD();
                gzw.qzn context = Itpl().ntp7().Vmsi();
                IEnumerable<IxEventType> eventTypes = flag ? ((yFn.SFf)(object)context).u0ix() : Itpl().DiagramObject.SupportedIxEventTypes;
                foreach (IxEventType eventType in Wgh.zgc.FTuY(eventTypes, ExcludedEventTypes))
                {
                    string text = IxEvent.GetNoteByEventType(eventType, flag);
                    eventTypesByName[text] = eventType;
                    if (!Itpl().ContainsFiredEvent(eventType))
                    {
                        unusedEvents.Add(text);
                        continue;
                    }
                    EventItem item = new EventItem(text, default(Guid));
                    item.RemoveButton.osDP(OnRemoveEventClicked);
                    eventList.AddControl(item, true);
                }
            }
            eventComboBox.Ms3A(unusedEvents);
            // Whether the add label is active follows Wgh.zgc.PTqx over the unused names.
            addEventLabel.SetActive(Wgh.zgc.PTqx(unusedEvents));
        }
    }
}
