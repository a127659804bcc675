/*
 * Defines a parameterless callback with no return value; IApplication.RunOnUIThread takes one.
 */
namespace CommonTypes {
    public delegate void SimpleCallback();
}
