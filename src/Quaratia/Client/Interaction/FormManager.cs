using System;
using System.Collections.Generic;
using System.Linq;
using Quaratia.Client;
using Quaratia.Client.Controls;
using Quaratia.Client.Interaction;
using Quaratia.Client.Project;
using Quaratia.Client.Rendering;
using Quaratia.Client.Runtime;
using Quaratia.Client.UI;
using Quaratia.Client.Utility;
using Quaratia.Constants;
using Quaratia.DocumentModel.Expressions;
using Quaratia.Platform;
using V0H;
using Size = global::Geometry.Size2D;
using Grid = global::MelsaVan.Models.Grid.GridTrackSizeList;
using WidgetPath = global::CF6.oFZ;

namespace Quaratia.Client.Interaction
{
    using Document = global::wxsG.ixs8;
    /// <summary>
    /// Keeps one widget picker per read operation and shows it in a popup.
    /// Listeners are notified when a widget gets selected in a picker.
    /// </summary>
    public class FormManager : IDisposable
    {
        private readonly IProject _project;
        private readonly Dictionary<ReadValueOperation, WidgetRenderer> _renderers;
        private Document _document;
        private DiagramObject _contextObject;
        private RenderSettings _settings;
        private PopupHost _popupHost;
        private Element _placementTarget;
        private readonly EventHandlerList<WidgetSelectedEventArgs> _widgetSelected;

        public FormManager(IProject project)
        {
            _renderers = new Dictionary<ReadValueOperation, WidgetRenderer>();
            _widgetSelected = new EventHandlerList<WidgetSelectedEventArgs>();
            _project = project;
        }

        /// <summary>
        /// Only the cached renderers are disposed; the popup host and subscribed handlers are left
        /// as they are.
        /// </summary>
        public void Dispose()
        {
            foreach (var renderer in _renderers.Values)
            {
                renderer.Dispose();
            }
        }

        public Document Document
        {
            get { return _document; }
            set { _document = value; }
        }

        public DiagramObject ContextObject
        {
            get { return _contextObject; }
            set { _contextObject = value; }
        }

        public RenderSettings Settings
        {
            get { return _settings; }
            set { _settings = value; }
        }

        public PopupHost PopupHost
        {
            get { return _popupHost; }
            set { _popupHost = value; }
        }

        public Element PlacementTarget
        {
            get { return _placementTarget; }
            set { _placementTarget = value; }
        }

        public event EventHandler<WidgetSelectedEventArgs> WidgetSelected
        {
            // Handlers are stored in the list with the flag set to true; ClearSelected removes
            // them all at once.
            add { _widgetSelected.Add(value, true); }
            remove { _widgetSelected.Remove(value); }
        }

        private WidgetRenderer CreateRenderer()
        {
            var renderer = new WidgetRenderer(_project);
            // Every renderer reports its selection through this manager, so one subscription to
            // WidgetSelected covers all read operations.
            renderer.WidgetSelected += RadioButtonListWidgetSelectedHandler;
            renderer.Settings = Settings;
            renderer.Document = Document;
            renderer.ContextObject = ContextObject;

            return renderer;
        }

        #region Form Manipulation

