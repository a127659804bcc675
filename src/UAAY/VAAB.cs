/*
 * Holds a CmB.kmo fixed at construction and returns it from fAAE.
 */
namespace UAAY {
    public class VAAB {
        /// <summary>
        /// Setting Properties does not change what fAAE returns.
        /// </summary>
        private readonly CmB.kmo data; public CmB.kmo fAAE() => data; public CmB.kmo Properties { get; set; }
        protected VAAB() => data = new CmB.kmo();
        public VAAB(CmB.kmo properties) => data = properties;
    }
}
