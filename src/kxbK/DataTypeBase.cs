/*
 * Redeclares ToString as abstract, so each concrete data type must supply its own text form.
 */
namespace kxbK
{
    public abstract class DataTypeBase
    {
        public abstract override string ToString();

        protected DataTypeBase() {
        }
    }
}
