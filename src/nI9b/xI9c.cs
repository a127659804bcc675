using System;
using System.Collections.Generic;
using PName = Quaratia.Constants.PName;

namespace nI9b
{
    /// <summary>
    /// Builds the table of stored property names that oI9j.Name(PName) reads. In its plainest form
    /// every PName is stored under its own enum name.
    /// </summary>
    public static class xI9c
    {
        public static Dictionary<PName, string> yI9S()
        {
            Dictionary<PName, string> names = new Dictionary<PName, string>();
            foreach (PName name in Enum.GetValues(typeof(PName)))
            {
                names[name] = name.ToString();
            }
            return names;
        }
    }
}
