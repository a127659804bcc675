/*
 * Serialises a Porter-Duff compositing effect to XML. The operation is chosen by name through
 * EWiU, using a static two-way table that also turns the stored operation back into its name for
 * the Type attribute. Four optional coefficients are written only when set, and the child gradient
 * map comes from DWi6.
 */
using System;
using System.Xml.Linq;
using FilterResults;
using uxa5;
using TwoWayCollections;

namespace FxaY
{
    public class kxaF : gxag
    {
        internal Quaratia.Platform.Drawing.PorterDuffOperation hWiY;

        internal FilterResult DWi6;

        /// <summary>
        /// NaN marks a coefficient as unset; qChn writes only the entries that are not NaN, in the
        /// order Matte, Multiply, Screen, SourceMatte.
        /// </summary>
        private readonly double[] coefficients = new double[4]
        {
            double.NaN,
            double.NaN,
            double.NaN,
            double.NaN
        };

        private static readonly global::TwoWayCollections.TwoWayDictionary<string, Quaratia.Platform.Drawing.PorterDuffOperation> operationNames;

        internal static kxaF Adf3;

        /// <summary>
        /// Filled once per type; the same pairs serve name-to-operation lookups in EWiU and
        /// operation-to-name lookups in qChn.
        /// </summary>
        static kxaF()
        {
            var dictionary = new global::TwoWayCollections.TwoWayDictionary<string, Quaratia.Platform.Drawing.PorterDuffOperation>();
            dictionary["Over"] = Quaratia.Platform.Drawing.PorterDuffOperation.Over;
            dictionary["In"] = Quaratia.Platform.Drawing.PorterDuffOperation.InOp;
            dictionary["Out"] = Quaratia.Platform.Drawing.PorterDuffOperation.OutOp;
            dictionary["Atop"] = Quaratia.Platform.Drawing.PorterDuffOperation.Atop;
            dictionary["Xor"] = Quaratia.Platform.Drawing.PorterDuffOperation.Xor;
            dictionary["Arithmetic"] = Quaratia.Platform.Drawing.PorterDuffOperation.Arithmetic;
            operationNames = dictionary;
        }

        public kxaF()
        {
        }

        internal static bool vdfQ()
        {
            return Adf3 == null;
        }

        internal static kxaF fdfx()
        {
            return Adf3;
        }

        /// <summary>
        /// An unrecognised name is ignored, leaving hWiY at its previous value.
        /// </summary>
        internal void EWiU(string a)
        {
            if (operationNames.ContainsKey(a))
            {
                hWiY = operationNames[a];
            }
        }

        public override System.Xml.Linq.XElement qChn()
        {
            var ele = new System.Xml.Linq.XElement(sxQR.CWidgetBase.PrimaryNamespace + "PorterDuffEffect");
            // DWi6 must be set before serialising, since its ToAttribute result is added as the child
            // gradient map.
            ele.Add(DWi6.ToAttribute("ChildGradientMap"));
            if (!global::Shared.Numerics.NumberExtensions.IsNaN(coefficients[0]))
            {
                Nxuv.vxu2.JWRy(ele, "Matte", coefficients[0]);
            }

            if (!global::Shared.Numerics.NumberExtensions.IsNaN(coefficients[1]))
            {
                Nxuv.vxu2.JWRy(ele, "Multiply", coefficients[1]);
            }

            if (!global::Shared.Numerics.NumberExtensions.IsNaN(coefficients[2]))
            {
                Nxuv.vxu2.JWRy(ele, "Screen", coefficients[2]);
            }

            if (!global::Shared.Numerics.NumberExtensions.IsNaN(coefficients[3]))
            {
                Nxuv.vxu2.JWRy(ele, "SourceMatte", coefficients[3]);
            }

            // Reverse lookup: hWiY is mapped back to its table name, so an operation set through
            // EWiU round-trips, e.g. "In" is stored as InOp and written back as "In".
            Nxuv.vxu2.DWRv(ele, "Type", operationNames.GetKeyFromValue(hWiY));
            AWi8(ele);
            return ele;
        }
    }
}
