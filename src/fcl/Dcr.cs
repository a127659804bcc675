/*
 * Holds four Guids, a flag and an optional fifth Guid, and Save writes them into a new kmo under
 * names got from bJku.
 */
using System;

#nullable enable

namespace fcl
{
    public class Dcr
    {
        public Dcr(Guid first, Guid second, Guid third, Guid fourth, bool flag, Guid? extra)
        {
            this.First = first;
            this.Third = third;
            this.Second = second;
            this.Fourth = fourth;
            this.Flag = flag;
            // A null extra is stored as Guid.Empty, so Extra always holds a Guid for Save to
            // write.
            this.Extra = extra ?? Guid.Empty;
        }

        public Guid First;
        public Guid Third;
        public Guid Second;
        /// <summary>
        /// Fourth and Flag are readonly and fixed by the constructor, while First, Second, Third
        /// and Extra stay writable.
        /// </summary>
        public readonly Guid Fourth;
        public readonly bool Flag;
        public Guid Extra;
        public CmB.kmo Save()
        {
            var xelement = new CmB.kmo();
            // Save adds the values in the order First, Second, Third, Fourth, Flag, Extra, which
            // differs from the order of the fields.
            xelement.Add(wxDc.FxDB.bJku(224488), First);
            xelement.Add(wxDc.FxDB.bJku(359440), Second);
            xelement.Add(wxDc.FxDB.bJku(359474), Third);
            xelement.Add(wxDc.FxDB.bJku(359492), Fourth);
            xelement.Add(wxDc.FxDB.bJku(359524), Flag);
            xelement.Add(wxDc.FxDB.bJku(359558), Extra);
            return xelement;
        }

    }
}
