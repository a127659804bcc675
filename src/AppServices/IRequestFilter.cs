/*
 * Declares one Handle method that takes an XMYN.xMYg context and returns a bool.
 */
namespace AppServices {
    public interface IRequestFilter
    {
        bool Handle(XMYN.xMYg context);
    }
}
