using System;
using ContentPanel = global::Quaratia.Platform.UI.Controls.DialogContent;

namespace Valdero.Dialogs {
  /// <summary>
  /// Panel that keeps the exception whose details it is meant to show.
  /// </summary>
  public class ExceptionDetailsPanel : ContentPanel {
    private readonly Exception _exception;
  }
}
