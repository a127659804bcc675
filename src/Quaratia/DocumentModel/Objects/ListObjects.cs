/*
 * Wraps internal document objects (lists, reference diagrams, menus, radio buttons, repeaters,
 * screenshots, vector shapes and tables) in RP-prefixed classes that expose mostly read-only views
 * of them. Most wrappers reach their underlying object through Me<T>() on each access, and turn
 * related child objects into wrappers by passing their ids to GetRPObject. Reference diagrams
 * build their master and diagram wrappers once and cache them. Tables stamp every cell wrapper
 * with its row and column at construction, and menus find submenu wrappers by asking about
 * individual table cells.
 */
using Quaratia.Collaboration.SVA;
using Quaratia.Document;
using Quaratia.DocumentAPI;
using Quaratia.DocumentAPI.Widgets;
using Quaratia.DocumentModel.Assets;
using Quaratia.DocumentModel.Evented;
using Quaratia.DocumentModel.Interactions.Cases;
using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel.Objects.Flow;
using Quaratia.DocumentModel.Objects.TableControl;
using Quaratia.DocumentModel.Objects.TextPanelLayout;
using Quaratia.Kits;
using Quaratia.Main;
using Quaratia.VectorUtil;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using RP = Quaratia.DocumentAPI.Widgets;

namespace Quaratia.DocumentModel.Objects
{
    public class RPListObject : RPShapeObject
    {
        public RPListObject(ListObject item)
            : base(item)
        {
        }

        /// <summary>
        /// Builds a new list of option titles on each call, in the list's order and with duplicate
        /// titles kept, so editing the result does not change the document.
        /// </summary>
        public List<string> Options
        {
            get
            {
                ListObject list = this.Me<ListObject>();
                List<string> options = new List<string>();
                foreach(Option opt in list.Options)
                {
                    options.Add(opt.Title);
                }
                return options;
            }
        }

        /// <summary>
        /// This is an iterator, so the options are read only when the caller enumerates, and the
        /// result reflects the selection at that moment. For options A, B, C with B and C selected,
        /// it yields 1, 2.
        /// </summary>
        public IEnumerable<int> SelectedOptionIndicies
        {
            get
            {
                ListObject list = this.Me<ListObject>();
                int i = 0;
                foreach (Option opt in list.Options)
                {
                    if (opt.Selected)
                        yield return i;
                    i++;
                }
            }
        }
    }

    #region RPReferenceDiagram
    public class RPReferenceDiagram : RPShapeObject
    {
        /// <summary>
        /// Set after the first master lookup, so the lookup runs once even when the master is null
        /// or bad; in that case _RPMaster stays null and the lookup is not retried.
        /// </summary>
        private bool _ReferenceDiagramIsValid = false;
        private RPDiagram _ReferenceDiagram;
        private RPMaster _RPMaster;

        internal RPReferenceDiagram(ReferenceDiagramObject item)
            : base(item)
        {
        }

        private void GenerateMasterInstance()
        {
            ReferenceDiagramObject me = this.Me<ReferenceDiagramObject>();
            if (me.IsNullOrBadMaster == false)
            {
                _RPMaster = new RPMaster(me.ReferredMaster, Context.Document.RPSite);
            }
            // Marked valid whatever the outcome, which caches a null master as well as a real one.
            _ReferenceDiagramIsValid = true;
        }

        public RPMaster RPMaster
        {
            get
            {
                if (!_ReferenceDiagramIsValid)
                {
                    GenerateMasterInstance();
                }
                return _RPMaster;
            }
        }

        /// <summary>
        /// Hides the base Diagram and wraps the reference's own diagram, building the wrapper on
        /// first access and reusing it after that.
        /// </summary>
        internal new RPDiagram Diagram
        {
            get
            {
                if (_ReferenceDiagram == null)
                {
                    ReferenceDiagramObject me = this.Me<ReferenceDiagramObject>();
                    _ReferenceDiagram = new RPDiagram(me.Diagram);
                }
                return _ReferenceDiagram;
            }
        }

        public RPMasterMode Type
        {
            get
            {
                ReferenceDiagramObject me = this.Me<ReferenceDiagramObject>();

                if (me.IsBackground)
                    return RPMasterMode.Background;
                return RPMasterMode.Normal;
            }
        }

        /// <summary>
        /// Keeps the first master seen for each ID and preserves input order, so references to
        /// masters X, Y, X give [X, Y]. Every RPMaster access here triggers the lazy lookup on that
        /// reference.
        /// </summary>
        public static List<RPMaster> ReferrencedMastersFromRefDiagramList(List<RPReferenceDiagram> refs)
        {
            List<RPMaster> retval = new List<RPMaster>();
            List<RPId> addedRefs = new List<RPId>();
            foreach (RPReferenceDiagram item in refs)
            {
                if (!addedRefs.Contains(item.RPMaster.ID))
                {
                    retval.Add(item.RPMaster);
                    addedRefs.Add(item.RPMaster.ID);
                }
            }
            return retval;
        }
    }
    #endregion
}

namespace Quaratia.DocumentModel.Objects.MenuControl
{
    public class RPMenuObject : RPShapeObject
    {
        internal RPMenuObject(MenuObject item)
            : base(item)
        {
        }

        public bool IsVertical
        {
            get
            {
                // The vertical-or-horizontal decision comes from MenuLayout.Vertical, based on the
                // menu's Orientation.
                return MenuLayout.Vertical(this.Me<MenuObject>().Orientation);
            }
        }

