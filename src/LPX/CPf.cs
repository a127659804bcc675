/*
 * Shows which events are attached to the object returned by BjNc() and offers the rest for
 * attachment. RefreshEvents rebuilds both the stack of attached event rows and the dropdown of
 * unused names. It works in one of two modes chosen by IsReferenceObject: raised-event ids read
 * from the current document, or event types supported by the object or its template. Setting
 * CurrentDocument, done from QFwD, triggers that rebuild, and each handler reruns it after
 * changing the object. The handlers look names up in the dictionaries filled during a rebuild, so
 * a rebuild must precede them.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using Quaratia.Platform.Forms;
using Quaratia.Platform.Forms.Layout;
using Quaratia.Platform.Scriptable.UI.Controls;

namespace LPX
{
    public class CPf : xAo.HAa<uks.akP> {
        private eCr.MCy _eventLabel;
        private wWE.mWT _eventDropDown;
        private cwp.AwM _eventStackPanel;

        /// <summary>
        /// Only event types also present here can be listed, since i2EW combines these with the
        /// object's own types in RefreshEvents.
        /// </summary>
        private static readonly Quaratia.Constants.IxEventType[] SupportedEventTypes = {
            Quaratia.Constants.IxEventType.OnItemLoad,
            Quaratia.Constants.IxEventType.OnItemResize
        };
        /// <summary>
        /// Maps a displayed event name to its type in type mode; it is rebuilt on each refresh and
        /// read back by name by both handlers.
        /// </summary>
        private readonly Dictionary<string, Quaratia.Constants.IxEventType> _eventTypesByName;
        /// <summary>
        /// Maps a raised-event name to its id in reference mode; it is replaced on each refresh
        /// from the current document.
        /// </summary>
        private Dictionary<string, Guid> _raisedEventIdsByName;
        private P9J.f9o _document;
        internal static CPf s_instance;

        /// <summary>
        /// Construct the UI Layout and log EventHandlers
        /// </summary>
        public CPf() {
            _eventTypesByName = new Dictionary<string, Quaratia.Constants.IxEventType>();
            _raisedEventIdsByName = new Dictionary<string, Guid>();

            //Name the title
            Content = FormatPanels.FormatPanel.CreateTitledSection(DfF.nf1.i2JE(fraD.xraI.qESJ(159370)), null, true);

            // Holds one EventItem row per attached event; RefreshEvents clears and refills it.
            _eventStackPanel = new cwp.AwM(true, 4.0, true, null);

            // Create label to describe to the end user what they should be selecting. Empty string is default
            var label = new eCr.MCy("", null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true);
            label.VYLW(false);

            label.AttributedString = new P5x.t5b(new H5N.B5e[] {
                new H5N.B5e(
                    new U5V.I5K[]{
                        new U5V.I5K(fraD.xraI.qESJ(81492), null)
                            {
                                Typeface = B7o.O78.cq50().uqHr().UnWP().Dnw7(),
                                Color = hOX.TOf.Uqam().PrimaryUiAccentColor
                            },
                        new U5V.I5K(DfF.nf1.i2JE(fraD.xraI.qESJ(159386)), null)
                            {
                                Typeface = B7o.O78.cq50().uqHr().gnWw().Dnw7(),
                                Color = hOX.TOf.Uqam().PrimaryUiAccentColor
                            }
                    },
                    Quaratia.Platform.AxStringAlignment.Near,
                    0d,
                    default(zalrevo.TextIndent)
                )
            });
            _eventLabel = label;

            // Adds the eventHandler for when the label is clicked on
            _eventLabel.eYmH(LabelMouseDownHandler);

            // This is the dropdown menu for the events that can still be chosen
            var dropDown = new MWv.HWh();
            dropDown.zY5h(true);
            dropDown.sYye(true);
            dropDown.OYyv(true);
            dropDown.YY5P(false);
            dropDown.mYyl(50);
            dropDown.DYFa(DfF.nf1.i2JE(fraD.xraI.qESJ(159386)));
            // Starts hidden; LabelMouseDownHandler and DropDownClosedHandler swap the visibility
            // of the label and the dropdown.
            dropDown.Visible = false;

            //Log the EvenHandler for when the value of the dropDown is changed
            dropDown.WYJE(DropDownSelectionChangedHandler);

            //Log the EvenHandler for when the dropDown is collapsed
            dropDown.KYJJ(DropDownClosedHandler);

            _eventDropDown = dropDown;

            // Content order is the stack of attached events, then the label, then the dropdown.
            Content.LYU6(new Qw3.kwG[] { _eventStackPanel, _eventLabel, _eventDropDown });
        }

        /// <summary>
        /// The eventHandler for when to occur when the label is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LabelMouseDownHandler(object sender, P57.H55 e) {
            // Nothing changes unless yYLP() on the label holds; then the label is swapped for the
            // dropdown and mYSq() is called on it.
            if (_eventLabel.yYLP())
            {
                //Hide self
                _eventLabel.Visible = false;
                //Show dropdown
                _eventDropDown.Visible = true;
                _eventDropDown.mYSq();
            }
        }

        /// <summary>
        /// The eventHandler for when changing the value in the dropdown list
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DropDownSelectionChangedHandler(object sender, B5z.g5l e) {
            _eventDropDown.WYST();

            //Get the text of the value chosen from the dropdown
            string key = _eventDropDown.XY5c();
            // An early return here leaves the object and lists untouched and keeps the key from
            // the dictionary indexers below, which throw KeyNotFoundException for a name not
            // filled by the last refresh.
            if (hUM.aUs.D2qK(key))
                return;

            if (IsReferenceObject)
            {
                // Reference mode passes the chosen name's raised-event id to M7qM and then calls
                // AFs9(true) on the current document; the type path below makes no document call.
                BjNc().M7qM(_raisedEventIdsByName[key]);
                CurrentDocument.AFs9(true);
            }
            else
            {
                var value = _eventTypesByName[key];
                BjNc().y7qa(value);
            }

            // The rebuild asks the object again for every name, so rows and dropdown reflect
            // whatever M7qM or y7qa changed.
            RefreshEvents();
            _eventDropDown.VYSu();
        }

        /// <summary>
        /// When the dropdown is hidden show label again
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DropDownClosedHandler(object sender, EventArgs e) {
            _eventLabel.Visible = true;
            _eventDropDown.Visible = false;
        }

        /// <summary>
        /// The eventHandler for when the indicator of a listed event is clicked
        /// </summary>
        private void EventItemMouseDownHandler(object sender, P57.H55 e) {
            var control = (Qw3.kwG)sender;
            // Two xYQN() steps go from the indicator to its EventItem, matching the
            // indicator-in-container-in-item nesting built in that constructor; any other sender
            // makes the cast throw InvalidCastException.
            var item = (EventItem)control.xYQN().xYQN();

            if (IsReferenceObject)
            {
                // Reference rows carry their raised-event id; type rows carry Guid.Empty and are
                // resolved by their Text through _eventTypesByName instead.
                BjNc().R7qH(item.RaisedEventId);
                CurrentDocument.AFs9(true);
            }
            else
            {
                BjNc().M7qV(_eventTypesByName[item.Text]);
            }

            RefreshEvents();
        }

        private bool IsReferenceObject {
            get {
                // When aOsL().PgIy() holds, which is the same test RefreshEvents stores as
                // isTemplate, the object is never treated as a reference, whatever its
                // DiagramObject is.
                if (BjNc().aOsL().PgIy())
                    return false;

                return BjNc().DiagramObject is Quaratia.DocumentModel.Objects.ReferenceDiagramObject;
            }
        }

        protected override void QFwD() {
            // With no object from BjNc(), VYLW(false) is applied to the label and CurrentDocument
            // keeps its previous value, so no rebuild runs.
            if (BjNc() == null)
            {
                _eventLabel.VYLW(false);
                return;
            }

            // Assigning through the property, not the field, is what triggers RefreshEvents.
            CurrentDocument = BjNc().r7qb();
        }

        /// <summary>
        /// Rebuilds the list of events with handlers and the dropdown of events without.
        /// </summary>
        private void RefreshEvents() {
            // Rows are cleared first so each refresh starts from an empty stack; every name then
            // ends up either as a row or in unusedEventNames.
            _eventStackPanel.oFSc();
            var unusedEventNames = new List<string>();

            if (IsReferenceObject)
            {
                _raisedEventIdsByName.Clear();
                // Entries come from the current document's Ug1N() list, each keyed by its Name
                // with its RaisedEventInfoId as value.
                _raisedEventIdsByName = FHt.jHD.I219<Quaratia.DocumentModel.Interaction.IxRaisedEventInfo, string, Guid>(
                    CurrentDocument.Ug1N(),
                    info => new KeyValuePair<string, Guid>(info.Name, info.RaisedEventInfoId),
                    false);

                foreach (var pair in _raisedEventIdsByName)
                {
                    // m7qW decides for each id whether the name becomes a row with a clickable
                    // indicator or goes to the dropdown.
                    if (BjNc().m7qW(pair.Value))
                    {
                        var item = new EventItem(pair.Key, pair.Value);
                        item.LinkIndicator.eYmH(EventItemMouseDownHandler);
                        _eventStackPanel.lYUx(item, true);
                    }
                    else
                    {
                        unusedEventNames.Add(pair.Key);
                    }
                }
            }
            else
            {
                _eventTypesByName.Clear();
                bool isTemplate = BjNc().aOsL().PgIy();
                SzW.rz2 template = BjNc().njNu().TngZ();

                IEnumerable<Quaratia.Constants.IxEventType> eventTypes;
                // Templates supply their types through jg3g() on the template cast to E92.f9C;
                // other objects use their DiagramObject's SupportedIxEventTypes.
                if (isTemplate)
                    eventTypes = ((E92.f9C)template).jg3g();
                else
                    eventTypes = BjNc().DiagramObject.SupportedIxEventTypes;

                foreach (var eventType in FHt.jHD.i2EW<Quaratia.Constants.IxEventType>(eventTypes, SupportedEventTypes))
                {
                    // The name depends on isTemplate, and the indexer overwrites: if two types
                    // gave the same name, the later type would be stored, while both would still
                    // add a row or dropdown entry.
                    string name = Quaratia.DocumentModel.Interaction.IxEvent.GetNoteByEventType(eventType, isTemplate);
                    _eventTypesByName[name] = eventType;

                    if (BjNc().N7qw(eventType))
                    {
                        var item = new EventItem(name);
                        item.LinkIndicator.eYmH(EventItemMouseDownHandler);
                        _eventStackPanel.lYUx(item, true);
                    }
                    else
                    {
                        unusedEventNames.Add(name);
                    }
                }
            }

            // The dropdown is refilled with exactly the names that did not become rows, and the
            // label's VYLW is then set from F2en over that same list.
            _eventDropDown.bYyf(unusedEventNames);
            _eventLabel.VYLW(FHt.jHD.F2en<string>(unusedEventNames));
        }

        /// <summary>
        /// RefreshEvents calls BjNc() without a null check, which is why QFwD returns before
        /// assigning when it is null; every assignment, even of the same document, reruns the
        /// rebuild.
        /// </summary>
        private P9J.f9o CurrentDocument {
            get { return _document; }
            set {
                _document = value;
                RefreshEvents();
            }
        }

        internal static bool HasNoInstance() {
            return s_instance == null;
        }

        internal static CPf GetInstance() {
            return s_instance;
        }

        /// <summary>
        /// One row per attached event: the name sits in a star-sized column and a 7 by 7
        /// LinkIndicator sits in a fit-sized column, aligned Far and centred inside its container.
        /// </summary>
        private class EventItem : GridDefinitions.GridDefinition {
            public LWQ.TWm LinkIndicator;
            public Guid RaisedEventId;
            internal static EventItem s_instance;

            /// <summary>
            /// raisedEventId defaults to Guid.Empty, which type-mode rows keep because they are
            /// matched by Text.
            /// </summary>
            public EventItem(string text, Guid raisedEventId = default) {
                Text = text;
                RaisedEventId = raisedEventId;
                qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit });
                CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
                tYj7(18d);

                LinkIndicator = new LWQ.TWm();
                var indicatorSize = new xrnm.wrnp(7d, 7d);
                LinkIndicator.LYL7(indicatorSize);
                LinkIndicator.Size = indicatorSize;

                var indicatorContainer = new sO9.UIBase(Quaratia.Platform.LayoutAlignment.Far, Quaratia.Platform.LayoutAlignment.Center, default(NrVy.prKz))
                {
                    Content = LinkIndicator
                };

                LYU6(new Qw3.kwG[] {
                    new eCr.MCy(text, null, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Center, Quaratia.Platform.ControlSize.Regular, true),
                    indicatorContainer
                });
            }

            internal static bool HasNoInstance() {
                return s_instance == null;
            }

            internal static EventItem GetInstance() {
                return s_instance;
            }
        }
    }
}
