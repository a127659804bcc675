/*
 * Marks objects as model-valued through an attached boolean property and reports that mark,
 * treating every r0i instance as model-valued whatever the flag holds.
 */
namespace MelsaVan.Extensions;

using fnN;
using g0M;
using GnV;
using pnc;
using wxDc;

public static class ModelValuedPropertyExt
{
    public static readonly hno<bool> IsModelValuedProperty = new hno<bool>(FxDB.bJku(392968), false);

    public static bool IsModelValued(this object value)
    {
        if (value is r0i)
        {
            return true;
        }

        return xn3.AsF1<bool>(value, IsModelValuedProperty);
    }

    public static T MarkModelValued<T>(this T model) where T : JnP
    {
        xn3.TsF3<bool>((object)model, IsModelValuedProperty, true);
        model.Qs8T(false);
        // Returns the same instance it was given, so the call can be chained.
        return model;
    }
}
