/*
 * A popup editor for a shadow value, built from an enable checkbox, X and Y offset, blur and
 * spread spinners, and a color picker. The constructor creates the controls once and then arranges
 * them in one of three layouts. Control changes reach handlers that raise DUL. sFr9 loads an
 * incoming brxf into the controls while VUQ is set, so those handlers return early. CFrD builds a
 * new brxf from the current control values. While the color popup is open, sFr9 ignores incoming
 * values and CFrD prefers the color last chosen in the popup.
 */
using System;
using Quaratia.Constants;
using Quaratia.Platform;
using C5a;
using CNI;
using cwp;
using Quaratia;
using DfF;
using fraD;
using GrVi;
using gVO;
using GridSizing;
using jrVR;
using KOt;
using Mrn8;
using NrVy;
using OUX;
using qreK;
using Qw3;
using sHu;
using sO9;
using sWC;
using t7O;
using Trex;
using VrxX;
using GridDefinitions;
using yxO;

namespace vNC
{
public class INO : PopupPropertyEditor
{
	private LOj.XOw _enabledCheckBox;

	private NumericSpinBox _offsetXSpinner;

	private NumericSpinBox _offsetYSpinner;

	private NumericSpinBox _blurSpinner;

	private NumericSpinBox _spreadSpinner;

	private MWO _colorButton;

	/// <summary>
	/// Mirrors the color popup's Visible state. While true, sFr9 returns without touching the
	/// controls and CFrD may use _selectedColor.
	/// </summary>
	private bool _colorPopupOpen;

	/// <summary>
	/// Written by OnColorSelected and OnColorCommitted. CFrD reads it only while the popup is open
	/// and it is not an IndeterminateFill.
	/// </summary>
	private drVX _selectedColor;

	private MWO _extraControl;

	/// <summary>
	/// Assigned by whichever layout method the constructor calls. OnValueChanged and sFr9 pass the
	/// checkbox state to its VYLW.
	/// </summary>
	private GridDefinitions.GridDefinition _grid;

	private rV7 _colorPicker;

	public rV7 uQk()
	{
		return _colorPicker;
	}

	private void SetColorPicker(rV7 colorPicker)
	{
		_colorPicker = colorPicker;
	}

	public UIBase xQs()
	{
		return hUU as UIBase;
	}

	public void IQx(UIBase a)
	{
		hUU = a;
	}

	/// <summary>
	/// InitializeControls must run before any layout method, because the layouts place the
	/// spinners, checkbox and color button it creates.
	/// </summary>
	public INO(PName property, bool compact = false, MWO extraControl = null)
		: base(property)
	{
		Lraj.eraw.uYtZJ6();
		VUA(property);
		Value = Xre0.zreQ.ynJY;
		InitializeControls(extraControl);
		// In compact mode, only OUTER_SHADOW and TEXT_SHADOW get a layout assigned here, and
		// marking is turned off for every compact editor.
		if (compact)
		{
			if (NFvG() == PName.OUTER_SHADOW)
			{
				xQs().Content = CreateOuterShadowLayout();
			}
			else if (NFvG() == PName.TEXT_SHADOW)
			{
				xQs().Content = CreateTextShadowLayout();
			}
			xQs().SetMarkedState(false);
		}
		else
		{
			// The full layout is padded by 10, and its spread field is shown only for
			// INNER_SHADOW.
			xQs().Content = CreateShadowLayout(NFvG() == PName.INNER_SHADOW);
			xQs().Padding = new prKz(10.0);
		}
	}

