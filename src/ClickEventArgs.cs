using System;

/// <summary>
/// Data of a control's Click event, under the name that the readable files use for it. A handler
/// sets Handled to tell the control that the click was dealt with.
/// </summary>
public class ClickEventArgs : EventArgs
{
    public bool Handled { get; set; }
}
