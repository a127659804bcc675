/*
 * Extension methods that cast an object to ApplicationView and return its design model, or that
 * model's root object, as an IStandardModel.
 */
using Quaratia;
using Quaratia.Client;
using Quaratia.Collections;
using Quaratia.Component;
using Quaratia.Platform;
using Quaratia.Platform.ObjectPersistanceContext;
using System.Text.Json;

namespace Quaratia
{
    public static class ApplicationViewExtensions
    {
        public static IStandardModel GetRootModel(this object view)
        {
            // Both casts throw InvalidCastException on a mismatch.
            return (IStandardModel)ObjectPEx.GetRootObject(((ApplicationView)view).GetDesignModel());
        }

        public static IStandardModel GetModel(this object view)
        {
            return ObjectPEx.AsStandardModel(((ApplicationView)view).GetDesignModel());
        }
    }
}
