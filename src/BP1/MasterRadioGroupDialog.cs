/*
 * A dialog that shows a two-column table of states and their valid formats or values above an
 * input box, and keeps the box's text as its value. PopulateTable adds one row for each format
 * check on _format that holds, then one row per item in the current, first-heading, second-heading
 * and added collections, then rows for the custom items from _format. Each text change in the
 * input box goes through OnInputChanged into SetValue, and GetValue returns it.
 * InitializeComponent must run before PopulateTable or OnShown, since both use the controls it
 * creates.
 */
using System;
using System.Collections.Generic;
using Quaratia.Platform;
using DfF;
using eCr;
using f5i;
using GridSizing;
using mCA;
using MzC;
using Otu;
using Qw3;
using rCi;
using GridDefinitions;

namespace BP1
{
   public class MasterRadioGroupDialog : mEc.hEL
    {
      private readonly IEnumerable<xzO> _currentItems;

      private readonly IEnumerable<xzO> _firstHeadingItems;

      private readonly IEnumerable<xzO> _secondHeadingItems;

      private readonly IEnumerable<xzO> _addedItems;

      private readonly jt6 _format;

      private string _value;

      private readonly bool _isEditMode;

      private readonly bool _hasOption;

      private GridDefinitions.GridDefinition _layout;

      private MCy _introLabel;

      private QCX _table;

      private MCy _hintLabel;

      private jCg _inputBox;

      /// <summary>
      /// Puts keyboard focus in the input box as soon as the dialog appears.
      /// </summary>
      private void OnShown(object sender, EventArgs e)
      {
        _inputBox.Focus();
      }

      private void PopulateTable()
      {
        // The first-column text depends on edit mode and is shared by the format rows and the
        // current-item rows.
        string label;
        if (IsEditMode())
        {
          label = nf1.i2JE("edit master dialog - master edited");
        }
        else
        {
          label = nf1.i2JE("add master dialog - master added");
        }

        // Each check is separate, so any number of these rows can appear, in this fixed order.
        if (_format.RgTl())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=1.") });
        }

        if (_format.JgT3())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=1)") });
        }

        if (_format.HgT5())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=<1/1>") });
        }

        if (_format.JgT4())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=<1>") });
        }

        if (_format.qgTA())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=Heading 1/Heading 1.1") });
        }

        if (_format.LgTx())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=<{B_L_Number}/{Circle_Count}/{A_L_Number}>") });
        }

        if (_format.jgTe())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=<{Paragraph_Count}/{Numeric_Count}/{Roman_L_Number}>") });
        }

        if (_format.dgTU())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=<{Numeric_Count}>") });
        }

        if (_format.xgTh())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=<{Numeric_Count}.{B_L_Number}>") });
        }

        if (_format.qgTf())
        {
          _table.mYj0(new string[] { label, nf1.i2JE("bullet_txt=<{Numeric_Count}{A_L_Number}{Circle_Count}>") });
        }

        foreach (xzO item in _currentItems)
        {
          _table.mYj0(new string[] { label, item.jnjj() });
        }

        foreach (xzO item in _firstHeadingItems)
        {
          _table.mYj0(new string[] { nf1.i2JE("heading_txt=1."), item.jnjj() });
        }

        foreach (xzO item in _secondHeadingItems)
        {
          _table.mYj0(new string[] { nf1.i2JE("heading_txt=1)"), item.jnjj() });
        }

        bool hasAddedItems = false;
        foreach (xzO item in _addedItems)
        {
          _table.mYj0(new string[] { nf1.i2JE("add master dialog - master added"), item.jnjj() });
          hasAddedItems = true;
        }

        // The explanation label is added only in edit mode with at least one added item; an empty
        // _addedItems leaves hasAddedItems false.
        if (hasAddedItems && IsEditMode())
        {
          _layout.lYUx(new MCy(nf1.i2JE("dialog edit mode explanation 1"), null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true), true);
        }

        foreach (xzO item in _format.HgTV())
        {
          _table.mYj0(new string[] { nf1.i2JE("custom_txt=<{Numeric_Count}/{Numeric_Count}>"), item.jnjj() });
        }
      }

      /// <summary>
      /// Each change overwrites _value with the whole text, with no validation.
      /// </summary>
      private void OnInputChanged(object sender, F5X e)
      {
        SetValue(_inputBox.Text);
      }

      public string GetValue()
      {
        return _value;
      }

      /// <summary>
      /// The input box is not updated, so its text and _value can differ after this call.
      /// </summary>
      public void SetValue(string value)
      {
        _value = value;
      }

      public bool IsEditMode()
      {
        return _isEditMode;
      }

      public bool HasOption()
      {
        return _hasOption;
      }

      /// <summary>
      /// Builds one star column and five rows (fit, star, fit, star, fit); the two star rows share
      /// the leftover height.
      /// </summary>
      private void InitializeComponent()
      {
        _layout = new GridDefinitions.GridDefinition();
        _layout.CYrC(new GridSizing.GridSize[] { GridSizing.GridSize.Star });
        _layout.qYrN(new GridSizing.GridSize[] { GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit, GridSizing.GridSize.Star, GridSizing.GridSize.Fit });
        _layout.eYjO(5.0);

        _introLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
        {
          Text = nf1.i2JE("custom_txt=<{Roman_U_Number}/{Roman_U_Number}>")
        };

        _table = new QCX();
        _table.Header = new string[] { nf1.i2JE("States"), nf1.i2JE("Valid Format or Value") };

        _hintLabel = new MCy("", null, AxStringAlignment.Near, AxStringAlignment.Center, ControlSize.Regular, true)
        {
          Text = nf1.i2JE("heading_txt=1.")
        };

        _inputBox = new jCg();
        _inputBox.KqNN(false);

        _layout.LYU6(new kwG[] { _introLabel, _table, _hintLabel, _inputBox });

        Content = _layout;
      }
    }
}