	/// <summary>
	/// Each spinner is 28 wide. Its text changes feed OnValueChanged and its end of edit feeds
	/// OnSpinnerEditEnded, so typing and committing are handled separately.
	/// </summary>
	private void InitializeControls(MWO extraControl = null)
	{
		IQx(new UIBase(LayoutAlignment.Fit, LayoutAlignment.Fit)
		{
			VerticalAlignment = LayoutAlignment.Fit,
			HorizontalAlignment = LayoutAlignment.Fit
		});
		tFvq(jUJ);
		bYi1(mU4);
		xQs().kYKG(jUy);
		LYRm(xQs());
		_extraControl = extraControl;
		if (_extraControl != null)
		{
			_extraControl.hYLT(true);
		}
		_enabledCheckBox = new LOj.XOw(nf1.i2JE(xraI.qESJ(31668)), ControlSize.Regular, true, false, false, true);
		_enabledCheckBox.eqvX(OnValueChanged);
		_offsetXSpinner = new NumericSpinBox(true)
		{
			Width = 28.0
		};
		_offsetXSpinner.WF7G(false);
		_offsetXSpinner.AddTextChangedHandler(OnValueChanged);
		_offsetXSpinner.SYKr(OnSpinnerEditEnded);
		_offsetYSpinner = new NumericSpinBox(true)
		{
			Width = 28.0
		};
		_offsetYSpinner.WF7G(false);
		_offsetYSpinner.AddTextChangedHandler(OnValueChanged);
		_offsetYSpinner.SYKr(OnSpinnerEditEnded);
		rV7 colorPicker = new rV7(new Xrna(XrKJ.WrKo.qnL4()), c77.fill_color_12, ControlSize.RegularWide, false);
		colorPicker.Fvu(true);
		colorPicker.Svn(PName.FILL);
		SetColorPicker(colorPicker);
		// The layouts place this button, not the picker itself.
		_colorButton = uQk().ept();
		uQk().Uvk(OnValueChanged);
		uQk().wvs(OnColorHovered);
		uQk().Xvm(OnColorSelected);
		uQk().BvZ(OnColorCommitted);
		// The popup's visibility drives _colorPopupOpen, and its layout changes are forwarded
		// through OnColorPopupLayoutChanged.
		uQk().zvR().bYi1(OnColorPopupVisibleChanged);
		uQk().zvR().RYiR(OnColorPopupLayoutChanged);
		_blurSpinner = new NumericSpinBox(true)
		{
			Width = 28.0
		};
		// Only blur gets bounds (0 to 200). Offsets and spread are left without a minimum or
		// maximum here.
		_blurSpinner.SetMinimum(0.0);
		_blurSpinner.SetMaximum(200.0);
		_blurSpinner.WF7G(false);
		_blurSpinner.AddTextChangedHandler(OnValueChanged);
		_blurSpinner.SYKr(OnSpinnerEditEnded);
		_spreadSpinner = new NumericSpinBox(true)
		{
			Width = 28.0
		};
		_spreadSpinner.WF7G(false);
		_spreadSpinner.AddTextChangedHandler(OnValueChanged);
		_spreadSpinner.SYKr(OnSpinnerEditEnded);
	}

