/*
 * Base stack panel for controls that report whether their input is valid: subclasses call
 * OnValidityChanged, which raises ValidityChanged with the flag wrapped in ValueEventArgs.
 */
using System;
using System.Collections.Generic;
using S2p;
using ContainerPanel = global::Quaratia.Platform.StackPanel;
using Panel = global::Qw3.kwG;

namespace Valdero.Dialogs {
  public abstract class MultiStateControl : ContainerPanel {
    private readonly global::Events.WeakEvent<ValueEventArgs<bool>> _validityChanged;

    protected MultiStateControl() : base(true, 0d, true, (IEnumerable<Panel>)null) {
      _validityChanged = new global::Events.WeakEvent<ValueEventArgs<bool>>();
    }

    public event EventHandler<ValueEventArgs<bool>> ValidityChanged {
      add => _validityChanged.Add(value, true);
      remove => _validityChanged.Remove(value);
    }

    /// <summary>
    /// The sender passed to handlers is this control.
    /// </summary>
    protected void OnValidityChanged(bool isValid) {
      _validityChanged.Raise(this, new ValueEventArgs<bool>(isValid));
    }

    /// <summary>
    /// Empty hook; ShareExportControl overrides it to read the selected project.
    /// </summary>
    protected internal virtual void OnSelectionChanged(object sender, SelectionChangedEventArgs e) {
    }
  }
}
