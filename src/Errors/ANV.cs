/*
 * Exception carrying only a message, thrown when static state is read uninitialized.
 */
using System;

namespace Errors { public class ApplicationStateException : System.ApplicationException {
  public ApplicationStateException(string message) : base(message) {}
} }
