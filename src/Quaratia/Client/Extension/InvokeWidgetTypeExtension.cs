/*
 * Keeps one lazily created widget reader per read value operation and shows it in a popup with a
 * search box above it. GetReader builds each reader from the current Repeaters, Constraints and
 * ContextObject, and sets which object kinds it allows from a type filter list. Readers that are
 * built are cached and disposed together in Dispose. When a reader confirms a choice,
 * ReadValueEditConfirmed raises ValueSaved with the chosen path and moves focus back to EditField.
 * EditField and PopupOwner must therefore be set before a popup is shown or confirmed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client.Base;
using Quaratia.Client.Box;
using Quaratia.Client.Helper;
using Quaratia.Client.Interaction;
using Quaratia.Client.Local;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Repeaters;
using Quaratia.DocumentModel.Widget;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.Primitives;
using Size = global::Geometry.Size2D;
using AxKeyEventArgs = global::Cvq.gv7;

namespace Quaratia.Client.Extension
{
    public class InvokeWidgetTypeExtension : IDisposable
    {
        #region fields

        private readonly Page _page;

        // One reader per read value operation
        private readonly Dictionary<ReadValueOperation, IInvokeWidgetReadValue> _readValue;

        /// <summary>
        /// Copied into each reader when it is created, and copied again every time its popup is
        /// shown.
        /// </summary>
        private ReadValueConstraints _constraints;
        private ReferenceableBase _contextObject;
        /// <summary>
        /// Copied into a reader only when it is created, so changing this later does not reach
        /// readers that are already cached.
        /// </summary>
        private RepeaterContext _repeaters;
        private ILongTextEditField _editField;
        private PlatformControl _popupOwner;
        /// <summary>
        /// Backing store for ValueSaved; ReadValueEditConfirmed raises it.
        /// </summary>
        private readonly EventHandlerSet<InvokeWidgetSaveEventArgs> _saveValueEvent;

        #endregion fields

        #region constructor
        /// <summary>
        /// Constructor - takes the page
        /// </summary>
        public InvokeWidgetTypeExtension(Page page)
        {
            _readValue = new Dictionary<ReadValueOperation, IInvokeWidgetReadValue>();
            _saveValueEvent = new EventHandlerSet<InvokeWidgetSaveEventArgs>();
            _page = page;
        }
        #endregion constructor

        #region Unregister events

        /// <summary>
        /// Disposes each cached reader; ValueSaved handlers are removed separately, by
        /// ClearValueSavedHandlers.
        /// </summary>
        public void Dispose()
        {
            foreach (var value in _readValue.Values)
            {
                value.Dispose();
            }
        }

        #endregion

        #region public member

        /// <summary>
        /// Constraints passed to every reader
        /// </summary>
        public ReadValueConstraints Constraints
        {
            get { return _constraints; }
            set { _constraints = value; }
        }

        /// <summary>
        /// Object the expression is edited for
        /// </summary>
        public ReferenceableBase ContextObject
        {
            get { return _contextObject; }
            set { _contextObject = value; }
        }

        /// <summary>
        /// Repeaters passed to every reader
        /// </summary>
        public RepeaterContext Repeaters
        {
            get { return _repeaters; }
            set { _repeaters = value; }
        }

        /// <summary>
        /// EditField instance
        /// </summary>
        public ILongTextEditField EditField
        {
            get { return _editField; }
            set { _editField = value; }
        }

        /// <summary>
        /// Control that owns the read value popup
        /// </summary>
        public PlatformControl PopupOwner
        {
            get { return _popupOwner; }
            set { _popupOwner = value; }
        }

        /// <summary>
        /// Event that raised when user confirm to edit the widget
        /// </summary>
        public event EventHandler<InvokeWidgetSaveEventArgs> ValueSaved
        {
            add { _saveValueEvent.Add(value, true); }
            remove { _saveValueEvent.Remove(value); }
        }

        #endregion public member

        #region private

        /// <summary>
        /// Removes all handlers of the save value event
        /// </summary>
        public void ClearValueSavedHandlers()
        {
            _saveValueEvent.Clear();
        }

        /// <summary>
        /// Registered on every reader in GetWidgetEditValue. It passes on only the path, in a new
        /// args object with this extension as sender.
        /// </summary>
        private void ReadValueEditConfirmed(object sender, InvokeWidgetSaveEventArgs e)
        {
            _saveValueEvent.Raise(this, new InvokeWidgetSaveEventArgs(e.Path));
            EditField.Focus();
        }

        /// <summary>
        /// Initial setting for IInvokeWidgetReadValue features
        /// </summary>
        private IInvokeWidgetReadValue GetWidgetEditValue()
        {
            // Each new reader is subscribed to ReadValueEditConfirmed straight away, so a
            // confirmation from any reader raises ValueSaved.
            var editValue = new IInvokeWidgetReadValue(_page);
            editValue.RegisterConfirmationEvent(ReadValueEditConfirmed);

            //传入参数
            editValue.Repeaters = Repeaters;
            editValue.Constraints = Constraints;
            editValue.ContextObject = ContextObject;

            return editValue;
        }

        /// <summary>
        /// Runs on the popup container. Enter and the exact Back+U+Control flag combination are
        /// marked handled so they go no further. Escape only returns focus to EditField; this
        /// handler does not close the popup.
        /// </summary>
        private void ReadValueKeyDown(object sender, AxKeyEventArgs e)
        {
            var keycode = e.KeyData;

            if (keycode == AxKeys.Enter)
            {
                e.Handled = true;
            }
            else if (keycode == AxKeys.Escape)
            {
                EditField.Focus();
                e.Handled = true;
            }
            else if (keycode == (AxKeys.Back | AxKeys.U | AxKeys.Control))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gives the function name used to look up the allowed type names for an operation. Any
        /// unlisted operation gets an empty string, and GetReader passes that to FCall.GetFilter.
        /// </summary>
        private static string GetFilterName(ReadValueOperation operation)
        {
            switch (operation)
            {
                case ReadValueOperation.Text:
                    return FunctionNames.Text;
                case ReadValueOperation.CheckDisabled:
                    return FunctionNames.Disabled;
                case ReadValueOperation.SelectedOption:
                    return FunctionNames.SelectedOption;
                case ReadValueOperation.SelectedItem:
                    return FunctionNames.SelectedItem;
                case ReadValueOperation.CheckState:
                    return FunctionNames.CheckState;
                case ReadValueOperation.SelectedTabName:
                    return FunctionNames.SelectedTabName;
                case ReadValueOperation.RowData:
                    return FunctionNames.RowData;
                case ReadValueOperation.WidgetRectangle:
                    return FunctionNames.Rectangle;
                default:
                    return "";
            }
        }

        #endregion private

        #region widget type implementation

        /// <summary>
        /// Show read value popup with the given path preselected
        /// </summary>
        public void ShowReadValuePopup(ReadValueOperation operation, Rectangle selectionRectangle, IPath path)
        {
            // Does nothing when GetReader returns null, which happens when the operation's type
            // filter is empty.
            IInvokeWidgetReadValue reader = GetReader(operation);
            if (reader != null)
            {
                reader.SetPreselected(path);
                ShowReadValuePopup(reader, selectionRectangle);
            }
        }

        /// <summary>
        /// Whether the reader of the operation offers the given path
        /// </summary>
        public bool ContainsPath(ReadValueOperation operation, IPath path)
        {
            IInvokeWidgetReadValue reader = GetReader(operation);
            // Matches on GetId rather than on reference; the result is false when the operation
            // has no reader.
            return reader != null && reader.GetPaths().Any(child => child.GetId() == path.GetId());
        }

        /// <summary>
        /// return choose widget(guid) after open expression editor
        /// </summary>
        public IPath GetValueText(ReadValueOperation operation)
        {
            // Returns null both when no reader exists and when the reader itself returns null.
            IInvokeWidgetReadValue reader = GetReader(operation);
            if (reader != null)
            {
                return reader.GetWidgetGuid();
            }

            return null;
        }

        /// <summary>
        /// Creates and configures the reader on first use and caches it by operation. When the
        /// filter is empty, null is returned before anything is cached, so the next call for that
        /// operation builds a reader and queries the filter again.
        /// </summary>
        private IInvokeWidgetReadValue GetReader(ReadValueOperation operation)
        {
            //if there is no reader create one and use it
            if (!_readValue.ContainsKey(operation))
            {
                var reader = GetWidgetEditValue();

                // These two operations accept any object of type Widget and also allow layers,
                // masters and repeaters, without consulting FCall.GetFilter.
                if (operation == ReadValueOperation.Widget ||
                    operation == ReadValueOperation.WidgetVisibility)
                {
                    reader.SetAllowLayers(true);
                    reader.SetAllowMasters(true);
                    reader.SetAllowRepeaters(true);
                    reader.SetFilter(dobj => WidgetTypeHelper.IsOfType(dobj, WidgetTypeNames.Widget));
                }
                else
                {
                    // Each type name in the list switches on one kind of object. For example, a
                    // list of Widget and Layer enables widgets and layers but not masters or
                    // repeaters.
                    string[] filter = FCall.GetFilter(GetFilterName(operation));
                    if (!filter.Any())
                    {
                        return null;
                    }

                    if (filter.Contains(WidgetTypeNames.Widget))
                    {
                        reader.SetAllowWidgets(true);
                    }
                    if (filter.Contains(WidgetTypeNames.Layer))
                    {
                        reader.SetAllowLayers(true);
                    }
                    if (filter.Contains(WidgetTypeNames.Master))
                    {
                        reader.SetAllowMasters(true);
                    }
                    if (filter.Contains(WidgetTypeNames.Repeater))
                    {
                        reader.SetAllowRepeaters(true);
                    }
                    // The lambda captures the filter array, so an object passes only when its type
                    // name is exactly one of the listed names.
                    reader.SetFilter(obj => filter.Contains(WidgetTypeHelper.GetTypeName(obj)));
                }

                // Cached only after successful configuration; later calls reuse this instance with
                // the settings it was built with.
                _readValue[operation] = reader;
            }
            return _readValue[operation];
        }

        #endregion widget type implementation

        #region IInvokeWidgetReadValue implementation

        /// <summary>
        /// To show the readvalue
        /// </summary>
        public void ShowReadValuePopup(IInvokeWidgetReadValue reader, Rectangle selectionRectangle)
        {
            // Constraints and ContextObject are refreshed here on each show, but Repeaters is not.
            reader.Constraints = Constraints;
            reader.ContextObject = ContextObject;

            var searchBox = new SearchBox(reader.OnSearch, true, true, true, ControlSize.RegularTall, false);
            searchBox.ShowClearButton = true;
            searchBox.SetPlaceholder(UiStrings.SearchPlaceholder);
            searchBox.TextBox.SetBorderStyle(Quaratia.Platform.BorderStyle.None);
            reader.Search = searchBox;

            var grid = new GridPanel();
            // Three rows, where the middle row is proportional and takes the remaining height, and
            // a single auto-sized column.
            grid.SetRows(new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Proportional(1d, double.MinValue), GridSizing.GridSize.Auto });
            grid.SetColumns(new[] { GridSizing.GridSize.Auto });
            grid.SetPadding(new Thickness(1d));
            // Fixes the reader's current size as its minimum, so the layout cannot shrink it.
            reader.MinimumSize = reader.Size;

            var separator = new Separator(false);
            separator.SetStyleClass(StyleNames.SearchSeparator);
            grid.AddChildren(new PlatformControl[] { searchBox, separator, reader });

            var container = new BorderPanel(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness));
            container.SetStyleClass(StyleNames.ReadValuePopup);
            // Sized from the reader and the search box. For example, a 300 by 200 reader with a
            // 30-high search box gives a container of 302 by 233.
            container.Size = new Size(reader.Width + 2d, reader.Height + searchBox.Height + 3d);
            // A new container is made on every show, so this subscription belongs only to that
            // popup.
            container.KeyDown += ReadValueKeyDown;
            container.SetContent(grid, true);

            var popup = new PopupRequest(true);
            // The popup stays open rather than closing when focus leaves it; this method contains
            // no code that closes it.
            popup.SetStaysOpen(true);
            popup.SetContent(container);
            popup.SetPlacementRectangle(selectionRectangle);
            popup.SetOwner(PopupOwner);
            // Shown through EditField, owned by PopupOwner, and placed against selectionRectangle.
            EditField.ShowPopup(popup);

            // Focused after the popup is shown, so typing goes straight to reader.OnSearch.
            searchBox.Focus();
        }

        #endregion IInvokeWidgetReadValue implementation
    }
}
