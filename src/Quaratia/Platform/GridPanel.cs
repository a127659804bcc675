using System.Collections.Generic;

namespace Quaratia.Platform
{
    /// <summary>
    /// The grid panel under the name the readable callers use: the build's grid of rows and
    /// columns (GridDefinitions.GridDefinition), with its members under readable names.
    /// </summary>
    public class GridPanel : GridDefinitions.GridDefinition
    {
        public GridPanel()
        {
        }

        /// <summary>Rows are taken before columns, as the base grid does.</summary>
        public GridPanel(IEnumerable<GridSizing.GridSize> rows, IEnumerable<GridSizing.GridSize> columns) : base(rows, columns)
        {
        }

        /// <summary>Adds a row of each given size, in order.</summary>
        public void SetRows(params GridSizing.GridSize[] sizes)
        {
            qYrN(sizes);
        }

        /// <summary>Adds a column of each given size, in order.</summary>
        public void SetColumns(params GridSizing.GridSize[] sizes)
        {
            CYrC(sizes);
        }

        /// <summary>Adds a row of each given size, in order, as SetRows.</summary>
        public void SetRowDefinitions(params GridSizing.GridSize[] sizes)
        {
            qYrN(sizes);
        }

        /// <summary>Adds a column of each given size, in order, as SetColumns.</summary>
        public void SetColumnDefinitions(params GridSizing.GridSize[] sizes)
        {
            CYrC(sizes);
        }

        /// <summary>Adds a row of each given size, in order, as SetRows.</summary>
        public void SetRowLengths(IEnumerable<GridSizing.GridSize> sizes)
        {
            qYrN(sizes);
        }

        /// <summary>Adds a column of each given size, in order, as SetColumns.</summary>
        public void SetColumnLengths(IEnumerable<GridSizing.GridSize> sizes)
        {
            CYrC(sizes);
        }

        /// <summary>Set in an initializer: adds the rows, as SetRows.</summary>
        public IEnumerable<GridSizing.GridSize> Rows
        {
            set { qYrN(value); }
        }

        /// <summary>Set in an initializer: adds the columns, as SetColumns.</summary>
        public new IEnumerable<GridSizing.GridSize> Columns
        {
            set { CYrC(value); }
        }

        public double RowSpacing
        {
            get { return jYrt(); }
            set { vYrz(value); }
        }

        public double ColumnSpacing
        {
            get { return OYjj(); }
            set { tYj7(value); }
        }

        /// <summary>The same spacing between rows and between columns.</summary>
        public double Spacing
        {
            set { eYjO(value); }
        }

        public void SetRowSpacing(double value)
        {
            vYrz(value);
        }

        public void SetColumnSpacing(double value)
        {
            tYj7(value);
        }

        public void SetSpacing(double value)
        {
            eYjO(value);
        }

        /// <summary>Adds one control in the next free cell.</summary>
        public void AddChild(Qw3.kwG control, bool refresh = true)
        {
            AddControl(control, refresh);
        }

        public void Add(Qw3.kwG control, bool refresh = true)
        {
            AddControl(control, refresh);
        }

        /// <summary>Adds the controls in order, each in the next free cell.</summary>
        public void AddChildren(params Qw3.kwG[] controls)
        {
            AddControls(controls);
        }

        public void AddRange(IEnumerable<Qw3.kwG> controls)
        {
            AddControlRange(controls);
        }

        /// <summary>Replaces the controls of the grid with these, in order.</summary>
        public void SetChildren(params Qw3.kwG[] controls)
        {
            ClearControls();
            AddControls(controls);
        }

        /// <summary>Puts newControl in oldControl's place; newControl keeps its place if it is already in the grid.</summary>
        public void ReplaceChild(Qw3.kwG oldControl, Qw3.kwG newControl)
        {
            ReplaceControl(oldControl, newControl);
        }

        public bool Enabled
        {
            get { return yYLP(); }
            set { VYLW(value); }
        }

        public void Remove(Qw3.kwG control)
        {
            RemoveControl(control);
        }

        /// <summary>Removes every control, row and column.</summary>
        public void Clear()
        {
            tYrQ();
        }
    }
}
