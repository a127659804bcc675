/*
 * Base for vector elements that carry an identifier, a style class, geometry and transform
 * effects, and can rebuild a derived object from that geometry and those effects. A static counter
 * shared by every subclass hands out rising integers. SetUniqueName appends the next one to a
 * prefix and writes the result onto a target object.
 */
using System.Xml.Linq;

namespace Quaratia.View.Core
{
    public abstract class VectorElement : ArVF.grV1
    {
        public static readonly XNamespace StandardNamespace = (XNamespace)fraD.xraI.qESJ(442080);
        public static readonly XNamespace Pen2Namespace = (XNamespace)fraD.xraI.qESJ(442136);
        public static readonly XNamespace SvgExtensionsNamespace = (XNamespace)fraD.xraI.qESJ(442196);
        /// <summary>
        /// Never reset, so indexes keep rising across all instances and subclasses.
        /// </summary>
        private static int nameCounter = 0;
        private string id;
        public string StyleClass;
        private SvgImport.Transforms.Transform effects;
        public mrVp.MrVM Derived;
        public DrxM.prxs Geometry;
        
        public string Id 
        {
            get { return id; }
            set {
                id = value;
            }
        }

        public SvgImport.Transforms.Transform Effects
        {
            get
            {
                return effects;
            }
            set
            {
                effects = value;
            }
        }

        public virtual void UpdateDerivedData(bool updateBounds = true)
        {
            // Replaces Derived with a new object on every call; this base version ignores
            // updateBounds.
            Derived = new mrVp.MrVM(Geometry, Effects);
        }

        [System.Runtime.CompilerServices.SpecialName] 
        public static int NextNameIndex()
        {
            // Pre-increment, so the first index handed out is 1.
            return ++nameCounter;
        }

        public static string SetUniqueName(object obj, object propName)
        {
            string text;
            // The cast throws unless propName is a string or null; for example, prefix "shape"
            // with index 3 gives "shape3".
            text = ((string) propName + NextNameIndex());
            MrnF.Trn1.LcuJ(obj, fraD.xraI.qESJ(53298), text);
            return text;
        }

        protected VectorElement()
        {
        }
    }
}