	/// <summary>
	/// Stacks the checkbox cell above a 210-wide grid with columns Star, Fixed 64 and Fit and two
	/// Fit rows. The six cells are given in the order color, X, Y, empty placeholder, spread, blur.
	/// </summary>
	private AwM CreateShadowLayout(bool showSpread)
	{
		AwM layout = new AwM(true, 17.0, true);
		GOI<LOj.XOw> checkBoxCell = new GOI<LOj.XOw>(LayoutAlignment.Start, LayoutAlignment.Center)
		{
			Content = _enabledCheckBox
		};
		_grid = new GridDefinitions.GridDefinition();
		_grid.eYL5(210.0);
		_grid.CYrC(new GridSizing.GridSize[3]
		{
			GridSizing.GridSize.Star,
			GridSizing.GridSize.Fixed(64.0, double.MinValue),
			GridSizing.GridSize.Fit
		});
		_grid.qYrN(new GridSizing.GridSize[2]
		{
			GridSizing.GridSize.Fit,
			GridSizing.GridSize.Fit
		});
		_grid.tYj7(10.0);
		_grid.vYrz(15.0);
		GridDefinitions.GridDefinition spreadField = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31684)), _spreadSpinner, 2, ControlSize.Micro);
		_grid.LYU6(new kwG[6]
		{
			new UIBase(LayoutAlignment.Start, LayoutAlignment.Center)
			{
				Content = _colorButton
			},
			new UIBase(LayoutAlignment.End, LayoutAlignment.Center)
			{
				Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31700)), _offsetXSpinner, 2, ControlSize.Micro)
			},
			new UIBase(LayoutAlignment.End, LayoutAlignment.Center)
			{
				Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31706)), _offsetYSpinner, 2, ControlSize.Micro)
			},
			new kwG(),
			spreadField,
			zx7.Qj5t(nf1.i2JE(xraI.qESJ(31712)), _blurSpinner, 2, ControlSize.Micro)
		});
		// The spread field is always added but hidden unless showSpread is true, so the grid keeps
		// the same cell count for both shadow kinds.
		spreadField.Visible = showSpread;
		layout.LYU6(new kwG[2]
		{
			checkBoxCell,
			_grid
		});
		return layout;
	}

	/// <summary>
	/// Clears the checkbox text and puts the checkbox and color button together in a header. Below
	/// it, a 140-wide grid with two equal proportional columns holds X, blur, Y and an empty cell.
	/// There is no spread field.
	/// </summary>
	private AwM CreateTextShadowLayout()
	{
		AwM layout = new AwM(true, 17.0, true);
		AwM header = new AwM(false, 16.0, true);
		_enabledCheckBox.Text = "";
		GOI<LOj.XOw> checkBoxCell = new GOI<LOj.XOw>(LayoutAlignment.Start, LayoutAlignment.Center);
		checkBoxCell.eYL5(10.0);
		checkBoxCell.Content = _enabledCheckBox;
		_grid = new GridDefinitions.GridDefinition();
		_grid.eYL5(140.0);
		_grid.CYrC(new GridSizing.GridSize[2]
		{
			GridSizing.GridSize.Proportional(1.0, double.MinValue, double.MaxValue),
			GridSizing.GridSize.Proportional(1.0, double.MinValue, double.MaxValue)
		});
		_grid.qYrN(new GridSizing.GridSize[2]
		{
			GridSizing.GridSize.Fit,
			GridSizing.GridSize.Fit
		});
		_grid.tYj7(10.0);
		_grid.vYrz(15.0);
		_grid.LYU6(new kwG[4]
		{
			new UIBase(LayoutAlignment.Start, LayoutAlignment.Center)
			{
				Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31700)), _offsetXSpinner, 2, ControlSize.Micro)
			},
			new UIBase(LayoutAlignment.End, LayoutAlignment.Center)
			{
				Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31712)), _blurSpinner, 2, ControlSize.Micro)
			},
			new UIBase(LayoutAlignment.Start, LayoutAlignment.Center)
			{
				Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31706)), _offsetYSpinner, 2, ControlSize.Micro)
			},
			new kwG()
		});
		header.LYU6(new kwG[2]
		{
			checkBoxCell,
			_colorButton
		});
		layout.LYU6(new kwG[2]
		{
			header,
			_grid
		});
		return layout;
	}

	/// <summary>
	/// Gives the checkbox a tooltip and uses a 230-wide grid with columns Star, Fixed 64 and Fixed
	/// 64. After color, X, Y and a placeholder, the last two cells depend on _extraControl.
	/// </summary>
	private AwM CreateOuterShadowLayout()
	{
		AwM layout = new AwM(true, 17.0, true);
		_enabledCheckBox.ToolTip = nf1.i2JE(xraI.qESJ(31724));
		GOI<LOj.XOw> checkBoxCell = new GOI<LOj.XOw>(LayoutAlignment.Start, LayoutAlignment.Center)
		{
			Content = _enabledCheckBox
		};
		_grid = new GridDefinitions.GridDefinition();
		_grid.eYL5(230.0);
		_grid.CYrC(new GridSizing.GridSize[3]
		{
			GridSizing.GridSize.Star,
			GridSizing.GridSize.Fixed(64.0, double.MinValue),
			GridSizing.GridSize.Fixed(64.0, double.MinValue)
		});
		_grid.qYrN(new GridSizing.GridSize[2]
		{
			GridSizing.GridSize.Fit,
			GridSizing.GridSize.Fit
		});
		_grid.tYj7(10.0);
		_grid.vYrz(15.0);
		_grid.LYU6(new kwG[4]
		{
			new UIBase(LayoutAlignment.Start, LayoutAlignment.Center)
			{
				Content = _colorButton
			},
			new UIBase(LayoutAlignment.End, LayoutAlignment.Center)
			{
				Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31700)), _offsetXSpinner, 2, ControlSize.Micro)
			},
			new UIBase(LayoutAlignment.End, LayoutAlignment.Center)
			{
				Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31706)), _offsetYSpinner, 2, ControlSize.Micro)
			},
			new kwG()
		});
		if (_extraControl != null)
		{
			// With an extra control, blur is followed by the extra control, which gets a left
			// inset of 38. Without one, a placeholder comes first and blur second.
			_extraControl.PYL2(new prKz(38.0, 0.0, 0.0, 0.0));
			_grid.LYU6(new kwG[2]
			{
				new UIBase(LayoutAlignment.End, LayoutAlignment.Center)
				{
					Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31712)), _blurSpinner, 2, ControlSize.Micro)
				},
				_extraControl
			});
		}
		else
		{
			_grid.LYU6(new kwG[2]
			{
				new kwG(),
				new UIBase(LayoutAlignment.End, LayoutAlignment.Center)
				{
					Content = zx7.Qj5t(nf1.i2JE(xraI.qESJ(31712)), _blurSpinner, 2, ControlSize.Micro)
				}
			});
		}
		layout.LYU6(new kwG[2]
		{
			checkBoxCell,
			_grid
		});
		return layout;
	}

	/// <summary>
	/// Takes the picker's current color (rv2), whereas OnColorSelected takes the value carried by
	/// the event.
	/// </summary>
	private void OnColorCommitted(object sender, EventArgs e)
	{
		_selectedColor = uQk().rv2();
		DUL.Raise(this, EventArgs.Empty);
	}

	private void OnColorSelected(object sender, j5B<drVX> e)
	{
		_selectedColor = e.Value;
		DUL.Raise(this, EventArgs.Empty);
	}

	/// <summary>
	/// When the popup closes, focus is sent back to hUU.
	/// </summary>
	private void OnColorPopupVisibleChanged(object sender, EventArgs e)
	{
		_colorPopupOpen = uQk().zvR().Visible;
		if (!_colorPopupOpen)
		{
			hUU.Focus();
		}
	}

	/// <summary>
	/// Returns while VUQ is set, so values pushed in by sFr9 do not raise DUL again. Otherwise it
	/// enables the grid to match the checkbox and clears Indeterminate before raising.
	/// </summary>
	private void OnValueChanged(object sender, EventArgs e)
	{
		if (VUQ)
		{
			return;
		}
		_grid.VYLW(_enabledCheckBox.Selected);
		Indeterminate = false;
		DUL.Raise(this, EventArgs.Empty);
	}

	/// <summary>
	/// Suppressed during sFr9 like OnValueChanged. When CYhI is false, the spinner's Value is
	/// reassigned to itself.
	/// </summary>
	private void OnSpinnerEditEnded(object sender, EventArgs e)
	{
		if (VUQ)
		{
			return;
		}
		NumericSpinBox spinner = (NumericSpinBox)sender;
		if (!spinner.CYhI())
		{
			spinner.Value = spinner.Value;
		}
	}

	private void OnColorHovered(object sender, EventArgs e)
	{
	}

	/// <summary>
	/// Passes the popup's wYlC result on to uYl8.
	/// </summary>
	private void OnColorPopupLayoutChanged(object sender, EventArgs e)
	{
		uYl8(uQk().zvR().wYlC());
	}

	/// <summary>
	/// While the color popup is open, incoming values are dropped so the controls keep the user's
	/// in-progress choice.
	/// </summary>
	public override void sFr9(PropertyValue a)
	{
		if (_colorPopupOpen)
		{
			return;
		}
		// SetSuppressEvents is handed in as the setter for VUQ for the duration of this block, so
		// the handlers fired by the assignments below return early.
		using (Disposal.DisposableAction.Set(new JHH<bool>(SetSuppressEvents), VUQ))
		{
			Indeterminate = a.Indeterminate;
			brxf shadow = ((GreV<brxf>)(object)a).Value;
			// One value both ticks the checkbox and enables or disables the grid.
			_grid.VYLW(_enabledCheckBox.Selected = shadow.On);
			// A spinner whose CYhI is true keeps its current value instead of taking the incoming
			// one. The same check applies to each spinner.
			if (!_offsetXSpinner.CYhI())
			{
				_offsetXSpinner.Value = shadow.OffsetX;
			}
			if (!_offsetYSpinner.CYhI())
			{
				_offsetYSpinner.Value = shadow.OffsetY;
			}
			if (!_blurSpinner.CYhI())
			{
				_blurSpinner.Value = shadow.BlurRadius;
			}
			// The color is always pushed into the picker, with no CYhI-style check.
			uQk().Rvg(new Xrna(shadow.Color));
			if (!_spreadSpinner.CYhI())
			{
				_spreadSpinner.Value = shadow.Spread;
			}
			// DUL is raised once here, because the handlers were suppressed for each individual
			// assignment.
			DUL.Raise(this, EventArgs.Empty);
		}
	}

	/// <summary>
	/// Example: with the popup open and a solid color selected, that color is used. If the
	/// selection is an IndeterminateFill, or the popup is closed, the picker's rv2 is used instead.
	/// </summary>
	public override object CFrD()
	{
		drVX color = (_colorPopupOpen && !(_selectedColor is IndeterminateFill)) ? _selectedColor : uQk().rv2();
		return new brxf(_enabledCheckBox.Selected, _offsetXSpinner.Value, _offsetYSpinner.Value, _blurSpinner.Value, _spreadSpinner.Value, color.Color);
	}

	private void SetSuppressEvents(bool suppress)
	{
		VUQ = suppress;
	}
}
}
