/*
 * VAAB wraps a qOZB.iOZi instance that is either created fresh or passed in, and returns it from
 * fAAE.
 */
namespace UAAY {
    public class VAAB {
        /// <summary>
        /// Properties is a separate auto-property that neither constructor sets.
        /// </summary>
        private readonly qOZB.iOZi data; public qOZB.iOZi fAAE() => data; public qOZB.iOZi Properties { get; set; }
        protected VAAB() => data = new qOZB.iOZi();
        public VAAB(qOZB.iOZi properties) => data = properties;
    }
}
