/*
 * Reduces a sequence of objects to one shared property value, or null when it is empty or the
 * values differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AxObject = global::pxsC.gxsT;

namespace MelsaVan.Editing
{
    public static class DragAndDropAssist
    {
        public static T GetResolvedValue<T, T2>(this IEnumerable<T2> dataObjects, Func<T2, T> getProp) where T : class where T2 : AxObject
        {
            var dataObject = dataObjects.FirstOrDefault();
            if (dataObject == null)
            {
                return default(T);
            }
            var initialValue = getProp(dataObject);
            // T is constrained to class, so != compares references: equal but distinct instances
            // count as different and give null.
            if (dataObjects.Skip(1).Any(obj => getProp(obj) != initialValue))
            {
                return default(T);
            }
            return initialValue;
        }
    }
}