        /// <summary>
        /// Yields one wrapper per submenu, in SubMenuObjects order; the cast throws if a wrapper
        /// found for an id is not an RPMenuObject.
        /// </summary>
        public IEnumerable<RPMenuObject> AllSubMenus
        {
            get
            {
                MenuObject MasterMenu = this.Me<MenuObject>();
                foreach (MenuObject item in MasterMenu.SubMenuObjects)
                {
                    yield return (RPMenuObject)GetRPObject(item.Id);
                }
            }
        }

        public RPMenuObject SubMenuForCell(RPTableCell cell)
        {
            // Returns null when the cell has no submenu.
            MenuObject subMenu = this.Me<MenuObject>().SubMenuObjectForCell(cell.Me<TableCell>());
            return subMenu != null ? (RPMenuObject)GetRPObject(subMenu.Id) : null;
        }

        public bool CellHasSubMenu(RPTableCell cell)
        {
            // Uses the same lookup as SubMenuForCell but does not resolve a wrapper.
            return this.Me<MenuObject>().SubMenuObjectForCell(cell.Me<TableCell>()) != null;
        }

        ///<summary>Retreives the table cell that this menu is assigned to.</summary>
        public RPTableCell FindTableCell()
        {
            // Requires the parent to be an RPMenuObject with at least one RPTable child, because
            // First throws otherwise. It scans the first table's cells, asks the parent which
            // submenu each cell opens, and returns the cell whose submenu id equals this menu's
            // id, or null if there is none.
            return Parent.Widgets.OfType<RPTable>().First().Widgets.Cast<RPTableCell>()
                .FirstOrDefault(cell => ((RPMenuObject)Parent).SubMenuForCell(cell)?.Id.Value == Id.Value);
        }
    }
}

namespace Quaratia.DocumentModel.Objects.RadioControl
{
    public class RPRadioButton : RPBoundTextObject
    {
        internal RPRadioButton(RadioButton item)
            : base(item)
        {
        }

        public bool IsSelected
        {
            get
            {
                return this.Me<RadioButton>().Selected;
            }
        }

        public string Group
        {
            get
            {
                return this.Me<RadioButton>().RadioGroup;
            }
        }
    }
}

namespace Quaratia.DocumentModel.Objects.RepeaterControl
{
    public class RPRepeater : RPShapeObject
    {
        internal RPRepeater(Repeater item)
            : base(item)
        {
        }

        private Repeater Repeater
        {
            get
            {
                return this.Me<Repeater>();
            }
        }

        public RPDiagram BaseDiagram
        {
            get
            {
                var document = Context.Document;
                // A new wrapper is built on every access and attached to the current context
                // document, so two reads give different instances.
                RPDiagram diagram = new RPDiagram(Repeater.BaseDiagram);
                diagram.SetDocument(document);
                return diagram;
            }
        }

        internal IDisposable SuspendUpdates()
        {
            // Returns the repeater's handle unchanged; disposing it is up to the caller.
            return Repeater.SuspendUpdates();
        }

        internal bool ShouldCache
        {
            set
            {
                // Write-only setter that forwards straight to the repeater.
                Repeater.ShouldCache = value;
            }
        }

        internal void ClearCache()
        {
            Repeater.ClearCache();
        }
    }
}

namespace Quaratia.DocumentModel.Objects.ScreenshotControl
{
    public class RPScreenshot : RPShapeObject
    {
        internal RPScreenshot(Screenshot item)
            : base(item)
        {
        }
    }
}

namespace Quaratia.DocumentModel.Objects.VectorShapeControl
{
    public class RPVectorShape : RPBoundTextObject
    {
        Quaratia.DocumentAPI.Widgets.RPShapeType _shape;

        internal RPVectorShape(TextRectObject item)
            : base(item)
        {
            // Only a VectorShape sets _shape; any other TextRectObject leaves Shape at the enum's
            // default value.
            VectorShape vectorShapeObject = this.Me<TextRectObject>() as VectorShape;
            if (vectorShapeObject != null)
            {
                // Converts between the two enum types by their numeric value, so both enums must
                // keep matching numbers for each shape.
                SetShape((RPShapeType)vectorShapeObject.Shape);
            }
        }

        public RPShapeType Shape
        {
            get
            {
                return _shape;
            }
        }

        void SetShape(RPShapeType shape)
        {
            _shape = shape;
        }
    }
}

namespace Quaratia.DocumentModel.Objects.TableControl
{
    public class RPTable : RPShapeObject
    {
        internal RPTable(Table item)
            : base(item)
        {
            // Stamps each cell wrapper with its coordinates once, so cells must already resolve
            // for every row and column when the table is wrapped.
            for (int r = 0; r < item.Rows; r++)
                for (int c = 0; c < item.Columns; c++)
                {
                    GetCellAt(r, c).SetState(r, c);
                }
        }

        public int Rows { get { return this.Me<Table>().Rows; } }
        public int Columns { get { return this.Me<Table>().Columns; } }

        /// <summary>
        /// Row heights are read from the underlying table on each access.
        /// </summary>
        public IEnumerable<double> Rowheights
        {
            get
            {
                return this.Me<Table>().RowHeights;
            }
        }

        public IEnumerable<double> ColumnWidths
        {
            get
            {
                return this.Me<Table>().ColumnWidths;
            }
        }

        public RPTableCell GetCellAt(int row, int column)
        {
            // Checks bounds against the table's current size before any lookup; in a 3x2 table,
            // (2,1) is valid, while (3,0) and (0,2) throw.
            if (row >= Rows || row < 0 || column >= Columns || column < 0)
                throw new IndexOutOfRangeException("Row/Column is beyond the bounds of table");
            TableCell cell = this.Me<Table>().GetCell(row, column);
            // The cast throws if the wrapper found for the cell's id is not an RPTableCell.
            return (RPTableCell)GetRPObject(cell.Id);
        }
    }
}
