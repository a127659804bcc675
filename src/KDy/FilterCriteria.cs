/*
 * Holds one filter condition: the field being tested, which can be any object, how it is compared,
 * and the string it is compared against. The constructor sets all three, and each can be changed
 * afterwards through its property.
 */
namespace KDy {
    using Quaratia.DocumentModel.SpecGen;


    public partial class FilterCriteria {
        object field;
        FilterComparitor filterComparitor;
        string value;

        public FilterCriteria(object field, FilterComparitor filterComparitor, string value) {
            this.field = field;
            this.filterComparitor = filterComparitor;
            this.value = value;
        }

        /// <summary>
        /// A null field is read back as an empty string, so a caller can call ToString on the
        /// result without a null check.
        /// </summary>
        public object Field {
            get {
                if (field == null)
                {
                    return "";
                }
                else
                {
                    return field;
                }
            }
            set {
                field = value;
            }
        }
        public FilterComparitor FilterComparitor {
            get {
                return filterComparitor;
            }
            set {
                filterComparitor = value;
            }
        }
        public string Value {
            get {
                return value;
            }
            set {
                this.value = value;
            }
        }
    }
}
