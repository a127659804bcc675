/*
 * Converts AnnotationTableSpecialField values to and from two string forms. One form is keys,
 * which Key builds from numeric ids. The other is display names, which DisplayName builds from the
 * key string for an id. The From methods compare the input against each candidate string in turn
 * and return the first match. The To methods switch on the enum value and build the one string for
 * it. Several ids lead to the same field, so a field can be recognised from more than one string
 * but is written back with just one; nothing is cached, so every call rebuilds the strings it
 * compares.
 */
using Quaratia.DocumentModel.SpecGen;

namespace AnnotationTables
{
    public static class AnnotationTableSpecialFieldText
    {
        /// <summary>
        /// Every key comparison in FromKey and every string ToKey returns goes through this helper,
        /// so both directions rely on it giving the same string for the same id.
        /// </summary>
        private static string Key(int id)
        {
            return fraD.xraI.qESJ(id);
        }

        /// <summary>
        /// A display name is derived by passing the key string for the id through i2JE, rather than
        /// from the id directly.
        /// </summary>
        private static string DisplayName(int id)
        {
            return DfF.nf1.i2JE(fraD.xraI.qESJ(id));
        }

        /// <summary>
        /// The cast means a non-string argument throws InvalidCastException. The == comparisons are
        /// ordinal and case-sensitive, so text differing only in case or spacing falls through to
        /// NonSpecial. Being an extension on object, this method is offered on any value.
        /// </summary>
        public static AnnotationTableSpecialField FromDisplayName(this object value)
        {
            string text = (string)value;
            // Three ids all map to Footnote, but ToDisplayName writes Footnote back using only
            // 155704.
            if (text == DisplayName(155704) || text == DisplayName(305554) || text == DisplayName(109572))
                return AnnotationTableSpecialField.Footnote;
            if (text == DisplayName(74088))
                return AnnotationTableSpecialField.Name;
            if (text == DisplayName(36214))
                return AnnotationTableSpecialField.Interactions;
            if (text == DisplayName(57774))
                return AnnotationTableSpecialField.WidgetText;
            if (text == DisplayName(305588))
                return AnnotationTableSpecialField.WidgetTooltip;
            if (text == DisplayName(261964))
                return AnnotationTableSpecialField.PageMasterId;
            if (text == DisplayName(175756))
                return AnnotationTableSpecialField.PageMaster;
            if (text == DisplayName(262002))
                return AnnotationTableSpecialField.PageMasterName;
            if (text == DisplayName(262044))
                return AnnotationTableSpecialField.PageMasterNumber;
            if (text == DisplayName(262090))
                return AnnotationTableSpecialField.MasterBehavior;
            if (text == DisplayName(155682))
                return AnnotationTableSpecialField.ObjectId;
            if (text == DisplayName(109506))
                return AnnotationTableSpecialField.ListOptions;
            if (text == DisplayName(109534))
                return AnnotationTableSpecialField.LocationAndSize;
            return AnnotationTableSpecialField.NonSpecial;
        }

        /// <summary>
        /// Each case reuses an id that FromDisplayName checks, so writing a field and reading the
        /// text back gives a field FromDisplayName knows.
        /// </summary>
        public static string ToDisplayName(this AnnotationTableSpecialField field)
        {
            switch (field)
            {
                case AnnotationTableSpecialField.Footnote: return DisplayName(155704);
                case AnnotationTableSpecialField.Name: return DisplayName(74088);
                case AnnotationTableSpecialField.Interactions: return DisplayName(36214);
                case AnnotationTableSpecialField.WidgetText: return DisplayName(57774);
                case AnnotationTableSpecialField.WidgetTooltip: return DisplayName(305588);
                case AnnotationTableSpecialField.PageMasterId: return DisplayName(261964);
                case AnnotationTableSpecialField.PageMaster: return DisplayName(175756);
                case AnnotationTableSpecialField.PageMasterName: return DisplayName(262002);
                case AnnotationTableSpecialField.PageMasterNumber: return DisplayName(262044);
                case AnnotationTableSpecialField.MasterBehavior: return DisplayName(262090);
                case AnnotationTableSpecialField.ObjectId: return DisplayName(155682);
                // Notes uses id 155704, the same as Footnote, so both fields produce the same
                // display name.
                case AnnotationTableSpecialField.Notes: return DisplayName(155704);
                case AnnotationTableSpecialField.ListOptions: return DisplayName(109506);
                case AnnotationTableSpecialField.LocationAndSize: return DisplayName(109534);
                // NonSpecial and any value without a case produce an empty string.
                default:
                    return "";
            }
        }

