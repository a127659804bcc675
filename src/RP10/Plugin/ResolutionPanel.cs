/*
 * Collects a box model choice and a resolution from two groups of radios, with a numeric spinner
 * for a custom resolution. OnConfirm turns the radio state into the BoxModel and Resolution
 * properties, whose setters are private. Editing the spinner selects the custom radio, so a typed
 * value is the one OnConfirm uses.
 */
using AIVB;
using AUwd;
using Quaratia.Platform;
using BAW8;
using CNUY;
using FUoH;
using hOM0;
using hUl8;
using iU02;
using lLQ0;
using mUmu;
using WUWq;
using System;

namespace RP10.Plugin;

public class ResolutionPanel : lNUB
{
    private kUwt boxModelDefaultRadio;

    private kUwt boxModelAlternateRadio;

    private cUl4 resolutionGroup;

    private kUwt resolution72Radio;

    private kUwt resolution96Radio;

    private kUwt resolution120Radio;

    private kUwt customResolutionRadio;

    private NumericTextBox customResolutionSpinner;

    /// <summary>
    /// Backing field for Resolution; it holds 0 until OnConfirm assigns a value.
    /// </summary>
    private int resolution;

    /// <summary>
    /// Backing field for BoxModel, assigned only by OnConfirm.
    /// </summary>
    private BoxModel boxModel;

    private void InitializeLayout()
    {
        wOMe mainStack = new wOMe(true, 0.0, true, null)
        {
            Vertical = true
        };
        cUl4 boxModelGroup = new cUl4
        {
            Text = sIVi.UIVh(ELQe.ULf1(171116))
        };
        boxModelGroup.KO99(new BoundingBox(10.0));
        WUo9 boxModelHost = new WUo9();
        wOMe boxModelStack = new wOMe(true, 0.0, true, null);
        boxModelStack.IOM4(5.0);
        boxModelStack.Vertical = true;
        boxModelDefaultRadio = new kUwt("", ControlSize.Regular, true, false, false, true)
        {
            Text = sIVi.UIVh(ELQe.ULf1(171152))
        };
        boxModelAlternateRadio = new kUwt("", ControlSize.Regular, true, false, false, true)
        {
            Text = sIVi.UIVh(ELQe.ULf1(171226))
        };
        resolutionGroup = new cUl4
        {
            Text = sIVi.UIVh(ELQe.ULf1(171318))
        };
        resolutionGroup.KO99(new BoundingBox(10.0, 0.0));
        GridDefinition resolutionGrid = new GridDefinition();
        // The resolution grid has a single row and a single column, holding only resolutionHost.
        resolutionGrid.bUWD(iU02.GridSize.VUWy);
        resolutionGrid.iUWR(iU02.GridSize.VUWy);
        resolutionGrid.pUWp(10.0);
        WUo9 resolutionHost = new WUo9();
        wOMe resolutionStack = new wOMe(true, 0.0, true, null);
        resolutionStack.IOM4(5.0);
        resolution72Radio = new kUwt("", ControlSize.Regular, true, false, false, true)
        {
            Text = sIVi.UIVh(ELQe.ULf1(171344))
        };
        resolution96Radio = new kUwt("", ControlSize.Regular, true, false, false, true)
        {
            Text = sIVi.UIVh(ELQe.ULf1(171388))
        };
        resolution120Radio = new kUwt("", ControlSize.Regular, true, false, false, true)
        {
            Text = sIVi.UIVh(ELQe.ULf1(171396))
        };
        wOMe customStack = new wOMe(true, 0.0, true, null)
        {
            Vertical = false
        };
        customStack.IOM4(5.0);
        // The custom radio starts selected, so if no radio changes, OnConfirm takes its value from
        // the spinner.
        customResolutionRadio = new kUwt("", ControlSize.Regular, true, false, false, true)
        {
            Text = sIVi.UIVh(ELQe.ULf1(171406)),
            Selected = true
        };
        customResolutionSpinner = new NumericTextBox(true)
        {
            Width = 50.0
        };
        // The spinner accepts 60 to 300; values reach Resolution through the int cast in
        // OnConfirm.
        customResolutionSpinner.SetMinimum(60.0);
        customResolutionSpinner.SetMaximum(300.0);
        // Typing in the spinner selects the custom radio through OnCustomResolutionChanged.
        customResolutionSpinner.AddTextEdited(OnCustomResolutionChanged);
        // The spinner starts at the current Resolution field value when the layout is built.
        customResolutionSpinner.Value = Resolution;
        customStack.WOFX(customResolutionRadio, customResolutionSpinner);
        resolutionStack.WOFX(resolution72Radio, resolution96Radio, resolution120Radio, customStack);
        resolutionHost.vOFS(resolutionStack, true);
        resolutionGrid.vOFS(resolutionHost, true);
        resolutionGroup.vOFS(resolutionGrid, true);
        boxModelStack.WOFX(boxModelDefaultRadio, boxModelAlternateRadio);
        boxModelHost.vOFS(boxModelStack, true);
        boxModelGroup.vOFS(boxModelHost, true);
        mainStack.WOFX(boxModelGroup, resolutionGroup);
        Content = mainStack;
    }

    public int Resolution
    {
        get
        {
            return resolution;
        }
        private set
        {
            resolution = value;
        }
    }

    public BoxModel BoxModel
    {
        get
        {
            return boxModel;
        }
        private set
        {
            boxModel = value;
        }
    }

    private void OnConfirm(object sender, EventArgs e)
    {
        // The alternate radio maps to Pre7 and anything else, including neither radio being
        // selected, falls back to BorderBox.
        BoxModel = boxModelAlternateRadio.Selected ? Quaratia.Platform.BoxModel.Pre7 : Quaratia.Platform.BoxModel.BorderBox;
        // The fixed radios are checked in order 72, 96, 120; the spinner is read only if none of
        // them is selected, so with 96 selected the result is 96 whatever the spinner shows.
        if (resolution72Radio.Selected)
        {
            Resolution = 72;
        }
        else if (resolution96Radio.Selected)
        {
            Resolution = 96;
        }
        else if (resolution120Radio.Selected)
        {
            Resolution = 120;
        }
        else
        {
            // The cast truncates the spinner value, so 96.7 becomes 96.
            Resolution = (int)customResolutionSpinner.Value;
        }
    }

    private void OnCustomResolutionChanged(object sender, EventArgs e)
    {
        // Selecting the custom radio here makes the edited spinner value the one OnConfirm uses.
        customResolutionRadio.Selected = true;
    }
}
