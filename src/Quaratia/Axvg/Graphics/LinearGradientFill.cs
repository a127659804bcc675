/*
 * A gradient fill subclass with no members of its own, so every field is inherited.
 */
namespace Quaratia.Axvg.Graphics {
    public class LinearGradientFill : GradientFill {
    }
}
