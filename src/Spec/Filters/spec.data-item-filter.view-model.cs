/*
 * Stores one filter condition, made of a field object, a FilterComparitor and a comparison string,
 * all set through the constructor and exposed as mutable properties.
 */
using Quaratia.DocumentModel.SpecGen;

namespace Spec.Filters
{
    public class DataFilterItem
    {
        private object _field;
        private FilterComparitor _comparer;
        private string _value;

        public DataFilterItem(object aField, FilterComparitor aComparitor, string aTheValue)
        {
            Field = aField;
            Comparer = aComparitor;
            Value = aTheValue;
        }

        public object Field
        {
            // A null field reads back as an empty string, so callers such as FieldName can call
            // ToString on it without a null check.
            get { return _field ?? ""; }
            set
            {
                // For object operands this is reference inequality, so two equal strings held in
                // different instances still count as different and get reassigned.
                if (_field != value)
                {
                    _field = value;
                }
            }
        }

        public FilterComparitor Comparer
        {
            get => _comparer;
            set
            {
                if (_comparer != value)
                {
                    _comparer = value;
                }
            }
        }

        public string Value
        {
            get => _value;
            set
            {
                if (_value != value)
                {
                    _value = value;
                }
            }
        }
    }
}
