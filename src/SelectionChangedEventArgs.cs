using System;

/// <summary>
/// Data of a control's SelectionChanged event, under the name that the readable files use for it:
/// the item that is selected now.
/// </summary>
public class SelectionChangedEventArgs : EventArgs
{
    public object SelectedItem { get; set; }
}
