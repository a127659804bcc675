/*
 * Represents one interaction event held by a document object: its event type, the map that owns it
 * and, for raised events, the master diagram and id that identify the custom event. Static tables
 * give each event type a translated label, a longer note, a page-specific published text, and one
 * of four display categories: mouse, keyboard, gesture and object. The display properties check
 * whether the owning map's object is a yFn.SFf and then look up these tables. Raised events skip
 * the tables and take their name from the master. Static helpers filter and group lists of event
 * types by category and build type names for the objects that carry them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Constants;
using Quaratia.Localization;
using ORGPackageMember = global::pxsC.gxsT;

namespace Quaratia.DocumentModel.Interaction
{
    /// <summary>
    /// Derives from the type aliased as ORGPackageMember at the top, whose constructors take the
    /// model and, for the second constructor, a package id.
    /// </summary>
    public class IxEvent : ORGPackageMember
    {
        /// <summary>
        /// Owning map. EventTypeDescription and EventTypeString read its
        /// MemberDiagramObjectReference to choose the page wording, and GetCaseEvents passes this
        /// event to its Y0q5.
        /// </summary>
        private IFe.lFK _ixMap;
        /// <summary>
        /// Starts as Guid.Empty. GetRaisedEventCustomName looks this id up in
        /// MasterContainingRaisedEvent when EventType is Raised.
        /// </summary>
        private Guid _raisedEventInfoId = Guid.Empty;
        private global::Masters.MasterDiagram _masterContainingRaisedEvent;
        private IxEventType _eventType;

        public IFe.lFK IxMap
        {
            get { return _ixMap; }
            set { _ixMap = value; }
        }

        public Guid RaisedEventInfoId
        {
            get
            {
                return _raisedEventInfoId;
            }
            set
            {
                _raisedEventInfoId = value;
            }
        }

        /// <summary>
        /// Can be set on its own while MasterContainingRaisedEvent stays null. The name lookup uses
        /// only the object, so in that state a raised event yields an empty name.
        /// </summary>
        public Guid MasterContainingRaisedEventId { get; set; }

        public global::Masters.MasterDiagram MasterContainingRaisedEvent
        {
            get { return _masterContainingRaisedEvent; }
            // Assigning null clears the object but leaves MasterContainingRaisedEventId at its
            // last value. A non-null master overwrites the id with value.WCEd().
            set { _masterContainingRaisedEvent = value;
                if (value != null)
                {
                    MasterContainingRaisedEventId = value.WCEd();
                }
            }
        }

        /// <summary>
        /// Translate runs once per entry during static initialization, so these strings are fixed
        /// at that point. Collection initializers call Add, so a repeated key would throw and fail
        /// the type initializer. Raised has no entry here, which is why the display properties
        /// handle it before any lookup.
        /// </summary>
        private static readonly Dictionary<IxEventType, string> LabelsByEventTypes = new()
        {
            { IxEventType.OnTextChange, Localizer.Translate("On Text Change") },
            { IxEventType.OnSelectionChange, Localizer.Translate("On Selection Change") },
            { IxEventType.OnClick, Localizer.Translate("On Click") },
            { IxEventType.OnDoubleClick, Localizer.Translate("On Double Click") },
            { IxEventType.OnContextMenu, Localizer.Translate("On Right Click") },
            { IxEventType.OnMouseDown, Localizer.Translate("On Mouse Down") },
            { IxEventType.OnMouseUp, Localizer.Translate("On Mouse Up") },
            { IxEventType.OnMouseMove, Localizer.Translate("On Mouse Move") },
            { IxEventType.OnMouseOver, Localizer.Translate("On Mouse Enter") },
            { IxEventType.OnMouseOut, Localizer.Translate("On Mouse Leave") },
            { IxEventType.OnMouseHover, Localizer.Translate("On Mouse Hover") },
            { IxEventType.OnLongClick, Localizer.Translate("On Long Click") },
            { IxEventType.OnKeyDown, Localizer.Translate("On Key Down") },
            { IxEventType.OnKeyUp, Localizer.Translate("On Key Up") },
            { IxEventType.OnMove, Localizer.Translate("On Move") },
            { IxEventType.OnResize, Localizer.Translate("On Resize") },
            { IxEventType.OnRotate, Localizer.Translate("On Rotate") },
            { IxEventType.OnShow, Localizer.Translate("On Show") },
            { IxEventType.OnHide, Localizer.Translate("On Hide") },
            { IxEventType.OnFocus, Localizer.Translate("On Focus") },
            { IxEventType.OnLostFocus, Localizer.Translate("On Lost Focus") },
            { IxEventType.OnSelectedChange, Localizer.Translate("On Selected Change") },
            { IxEventType.OnSelect, Localizer.Translate("On Select") },
            { IxEventType.OnUnselect, Localizer.Translate("On Un-Select") },
            { IxEventType.OnErrorSet, Localizer.Translate("On Error Set") },
            { IxEventType.OnErrorRemoved, Localizer.Translate("On Error Removed") },
            { IxEventType.OnPanelStateChange, Localizer.Translate("On Panel State Change") },
            { IxEventType.OnDragStart, Localizer.Translate("On Drag Start") },
            { IxEventType.OnDrag, Localizer.Translate("On Drag") },
            { IxEventType.OnDragDrop, Localizer.Translate("On Drag Drop") },
            { IxEventType.OnSwipeLeft, Localizer.Translate("On Swipe Left") },
            { IxEventType.OnSwipeRight, Localizer.Translate("On Swipe Right") },
            { IxEventType.OnSwipeUp, Localizer.Translate("On Swipe Up") },
            { IxEventType.OnSwipeDown, Localizer.Translate("On Swipe Down") },
            { IxEventType.OnLoad, Localizer.Translate("On Page Load") },
            { IxEventType.OnItemLoad, Localizer.Translate("On Item Load") },
            { IxEventType.OnItemResize, Localizer.Translate("On Item Resize") },
            { IxEventType.OnScroll, Localizer.Translate("On Scroll") },
            { IxEventType.OnScrollUp, Localizer.Translate("On Scroll Up") },
            { IxEventType.OnScrollDown, Localizer.Translate("On Scroll Down") },
            { IxEventType.OnAdaptiveViewChange, Localizer.Translate("On Adaptive View Change") }
        };

        /// <summary>
        /// Holds the same 41 event types as LabelsByEventTypes, each with a longer sentence.
        /// GetCasePublishStringByEventType uses these as the published text whenever no
        /// page-specific text applies.
        /// </summary>
        private static readonly Dictionary<IxEventType, string> NotesByEventTypes = new()
        {
            { IxEventType.OnTextChange,
                Localizer.Translate("Evaluated when text in one of the selected widgets on the page changes.")},
            { IxEventType.OnSelectionChange,
                Localizer.Translate("Evaluated when the selection changes on one of the selected widgets on the page.")},
            { IxEventType.OnClick,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is clicked.")},
            { IxEventType.OnDoubleClick,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is double-clicked.")},
            { IxEventType.OnContextMenu,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is right-clicked.")},
            { IxEventType.OnMouseDown,
                Localizer.Translate("Evaluated when the mouse button is pressed while hovering over one of the selected widgets on the page.")},
            { IxEventType.OnMouseUp,
                Localizer.Translate("Evaluated when the mouse button is released while hovering over one of the selected widgets on the page.")},
            { IxEventType.OnMouseMove,
                Localizer.Translate("Evaluated when the mouse moves while hovering over one of the selected widgets on the page.")},
            { IxEventType.OnMouseOver,
                Localizer.Translate("Evaluated when the mouse enters and is currently over one of the selected widgets on the page.")},
            { IxEventType.OnMouseOut,
                Localizer.Translate("Evaluated when the mouse leaves or has just left one of the selected widgets on the page.")},
            { IxEventType.OnMouseHover,
                Localizer.Translate("Evaluated when the mouse hovers over one of the selected widgets on the page.")},
            { IxEventType.OnLongClick,
                Localizer.Translate("Evaluated when the mouse button is held down for at least a second while hovering over one of the selected widgets on the page.")},
            { IxEventType.OnKeyDown,
                Localizer.Translate("Evaluated when the mouse button is pressed while hovering over one of the selected widgets on the page.")},
            { IxEventType.OnKeyUp,
                Localizer.Translate("Evaluated when the mouse button is pressed while hovering over one of the selected widgets on the page.")},
            { IxEventType.OnMove,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is moved.")},
            { IxEventType.OnResize,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is resized.")},
            { IxEventType.OnRotate,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is rotated.")},
            { IxEventType.OnShow,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is shown.")},
            { IxEventType.OnHide,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is hidden.")},
            { IxEventType.OnFocus,
                Localizer.Translate("Evaluated when one of the selected widgets on the page gets focus.")},
            { IxEventType.OnLostFocus,
                Localizer.Translate("Evaluated when one of the selected widgets on the page loses focus.")},
            { IxEventType.OnSelectedChange,
                Localizer.Translate("Evaluated when the selected state changes for one of the selected widgets on the page.")},
            { IxEventType.OnSelect,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is selected.")},
            { IxEventType.OnUnselect,
                Localizer.Translate("Evaluated when one of the selected widgets on the page is unselected.")},
            { IxEventType.OnErrorSet,
                Localizer.Translate("Evaluated when an error in set for one of the selected widgets on the page.")},
            { IxEventType.OnErrorRemoved,
                Localizer.Translate("Evaluated when an error is removed for one of the selected widgets on the page.")},
            { IxEventType.OnPanelStateChange,
                Localizer.Translate("Evaluated when the active state of a panel changes.")},
            { IxEventType.OnDragStart,
                Localizer.Translate("Evaluated when the status of one of the selected widgets switches to dragging.")},
            { IxEventType.OnDragDrop,
                Localizer.Translate("Evaluated when the mouse is released while one of the selected widgets is being dragged.")},
            { IxEventType.OnDrag,
                Localizer.Translate("Evaluated when one of the selected widgets is being dragged.")},
            { IxEventType.OnScrollUp,
                Localizer.Translate("Evaluated when a scroll up action takes place inside a selected dynamic panel.")},
            { IxEventType.OnScrollDown,
                Localizer.Translate("Evaluated when a scroll down action takes place inside a selected dynamic panel.")},
            { IxEventType.OnSwipeLeft,
                Localizer.Translate("Evaluated when a one-finger swipe left occurs on one of the selected widgets.")},
            { IxEventType.OnSwipeRight,
                Localizer.Translate("Evaluated when a one-finger swipe right occurs on one of the selected widgets.")},
            { IxEventType.OnSwipeUp,
                Localizer.Translate("Evaluated when a one-finger swipe up occurs on one of the selected widgets.")},
            { IxEventType.OnSwipeDown,
                Localizer.Translate("Evaluated when a one-finger swipe down occurs on one of the selected widgets.")},
            { IxEventType.OnLoad,
                Localizer.Translate("Evaluated when a page finishes loading.")},
            { IxEventType.OnItemLoad,
                Localizer.Translate("evaluated when a repeater item finishes loading.")},
            { IxEventType.OnItemResize,
                Localizer.Translate("Evaluated when a repeater item is resized vertically.")},
            { IxEventType.OnScroll,
                Localizer.Translate("Evaluated when the current page is scrolled.")},
            { IxEventType.OnAdaptiveViewChange,
                Localizer.Translate("Evaluated when the active adaptive view changes.")}
        };

        /// <summary>
        /// The four category lists share no event type and together hold exactly the 41 keys of
        /// LabelsByEventTypes (10 mouse, 2 keyboard, 4 gesture, 25 object), so each labelled type
        /// falls in exactly one display group. Their order sets the order of filtered results,
        /// because Intersect keeps the order of its first sequence.
        /// </summary>
        private static readonly List<IxEventType> MouseEventTypes = new() 
        {
            IxEventType.OnClick, 
            IxEventType.OnDoubleClick, 
            IxEventType.OnContextMenu, 
            IxEventType.OnMouseDown, 
            IxEventType.OnMouseUp, 
            IxEventType.OnMouseMove, 
            IxEventType.OnMouseOver, 
            IxEventType.OnMouseOut,
            IxEventType.OnMouseHover,
            IxEventType.OnLongClick
        };

        private static readonly List<IxEventType> KeyboardEventTypes = new() { IxEventType.OnKeyDown, IxEventType.OnKeyUp };

        private static readonly List<IxEventType> GestureEventTypes = new()
        {
            IxEventType.OnSwipeLeft,
            IxEventType.OnSwipeRight,
            IxEventType.OnSwipeUp,
            IxEventType.OnSwipeDown,
        };

        private static readonly List<IxEventType> ObjectEventTypes = new()
        {
            IxEventType.OnMove,
            IxEventType.OnRotate,
            IxEventType.OnResize,
            IxEventType.OnShow,
            IxEventType.OnHide,
            IxEventType.OnFocus,
            IxEventType.OnLostFocus,
            IxEventType.OnSelect,
            IxEventType.OnUnselect,
            IxEventType.OnSelectedChange,
            IxEventType.OnErrorSet,
            IxEventType.OnErrorRemoved,
            IxEventType.OnLoad,
            IxEventType.OnAdaptiveViewChange,
            IxEventType.OnPanelStateChange,
            IxEventType.OnDragStart,
            IxEventType.OnDragDrop,
            IxEventType.OnDrag,
            IxEventType.OnScrollUp,
            IxEventType.OnScrollDown,
            IxEventType.OnScroll,
            IxEventType.OnSelectionChange,
            IxEventType.OnTextChange,
            IxEventType.OnItemLoad,
            IxEventType.OnItemResize
        };

        /// <summary>
        /// Static fields initialize in textual order, so this must stay below the four lists it
        /// concatenates. Placed above them, it would call Concat on null and throw during type
        /// initialization. The resulting order is mouse, keyboard, gesture, then object.
        /// </summary>
        private static readonly List<IxEventType> AllUiEventTypes = MouseEventTypes.Concat(KeyboardEventTypes)
            .Concat(GestureEventTypes).Concat(ObjectEventTypes).ToList();

        /// <summary>
        /// Replaces the NotesByEventTypes text for only these four types, and only when the
        /// published object is a yFn.SFf. Every other type or object falls back to the general
        /// note.
        /// </summary>
        private static readonly Dictionary<IxEventType, string> PageTextsByEventTypes = new()
        {
            { IxEventType.OnKeyDown, Localizer.Translate("Evaluated when any key is pressed while hovering over one of the selected repeater item.") },
            { IxEventType.OnKeyUp, Localizer.Translate("Evaluated when any key is released while hovering over one of the selected repeater item.") },
            { IxEventType.OnResize, Localizer.Translate("Evaluated when one of the selected repeater item is resized.") },
            { IxEventType.OnLoad, Localizer.Translate("Evaluated when repeater item(s) are all loaded.") }
        };

        /// <summary>
        /// Passes the model to the base and fixes the event type. The raised-event fields stay at
        /// their defaults until assigned.
        /// </summary>
        public IxEvent(gzw.qzn model, IxEventType eventType)
            : base(model)
        {
            EventType = eventType;
        }

        /// <summary>
        /// Hands the package id to the base and does not set EventType, so it holds the enum's
        /// default value until a caller assigns it.
        /// </summary>
        public IxEvent(gzw.qzn model, Guid packageId) : base(model, packageId)
        {
        }

        public IxEventType EventType
        {
            get { return _eventType; }
            set { _eventType = value; }
        }

        /// <summary>
        /// Gives the prefix used when the owner is a yFn.SFf. Click, double-click, right-click,
        /// mouse-move, key and load events get "Page", resize and scroll events get "Window", and
        /// every other type gets an empty string. For example, OnScroll yields "Window" and
        /// OnMouseOver yields "".
        /// </summary>
        private static string GetLabelFromEnum(IxEventType eventType)
        {
            switch (eventType)
            {
                case IxEventType.OnClick:
                case IxEventType.OnDoubleClick:
                case IxEventType.OnContextMenu:
                case IxEventType.OnMouseMove:
                case IxEventType.OnKeyDown:
                case IxEventType.OnKeyUp:
                case IxEventType.OnLoad:
                    return Localizer.Translate("Page");

                case IxEventType.OnResize:
                case IxEventType.OnScroll:
                case IxEventType.OnScrollUp:
                case IxEventType.OnScrollDown:
                    return Localizer.Translate("Window");
            }

            return "";
        }

        public string EventTypeDescription
        {
            get
            {
                // Raised events return the master's custom name. All other types go through
                // GetNoteByEventType, with the page prefix only when IxMap exists and its object
                // is a yFn.SFf, so a null IxMap counts as not a page rather than throwing.
                if (EventType == IxEventType.Raised)
                {
                    return GetRaisedEventCustomName();
                }

                var isPage = IxMap != null && IxMap.MemberDiagramObjectReference is yFn.SFf;
                return GetNoteByEventType(EventType, isPage);
            }
        }

        /// <summary>
        /// Despite its name, this joins the page prefix with the short label from
        /// LabelsByEventTypes, not the sentence from NotesByEventTypes. With isPage true and
        /// OnResize it gives "Window - On Resize", in the active language. A type with no label
        /// gets an empty second part.
        /// </summary>
        public static string GetNoteByEventType(IxEventType eventType, bool isPage = false)
        {
            var label = isPage ? GetLabelFromEnum(eventType) : "";
            return Localizer.Format("{0} - {1}", new object[] { label, GetLabelByEventType(eventType) }).Trim();
        }

        /// <summary>
        /// Produces a shorter form than EventTypeDescription: the type part is the enum name with
        /// its first two characters removed, not the translated label. For example, a page-owned
        /// OnClick becomes "Page, Click", and OnMouseOver gets the type part "MouseOver" rather
        /// than "Mouse Enter".
        /// </summary>
        public string EventTypeString
        {
            get
            {
                string label, typeString;
                if (EventType == IxEventType.Raised)
                {
                    var raisedEventCustomName = GetRaisedEventCustomName();
                    return raisedEventCustomName;
                }

                var owner = IxMap?.MemberDiagramObjectReference;
                label = owner is yFn.SFf ? GetLabelFromEnum(EventType) : "";

                // The enum name is used only for types that have a non-null label entry. Any other
                // type gets an empty type part.
                if (!LabelsByEventTypes.TryGetValue(EventType, out var eventLabel) || eventLabel == null)
                {
                    typeString = string.Empty;
                }
                else
                {
                    var type = EventType;
                    // Every labelled type name starts with "On", so Substring(2) strips that
                    // prefix, turning OnDoubleClick into DoubleClick.
                    typeString = type.ToString().Substring(2);
                }

                return Localizer.Format("{0}, {1}", new object[] { label, typeString }).Trim();
            }
        }

        /// <summary>
        /// Returns an empty string instead of null for unlabelled types such as Raised, so callers
        /// can format the result directly.
        /// </summary>
        private static string GetLabelByEventType(IxEventType eventType)
        {
            string label = LabelsByEventTypes.TryGetValue(eventType, out var value) ? value : null;
            return label ?? string.Empty;
        }

        /// <summary>
        /// The object's type name is lowercased and passed as the single format argument.
        /// GetDocumentObjectTypeName returns a string on every path, so ToLower never sees null.
        /// The page variant of the text is chosen when documentObject is a yFn.SFf.
        /// </summary>
        public static string ToPublishedEventType(IxEventType ixEventType, object documentObject)
        {
            var selectedTypeString = GetDocumentObjectTypeName(documentObject).ToLower();

            return Localizer.Format(GetCasePublishStringByEventType(ixEventType, documentObject is yFn.SFf), new object[] { selectedTypeString });
        }

        /// <summary>
        /// Lookup order is the page text (only when isPage), then the general note, then an empty
        /// string. For OnLoad with isPage true this returns the repeater-items text; with isPage
        /// false it returns the page-load note.
        /// </summary>
        private static string GetCasePublishStringByEventType(IxEventType ixEventType, bool isPage)
        {
            var pageString = isPage && PageTextsByEventTypes.TryGetValue(ixEventType, out var pageValue)
                                 ? pageValue
                                 : null;

            var publishString = pageString ?? (NotesByEventTypes.TryGetValue(ixEventType, out var value)
                                                   ? value
                                                   : null);

            return publishString ?? "";
        }

        /// <summary>
        /// Keeps only types that belong to one of the four categories, dropping others such as
        /// Raised, and removes duplicates. Results follow the order of AllUiEventTypes, not the
        /// input: input [OnKeyUp, OnClick] gives [OnClick, OnKeyUp].
        /// </summary>
        public static List<IxEventType> GetUiEventTypes(IEnumerable<IxEventType> eventTypes)
        {
            var eventTypeList = eventTypes.ToList();
            return AllUiEventTypes.Intersect(eventTypeList).ToList();
        }

        /// <summary>
        /// Intersect returns the distinct members of the category list that also appear in
        /// eventTypes, in the category's order. For example, input [OnKeyUp, OnClick, OnKeyDown]
        /// with Keyboard gives [OnKeyDown, OnKeyUp]. Any value outside the four categories throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public static List<IxEventType> GetEventTypesByCategory(IEnumerable<IxEventType> eventTypes, IxEventDisplayCategory eventDisplayCategory)
        {
            List<IxEventType> categoryEventTypes;
            switch (eventDisplayCategory)
            {
                case IxEventDisplayCategory.Mouse:
                    categoryEventTypes = MouseEventTypes;
                    break;
                case IxEventDisplayCategory.Keyboard:
                    categoryEventTypes = KeyboardEventTypes;
                    break;
                case IxEventDisplayCategory.Gesture:
                    categoryEventTypes = GestureEventTypes;
                    break;
                case IxEventDisplayCategory.Object:
                    categoryEventTypes = ObjectEventTypes;
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException("IxEventDisplayCategory", "unknown category");
            }

            return categoryEventTypes.Intersect(eventTypes).ToList();
        }

        /// <summary>
        /// Builds the four groups in the fixed order mouse, keyboard, gesture, object, and a group
        /// with no matching types is still present with an empty list. The sender names the object
        /// group and is cast to ORGPackageMember, so a non-null sender of another type throws
        /// InvalidCastException, while null gives the key "WIDGET".
        /// </summary>
        public static Dictionary<string, IEnumerable<IxEventType>> GroupEventType(IEnumerable<IxEventType> eventTypes, object sender)
        {
            // Reuses an array as it is and otherwise copies once, so a lazy sequence is not
            // enumerated again by each of the four category filters.
            var events = eventTypes is IxEventType[] ? eventTypes as IxEventType[] : eventTypes.ToArray();
            return new Dictionary<string, IEnumerable<IxEventType>>
            {
                { GetEventTypeCategoryName(IxEventDisplayCategory.Mouse),
                    GetEventTypesByCategory(events, IxEventDisplayCategory.Mouse) },
                { GetEventTypeCategoryName(IxEventDisplayCategory.Keyboard),
                    GetEventTypesByCategory(events, IxEventDisplayCategory.Keyboard) },
                { GetEventTypeCategoryName(IxEventDisplayCategory.Gesture),
                    GetEventTypesByCategory(events, IxEventDisplayCategory.Gesture) },
                { GetEventTypeCategoryName(IxEventDisplayCategory.Object, (ORGPackageMember)sender),
                    GetEventTypesByCategory(events, IxEventDisplayCategory.Object) }
            };
        }

        /// <summary>
        /// The first three names are fixed English strings and are not translated. The object
        /// category takes the owner's type name in upper case, for example "DYNAMIC PANEL" for a
        /// type name DynamicPanel, or "WIDGET" when documentObject is null.
        /// </summary>
        public static string GetEventTypeCategoryName(IxEventDisplayCategory eventDisplayCategory, ORGPackageMember documentObject = null)
        {
            switch (eventDisplayCategory)
            {
                case IxEventDisplayCategory.Mouse:
                    return "Mouse";
                case IxEventDisplayCategory.Keyboard:
                    return "Keyboard";
                case IxEventDisplayCategory.Gesture:
                    return "Gesture";
                case IxEventDisplayCategory.Object:
                    return GetDocumentObjectTypeName(documentObject).ToUpper();
                default:
                    throw new System.ArgumentOutOfRangeException("IxEventDisplayCategory", "out of range");
            }
        }

        public static string GetDocumentObjectTypeName(object obj)
        {
            // ActualTypeName is preferred for a widget (YJv.oJ2). Any other non-null object must
            // be a stored object (ORGPackageMember), or the cast below throws.
            YJv.oJ2 actualObject = obj as YJv.oJ2;
            string typeName;
            if (actualObject != null)
                typeName = actualObject.ActualTypeName;
            else if (obj != null)
                typeName = ((ORGPackageMember)obj).TypeName;
            else
                typeName = null;

            // Inserts a space at each lowercase-to-uppercase boundary, so "DynamicPanel" becomes
            // "Dynamic Panel", while a run of capitals stays together.
            string rval = typeName == null ? null : System.Text.RegularExpressions.Regex.Replace(typeName, "(?<=[a-z])(?=[A-Z])", " ");

            if (rval != null)
                return rval;

            // Reached only when no type name was found. A null obj also ends here and falls
            // through to "Widget".
            if (obj is yFn.SFf)
                return "Page";

            return "Widget";
        }

        /// <summary>
        /// Both arguments are cast to string, so any non-string value throws InvalidCastException,
        /// while null joins as empty. Text "Click" with prefix "Page" gives "[Page] Click".
        /// </summary>
        public static string FormatEventText(object text, object prefix)
        {
            return string.Concat(new string[] { "[", (string)prefix, "] ", (string)text, "" });
        }

        /// <summary>
        /// Uses the master object, not MasterContainingRaisedEventId. A null master, or a lookup
        /// that returns null, gives an empty name.
        /// </summary>
        private string GetRaisedEventCustomName()
        {
            var info = MasterContainingRaisedEvent?.GetRaisedEventById(RaisedEventInfoId);

            return (info != null) ? info.Name : string.Empty;
        }

        #region implemented abstract members of PackageMember

        /// <summary>
        /// Fixed type name for every event, readable through the ORGPackageMember type as
        /// GetDocumentObjectTypeName does.
        /// </summary>
        public override string TypeName => "Interaction";

        /// <summary>
        /// Requires IxMap to be set, because unlike the display properties it dereferences the map
        /// without a null check. The cases come from IxMap.Y0q5, given this event.
        /// </summary>
        public IEnumerable<IxCase> GetCaseEvents()
        {
            return IxMap.Y0q5(this);
        }

        #endregion
    }
}
