/*
 * Translates annotation table field labels to and from the AnnotationTableSpecialField enum, in
 * two independent pairs of mappings. One pair is keyed by localized resource strings and is
 * exposed as extension methods; the other is keyed by AnnotationFieldNames constants and is called
 * as plain static methods. Parsing accepts several spellings for some fields, while converting
 * back always yields one primary spelling, so strings round-trip only to that form. The two pairs
 * disagree on unmatched input: the localized parser returns NonSpecial, the invariant one returns
 * the enum value -1. No state is kept; every method is a pure lookup.
 */
namespace Quaratia.DocumentModel.SpecGen
{
    public static class AnnotationSectionExtensions
    {
        /// <summary>
        /// Compares the input with each resource string in turn, and the first equal one decides
        /// the result. The resource values are read on every call, so the mapping follows whatever
        /// those resources hold at that moment. Any string that matches nothing, including one
        /// whose case differs from the resource, falls through to NonSpecial.
        /// </summary>
        public static AnnotationTableSpecialField ToAnnotationTableSpecialField(this string v)
        {
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.Interactions) return AnnotationTableSpecialField.Interactions;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.WidgetDependentProps.WidgetText) return AnnotationTableSpecialField.WidgetText;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.WidgetDependentProps.Tooltip) return AnnotationTableSpecialField.WidgetTooltip;
            // Three footnote labels (primary, alternate and legacy) all parse to Footnote, but
            // ToLocalizedString gives back only the primary one.
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.Footnote) return AnnotationTableSpecialField.Footnote;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.FootnoteAlternate) return AnnotationTableSpecialField.Footnote;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.FootnoteLegacy) return AnnotationTableSpecialField.Footnote;

            // The list label is tested before the plain location-and-size label. If both resources
            // held the same text, the input would resolve to ListOptions.
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.TableListOptions.ListLocationAndSize) return AnnotationTableSpecialField.ListOptions;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.LocationAndSize) return AnnotationTableSpecialField.LocationAndSize;

            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMaster) return AnnotationTableSpecialField.PageMaster;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterId) return AnnotationTableSpecialField.PageMasterId;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterName) return AnnotationTableSpecialField.PageMasterName;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterNumber) return AnnotationTableSpecialField.PageMasterNumber;

            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageMasterDependentProps.MasterBehavior) return AnnotationTableSpecialField.MasterBehavior;

            // The QuaratiaId resource maps to ObjectId, the kind's neutral name, not to a kind
            // named after the resource.
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.QuaratiaId) return AnnotationTableSpecialField.ObjectId;
            if (v == Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.Name) return AnnotationTableSpecialField.Name;

            // Ordinary column names end up here. Note that this is a named enum member, not the -1
            // used by the invariant parser.
            return AnnotationTableSpecialField.NonSpecial;
        }

        /// <summary>
        /// Inverse of the localized parser, returning the current resource text for each special
        /// kind.
        /// </summary>
        public static string ToLocalizedString(this AnnotationTableSpecialField v)
        {
            switch (v)
            {
                case AnnotationTableSpecialField.Name: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.Name;
                case AnnotationTableSpecialField.ObjectId: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.QuaratiaId;
                // Footnote always maps to the primary footnote resource. A header parsed from the
                // alternate or legacy label therefore comes back in the primary form.
                case AnnotationTableSpecialField.Footnote: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.Footnote;
                case AnnotationTableSpecialField.Interactions: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.Interactions;
                case AnnotationTableSpecialField.WidgetText: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.WidgetDependentProps.WidgetText;
                case AnnotationTableSpecialField.WidgetTooltip: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.WidgetDependentProps.Tooltip;
                case AnnotationTableSpecialField.ListOptions: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.TableListOptions.ListLocationAndSize;
                case AnnotationTableSpecialField.LocationAndSize: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.CoreProperties.LocationAndSize;
                case AnnotationTableSpecialField.PageMaster: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMaster;
                case AnnotationTableSpecialField.PageMasterId: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterId;
                case AnnotationTableSpecialField.PageMasterName: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterName;
                case AnnotationTableSpecialField.PageMasterNumber: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageDependentProps.PageMasterNumber;
                case AnnotationTableSpecialField.MasterBehavior: return Resources.SpecificationGenerator.Strings.AnnotationAttributes.PageMasterDependentProps.MasterBehavior;
                // NonSpecial, and any value without a case such as -1, yields an empty string
                // rather than throwing.
                default: return "";
            }

        }

        /// <summary>
        /// Not an extension method, so it must be called as AnnotationFieldNames-aware static code.
        /// Its case labels require every AnnotationFieldNames member used here to be a compile-time
        /// constant, and a match is an exact ordinal string comparison. Unlike the localized
        /// parser, its result does not change with resources.
        /// </summary>
        public static AnnotationTableSpecialField ToAnnotationTableSpecialField_FastButBrittle(string a)
        {
            switch (a)
            {
                // Three footnote spellings share one result, as in the localized parser.
                case AnnotationFieldNames.Footnote:
                case AnnotationFieldNames.FootnoteAlternate:
                case AnnotationFieldNames.FootnoteLegacy:
                    return AnnotationTableSpecialField.Footnote;
                case AnnotationFieldNames.MasterBehavior:
                    return AnnotationTableSpecialField.MasterBehavior;
                case AnnotationFieldNames.LocationAndSize:
                    return AnnotationTableSpecialField.LocationAndSize;
                case AnnotationFieldNames.ListOptions:
                    return AnnotationTableSpecialField.ListOptions;
                case AnnotationFieldNames.ObjectId:
                    return AnnotationTableSpecialField.ObjectId;
                // Only this parser accepts a legacy spelling of Name; the localized one has no
                // matching entry.
                case AnnotationFieldNames.Name:
                case AnnotationFieldNames.NameLegacy:
                    return AnnotationTableSpecialField.Name;
                case AnnotationFieldNames.PageMasterNumber:
                    return AnnotationTableSpecialField.PageMasterNumber;
                case AnnotationFieldNames.PageMasterName:
                    return AnnotationTableSpecialField.PageMasterName;
                case AnnotationFieldNames.PageMaster:
                    return AnnotationTableSpecialField.PageMaster;
                case AnnotationFieldNames.PageMasterId:
                    return AnnotationTableSpecialField.PageMasterId;
                case AnnotationFieldNames.Interactions:
                    return AnnotationTableSpecialField.Interactions;
                case AnnotationFieldNames.WidgetText:
                    return AnnotationTableSpecialField.WidgetText;
                case AnnotationFieldNames.WidgetTooltip:
                    return AnnotationTableSpecialField.WidgetTooltip;
                default:
                    // An unmatched name gives the enum value -1, not NonSpecial. Callers that
                    // compare the result with named members, or pass it to ToInvariantString,
                    // receive an empty string for it there.
                    return (AnnotationTableSpecialField)(-1);

            }

        }

        /// <summary>
        /// Inverse of the invariant parser, also a plain static method. For example, after parsing
        /// the legacy Name spelling, this returns AnnotationFieldNames.Name, so the legacy spelling
        /// is not preserved.
        /// </summary>
        public static string ToInvariantString(AnnotationTableSpecialField v)
        {
            switch (v)
            {
                // Footnote becomes the primary footnote name, never the alternate or legacy one.
                case AnnotationTableSpecialField.Footnote: return AnnotationFieldNames.Footnote;
                case AnnotationTableSpecialField.Name: return AnnotationFieldNames.Name;
                case AnnotationTableSpecialField.Interactions: return AnnotationFieldNames.Interactions;
                case AnnotationTableSpecialField.WidgetText: return AnnotationFieldNames.WidgetText;
                case AnnotationTableSpecialField.WidgetTooltip: return AnnotationFieldNames.WidgetTooltip;
                case AnnotationTableSpecialField.PageMasterId: return AnnotationFieldNames.PageMasterId;
                case AnnotationTableSpecialField.PageMaster: return AnnotationFieldNames.PageMaster;
                case AnnotationTableSpecialField.PageMasterName: return AnnotationFieldNames.PageMasterName;
                case AnnotationTableSpecialField.PageMasterNumber: return AnnotationFieldNames.PageMasterNumber;
                case AnnotationTableSpecialField.MasterBehavior: return AnnotationFieldNames.MasterBehavior;
                case AnnotationTableSpecialField.ObjectId: return AnnotationFieldNames.ObjectId;
                case AnnotationTableSpecialField.ListOptions: return AnnotationFieldNames.ListOptions;
                case AnnotationTableSpecialField.LocationAndSize: return AnnotationFieldNames.LocationAndSize;
                // NonSpecial and the -1 result of the invariant parser both land here and give an
                // empty string.
                default: return "";
            }
        }
    }
}