        /// <summary>
        /// Wraps the renderer together with a search box in a popup and shows it.
        /// </summary>
        /// <param name="renderer">The renderer that lists the widgets.</param>
        /// <param name="placement">Where the popup is placed.</param>
        public void ShowRenderer(WidgetRenderer renderer, PopupPlacement placement)
        {
            // Document and context object are assigned again because a cached renderer still holds
            // the values from when it was created.
            renderer.Document = Document;
            renderer.ContextObject = ContextObject;

            var searchBox = new SearchBox(renderer.OnSearchChanged, true, true, true, ControlSize.RegularTall, false);
            searchBox.ClearButtonVisible = true;
            searchBox.SetPlaceholder(LocalizedText.SearchPlaceholder);
            searchBox.TextBox.BorderStyle = BorderStyle.None;

            renderer.Search = searchBox;

            var grid = new Grid();
            // The middle row takes the remaining height and holds the hint label, with the search
            // box above and the renderer below, in the order the children are added.
            grid.Rows = new[] { GridSizing.GridSize.Auto, GridSizing.GridSize.Proportional(1d, double.MinValue), GridSizing.GridSize.Auto };
            grid.Columns = new[] { GridSizing.GridSize.Auto };
            grid.Padding = new Thickness(1d);

            // The current size becomes the minimum so the popup layout cannot shrink the list
            // below it.
            renderer.MinSize = renderer.Size;

            var hint = new TextLabel(false);
            hint.Text = StringTable.Get(87578);
            grid.AddChildren(new Element[] { searchBox, hint, renderer });

            var renderLayout = new StackLayout(LayoutAlignment.Stretch, LayoutAlignment.Stretch, default(Thickness));
            renderLayout.Name = "Layout";
            // The layout is sized from the renderer plus the search box; the extra 2 and 3 cover
            // the grid's 1-unit padding on each side and the space between rows. For a 300 by 400
            // renderer with a 24-high search box this gives 302 by 427.
            renderLayout.Size = new Size(renderer.Width + 2d, renderer.Height + searchBox.Height + 3d);
            renderLayout.KeyDown += LayoutKeyDown;
            renderLayout.SetContent(grid, true);

            var popup = new Popup(true);
            popup.StaysOpen = true;
            popup.Child = renderLayout;
            popup.Placement = placement;
            popup.PlacementTarget = PlacementTarget;

            PopupHost.Show(popup);
            // The search box gets focus only after the popup is shown.
            searchBox.Focus();
        }

        /// <summary>
        /// Removes every handler of the widget selected event.
        /// </summary>
        public void ClearSelected()
        {
            _widgetSelected.Clear();
        }

        /// <summary>
        /// Checks whether the renderer of the operation lists the widget.
        /// </summary>
        /// <param name="operation">Read operation that determines the renderer.</param>
        /// <param name="path">Widget Path of the widget to look for.</param>
        public bool ContainsWidget(ReadValueOperation operation, WidgetPath path)
        {
            // Widgets are matched by Id alone, so two paths with the same Id count as the same
            // widget.
            return FindRenderer(operation).WidgetPaths.Any(child => child.Id == path.EmsJ());
        }

