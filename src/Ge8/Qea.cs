/*
 * Presents an IPackage as a tree node, taking its scope identifier, display text and type name
 * from the wrapped package and its diagram. Ceq.qylq falls back to MCS5 for this type, and
 * Ceq.VylF passes over a node of this type when it collects a child's scope.
 */
using System;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Objects;
using dxdh;
using oeu;
using pxdB;
using Wej;
using yeT;
using yYd;

namespace Ge8
{
    public class Qea : Ceq
    {
        private readonly IPackage source;


        public override Guid cCSc()
        {
            // Supplies the scope identifier used by Ceq.VylF, read from the package viewed as a
            // PanelState instead of from DiagramObject.
            return ((global::Quaratia.Diagram.Interface.PanelState)(object)source).EmsJ();
        }


        public override string MCS5()
        {
            return source.Name;
        }


        public cYx dylp()
        {
            IPackage item = source;
            jxdc val;
            if (item == null)
            {
                val = null;
            }
            else
            {
                val = item.Diagram;
            }

            return (object)val as cYx;
        }


        public override string GetName()
        {
            IPackage item = source;
            jxdc val;
            if (item == null)
            {
                val = null;
            }
            else
            {
                val = item.Diagram;
            }

            cYx diagram = (object)val as cYx;
            if ((object)diagram != null)
            {
                return diagram.TypeName;
            }

            return null;
        }


        /// <summary>
        /// Renaming does nothing, because the text comes from the package name through MCS5.
        /// </summary>
        public override void SetName(string text)
        {
        }


        public Qea(IPackage item)
        {
            source = item;
        }
    }
}
