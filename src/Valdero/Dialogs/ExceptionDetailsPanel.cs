/*
 * Declares a panel type that keeps one exception in a read-only field.
 */
using System;
using ContentPanel = global::H4h.k4c;

namespace Valdero.Dialogs {
  public class ExceptionDetailsPanel : ContentPanel {
    private readonly Exception _exception;
  }
}