        private void LayoutKeyDown(object sender, KeyPressedEventArgs e)
        {
            var key = e.Key;

            // Escape closes the popup; it also counts as handled below so it does not reach other
            // key handlers.
            if (key == AxKeys.Escape)
            {
                PopupHost.Close();
            }

            // Enter, Escape and the combined Back, U and Control value are marked handled so the
            // popup's owner does not act on them as well.
            if (key == AxKeys.Enter || key == AxKeys.Escape || key == (AxKeys.Back | AxKeys.U | AxKeys.Control))
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// A widget has been selected in a renderer. The selection is passed on to the listeners and the popup is closed.
        /// </summary>
        /// <param name="sender">Object that sent the message.</param>
        /// <param name="e">Event arguments from the widget that was selected message.</param>
        private void RadioButtonListWidgetSelectedHandler(object sender, WidgetSelectedEventArgs e)
        {
            // Listeners receive new event arguments with this manager as the sender, not the
            // renderer's own arguments.
            _widgetSelected.Invoke(this, new WidgetSelectedEventArgs(e.Path));
            // The popup is closed only after all listeners have run.
            PopupHost.Close();
        }

        /// <summary>
        /// Show the menu of the read operation with the widget selected.
        /// </summary>
        /// <param name="operation">Read operation that determines which renderer to show.</param>
        /// <param name="placement">Where the popup is placed.</param>
        /// <param name="widget">Widget Path of the widget to select.</param>
        public void ShowMenu(ReadValueOperation operation, PopupPlacement placement, WidgetPath widget)
        {
            var renderer = FindRenderer(operation);
            if (renderer == null)
            {
                return;
            }

            // The selection is set before showing so the list opens with this widget marked.
            renderer.SelectedWidget = widget;
            ShowRenderer(renderer, placement);
        }

        /// <summary>
        /// Gets the widget that is selected in the renderer of the read operation.
        /// </summary>
        /// <param name="operation">Read operation that determines the renderer.</param>
        /// <returns>The selected widget path or null.</returns>
        public WidgetPath GetSelectedWidget(ReadValueOperation operation)
        {
            var renderer = FindRenderer(operation);
            if (renderer == null)
            {
                return null;
            }

            return renderer.SelectedWidget;
        }

        #endregion

        #region Widget Finding Methods

        /// <summary>
        /// Finds the renderer based on the read operation that is sent in.
        /// If a renderer is not already created then it will create one that lists the widget types of that operation.
        /// </summary>
        /// <param name="readOp">Read operation value to determine which renderer to return or create.</param>
        /// <returns>Renderer object or null.</returns>
        private WidgetRenderer FindRenderer(ReadValueOperation readOp)
        {
            // Renderers are cached per read operation and built on first request, so their
            // settings are fixed at creation; later changes to Settings do not reach an existing
            // renderer.
            if (_renderers.ContainsKey(readOp))
            {
                return _renderers[readOp];
            }

            var renderer = CreateRenderer();

            // Widget and visibility reads accept any object that passes the type check below, with
            // masters, groups and panels always shown, and do not consult GetTypeFilter.
            if (readOp == ReadValueOperation.Widget || readOp == ReadValueOperation.WidgetVisibility)
            {
                renderer.ShowMasters = true;
                renderer.ShowGroups = true;
                renderer.ShowPanels = true;
                renderer.Filter = obj => ObjectTypes.IsOfType(obj, StringTable.Get(17080));
            }
            else
            {
                // An operation with no case in GetTypeFilter yields an empty filter, and then no
                // renderer is cached, so every later call tries again and returns null.
                var filter = FCall.ParseList(GetTypeFilter(readOp));

                if (!filter.Any())
                {
                    // Callers must handle null here: ShowMenu and GetSelectedWidget return early,
                    // but ContainsWidget dereferences the result and throws for such an operation.
                    return null;
                }

                if (filter.Contains(StringTable.Get(17080)))
                {
                    renderer.ShowStates = true;
                }

                if (filter.Contains(StringTable.Get(15540)))
                {
                    renderer.ShowMasters = true;
                }

                if (filter.Contains(StringTable.Get(15480)))
                {
                    renderer.ShowGroups = true;
                }

                if (filter.Contains(StringTable.Get(17240)))
                {
                    renderer.ShowPanels = true;
                }

                // The lambda captures the parsed list, so each cached renderer keeps the type
                // names that were in force when it was built.
                renderer.Filter = obj => filter.Contains(ObjectTypes.GetTypeName(obj));
            }

            _renderers[readOp] = renderer;

            return _renderers[readOp];
        }

        private static string GetTypeFilter(ReadValueOperation readOp)
        {
            switch (readOp)
            {
                case ReadValueOperation.WidgetText:
                    return StringTable.Get(1640);
                case ReadValueOperation.SelectedOption:
                    return StringTable.Get(1564);
                case ReadValueOperation.IsChecked:
                    return StringTable.Get(1534);
                case ReadValueOperation.PanelState:
                    return StringTable.Get(58842);
                case ReadValueOperation.IsSelected:
                    return StringTable.Get(1840);
                case ReadValueOperation.WidgetValue:
                    return StringTable.Get(87614);
                case ReadValueOperation.WidgetRectangle:
                    return StringTable.Get(87644);
                case ReadValueOperation.CheckDisabled:
                    return StringTable.Get(1736);
                default:
                    // Returning an empty string makes FindRenderer return null for this operation.
                    return "";
            }
        }

        #endregion
    }
}
