using System;
using System.Collections.Generic;

namespace Wzu
{
    /// <summary>
    /// Build C's stored-object factory (build A's UyyK.Pyyu.SL6t, B's u99.I9R.IFiz): makes the
    /// object that stored data names by its type name, with the stored id, for the document that
    /// will own it. The start-up host sets it as ezq.ObjectFactory (TdI.AppEngine.Initialize, where
    /// A's ClientApp.AppHost sets Pyyu). Each class is known by the TypeName its own instances
    /// give, read once from a blank instance without an owner. A name no class gives throws, as in
    /// the twins, so one unknown object stops the load.
    /// </summary>
    public class StoredObjectFactory
    {
        private static readonly Func<gzw.qzn, Guid, pxsC.gxsT>[] constructors =
        {
            (document, id) => new AxHn.NamespaceManager(document, id),
            (document, id) => new CF1.MF5(document, id),
            (document, id) => new czA.DzH(document, id),
            (document, id) => new DocumentNames.DocumentNameProperty(document, id),
            (document, id) => new Documents.DocumentProperty(document, id),
            (document, id) => new FFc.JFB(document, id),
            (document, id) => new goT.RoG(document, id),
            (document, id) => new GradientStops.GradientStop(document, id),
            (document, id) => new iFk.TreeMapNode(document, id),
            (document, id) => new LF3.TreeMap(document, id),
            (document, id) => new LinearGradients.LinearGradientFill(document, id),
            (document, id) => new nxH2.NameManager(document, id),
            (document, id) => new Quaratia.DocumentModel.Interaction.IxOnLoadVariableCondition(document, id),
            (document, id) => new Quaratia.DocumentModel.Interaction.IxPopup(document, id),
            (document, id) => new Quaratia.DocumentModel.Interaction.IxRaisedEventInfo(document, id),
            (document, id) => new Quaratia.DocumentModel.Interaction.SetPanelStateInfo(document, id),
            (document, id) => new Quaratia.DocumentModel.Objects.ConnectorSegment(document, id),
            (document, id) => new Quaratia.DocumentModel.Printing.PrintSetup(document, id),
            (document, id) => new QxsQ.uxsA(document, id),
            (document, id) => new SolidFills.SolidFill(document, id),
            (document, id) => new sou.Aoq(document, id),
            (document, id) => new UmU.ConnectionSet(document, id),
            (document, id) => new vzf.wzO(document, id),
            (document, id) => new wxHE.VxHh(document, id),
        };

        private Dictionary<string, Func<gzw.qzn, Guid, pxsC.gxsT>> constructorsByTypeName;

        /// <summary>The object source names, with its id, for document (the twins' SL6t/IFiz).</summary>
        public pxsC.gxsT CreateObject(ezq source, gzw.qzn document)
        {
            if (constructorsByTypeName == null)
            {
                var map = new Dictionary<string, Func<gzw.qzn, Guid, pxsC.gxsT>>();
                foreach (var constructor in constructors)
                {
                    map.Add(constructor(null, Guid.NewGuid()).TypeName, constructor);
                }
                constructorsByTypeName = map;
            }
            Func<gzw.qzn, Guid, pxsC.gxsT> create;
            if (!constructorsByTypeName.TryGetValue(source.hmwi(), out create))
            {
                // The twins' message is a hidden string whose build C id is not known, so it is left out.
                throw new InvalidOperationException();
            }
            return create(document, source.xmw4());
        }
    }
}