        /// <summary>
        /// Same cast and ordinal comparison as FromDisplayName, but this is a plain static method.
        /// Input matching no key returns the enum cast from -1 rather than NonSpecial, so callers
        /// must test for that value.
        /// </summary>
        public static AnnotationTableSpecialField FromKey(object value)
        {
            string key = (string)value;
            if (key == Key(36214))
                return AnnotationTableSpecialField.Interactions;
            if (key == Key(155704))
                return AnnotationTableSpecialField.Footnote;
            // Name is accepted under both 74088 and 109448, and ToKey writes it with 74088.
            if (key == Key(74088))
                return AnnotationTableSpecialField.Name;
            if (key == Key(305588))
                return AnnotationTableSpecialField.WidgetTooltip;
            if (key == Key(109506))
                return AnnotationTableSpecialField.ListOptions;
            // The page-master keys use ids 305620 to 305754, while their display names use 261964
            // to 262090. So for these fields a key and a display name do not come from one id.
            if (key == Key(305678))
                return AnnotationTableSpecialField.PageMasterName;
            if (key == Key(155682))
                return AnnotationTableSpecialField.ObjectId;
            if (key == Key(305714))
                return AnnotationTableSpecialField.PageMasterNumber;
            if (key == Key(305620))
                return AnnotationTableSpecialField.PageMasterId;
            if (key == Key(109448))
                return AnnotationTableSpecialField.Name;
            if (key == Key(305754))
                return AnnotationTableSpecialField.MasterBehavior;
            if (key == Key(305554))
                return AnnotationTableSpecialField.Footnote;
            if (key == Key(109534))
                return AnnotationTableSpecialField.LocationAndSize;
            if (key == Key(109572))
                return AnnotationTableSpecialField.Footnote;
            if (key == Key(57774))
                return AnnotationTableSpecialField.WidgetText;
            if (key == Key(305652))
                return AnnotationTableSpecialField.PageMaster;
            return (AnnotationTableSpecialField)(-1);
        }

        /// <summary>
        /// Notes is written with 305554, an id FromKey reads as Footnote. Fields without a case
        /// produce an empty string.
        /// </summary>
        public static string ToKey(AnnotationTableSpecialField field)
        {
            switch (field)
            {
                case AnnotationTableSpecialField.Footnote: return Key(155704);
                case AnnotationTableSpecialField.Name: return Key(74088);
                case AnnotationTableSpecialField.Interactions: return Key(36214);
                case AnnotationTableSpecialField.WidgetText: return Key(57774);
                case AnnotationTableSpecialField.WidgetTooltip: return Key(305588);
                case AnnotationTableSpecialField.PageMasterId: return Key(305620);
                case AnnotationTableSpecialField.PageMaster: return Key(305652);
                case AnnotationTableSpecialField.PageMasterName: return Key(305678);
                case AnnotationTableSpecialField.PageMasterNumber: return Key(305714);
                case AnnotationTableSpecialField.MasterBehavior: return Key(305754);
                case AnnotationTableSpecialField.ObjectId: return Key(155682);
                case AnnotationTableSpecialField.Notes: return Key(305554);
                case AnnotationTableSpecialField.ListOptions: return Key(109506);
                case AnnotationTableSpecialField.LocationAndSize: return Key(109534);
                default:
                    return "";
            }
        }
    }
}
