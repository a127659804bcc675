/*
 * Reads a persisted style map into a property-keyed table of converted values and builds an
 * Err8.rrra from a loaded instance in hnAK. LoadObjectData converts each stored entry through
 * ConvertValue, which picks a conversion by property and, for the three fill properties, by the
 * value of yngD(). In the middle yngD() range a fill is stored raw and queued in pendingFills,
 * then replaced by ResolvePendingFills when loading completes or when hnAK runs. CommitObjectData
 * throws, so an instance is only ever read from storage.
 */
using System;
using System.Collections.Generic;

namespace TrND
{
    public class prNI : MryA.pryg
    {
        /// <summary>
        /// Name used for each property when hnAK copies values into the built style; the indexer
        /// there throws KeyNotFoundException for a stored property absent from this table.
        /// </summary>
        private static readonly Dictionary<Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty, Quaratia.Constants.PName> PropertyNames;
        
        /// <summary>
        /// Sorted by property, so hnAK copies values in enum order rather than in load order.
        /// </summary>
        private readonly SortedDictionary<Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty, object> values;
        /// <summary>
        /// Fill properties whose entry in values is still the raw persisted value;
        /// ResolvePendingFills overwrites those entries and empties this.
        /// </summary>
        private readonly hdO.ydF<Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty, uzg.SzS> pendingFills;

        /// <summary>
        /// Registers all thirteen properties that ConvertValue handles; Dictionary.Add throws on a
        /// repeated key, so each property may appear only once.
        /// </summary>
        static prNI()
        {
            Dictionary<Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty, Quaratia.Constants.PName> names = new Dictionary<Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty, Quaratia.Constants.PName>();
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.BorderFill, Quaratia.Constants.PName.BORDER_FILL);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.Fill, Quaratia.Constants.PName.FILL);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.BorderWidth, Quaratia.Constants.PName.BORDER_WIDTH);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.VerticalAlignment, Quaratia.Constants.PName.VERTICAL_ALIGNMENT);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.HorizontalAlignment, Quaratia.Constants.PName.HORIZONTAL_ALIGNMENT);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.FontName, Quaratia.Constants.PName.FONT_NAME);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.FontSize, Quaratia.Constants.PName.FONT_SIZE);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.Bold, Quaratia.Constants.PName.BOLD);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.Italic, Quaratia.Constants.PName.ITALIC);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.Underline, Quaratia.Constants.PName.UNDERLINE);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.ForeGroundFill, Quaratia.Constants.PName.FORE_GROUND_FILL);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.LinePattern, Quaratia.Constants.PName.LINE_PATTERN);
            names.Add(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.LineEnds, Quaratia.Constants.PName.LINE_ENDS);
            PropertyNames = names;
        }

        public prNI(SzW.rz2 context, Guid id)
            : base(context, id)
        {
            values = new SortedDictionary<Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty, object>();
            pendingFills = new hdO.ydF<Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty, uzg.SzS>();
        }

        public override string TypeName
        {
            get { return fraD.xraI.qESJ(300310); }
        }

        /// <summary>
        /// Returns null for a property outside the listed cases, and that null is still stored by
        /// LoadObjectData.
        /// </summary>
        private object ConvertValue(Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty property, dryh.Vryk value)
        {
            switch (property)
            {
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.BorderFill:
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.Fill:
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.ForeGroundFill:
                    // Three ranges: below A2mE the value is wrapped at once, from A2mE through
                    // Y2me it is deferred, and above Y2me it is converted with context from
                    // base.Fngw().dYtQ().
                    if (yngD() < xiV.HiK.A2mE)
                        return new Mrn8.Xrna(arNh.erNk.endQ(value));
                    if (yngD() <= xiV.HiK.Y2me)
                    {
                        // The raw value is returned as well, so values holds it as a placeholder
                        // until ResolvePendingFills replaces it.
                        pendingFills.Add(property, (uzg.SzS)value);
                        return value;
                    }
                    return arNh.erNk.Pndh(value, base.Fngw().dYtQ());
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.BorderWidth:
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.FontSize:
                    return arNh.erNk.UndO(value);
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.VerticalAlignment:
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.HorizontalAlignment:
                    return arNh.erNk.Vnd8(value);
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.FontName:
                    // Only the cast is applied; the persisted value is kept as it is.
                    return (string)value;
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.Bold:
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.Italic:
                    // Bold and Italic pass through q2QE, while Underline below stays a plain bool.
                    return CiA.yig.q2QE((bool)value);
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.Underline:
                    return (bool)value;
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.LinePattern:
                    return (Quaratia.Platform.LineStyle)(int)value;
                case Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty.LineEnds:
                    LzU.lzJ ends = (LzU.lzJ)value; 
                    // Element 0 gives the first arrow style and element 1 the second, each read as
                    // an int.
                    return new Rrkv.frkh((Quaratia.Platform.ArrowStyle)(int)ends[0], (Quaratia.Platform.ArrowStyle)(int)ends[1]);
            }
            return null;
        }

        public override void CommitObjectData()
        {
            // Writing back is not supported; callers may only load.
            throw new System.NotSupportedException();
        }

        public override void LoadObjectData()
        {
            // All style entries sit in one map under a single key of the object's data.
            ElI.PersistMap styleData = (ElI.PersistMap)base.Fngw().GetValue(fraD.xraI.qESJ(414046)); 
            foreach (Dry3.BryG entry in styleData.GetKeys())
            {
                // Each map key yields an int through nnqw(), taken directly as the property.
                Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty legacyStyleProperty = (Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty)(int)entry.nnqw(); 
                // Indexer assignment, so a later entry for the same property overwrites an earlier
                // one.
                values[legacyStyleProperty] = ConvertValue(legacyStyleProperty, styleData.GetValue(entry)); 
            }
        }

        protected override void OnLoadComplete()
        {
            base.OnLoadComplete();
            // Runs after the base completion, so fills are resolved only once loading has
            // finished.
            ResolvePendingFills(); 
        }

        private void ResolvePendingFills()
        {
            foreach (KeyValuePair<Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty, uzg.SzS> keyValuePair in pendingFills)
            {
                // The queued value's cFVa() result is cast to grNG.KrNq and turned into the final
                // fill with a null second argument.
                values[keyValuePair.Key] = arNh.erNk.Jndo((grNG.KrNq)keyValuePair.Value.cFVa(), null); 
            }
            // Clearing makes a second call, such as the one in hnAK after loading, do nothing.
            pendingFills.Clear(); 
        }

        /// <summary>
        /// Returns null for a null argument; any other non-prNI argument makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public static Err8.rrra hnAK(object obj, double factor) 
        {
            prNI style = (prNI)obj; 
            if (style == null) 
                return null; 
            // Resolved first so no raw placeholder fill is copied into the built style.
            style.ResolvePendingFills(); 
            Err8.rrra guiElementStyle = new Err8.rrra(style.TngZ(), fraD.xraI.qESJ(414090), false); 
            foreach (Quaratia.Platform.ObjectPersistanceContext.Legacy.LegacyStyleProperty styleProperty in style.values.Keys)
                guiElementStyle.rnn2(PropertyNames[styleProperty], style.values[styleProperty], false); 
            // The font size is rescaled by factor through LnWD only when gncD() reports an
            // override; otherwise it stays as copied.
            if (vrr2.wrrC.Overridden(guiElementStyle.gncD())) 
                guiElementStyle.FontSize = orKY.DrKi.LnWD(guiElementStyle.gncD().Value, factor); 
            // Called once, after every value and the font size have been set.
            guiElementStyle.PnnO(); 
            return guiElementStyle; 
        }
    }
}
