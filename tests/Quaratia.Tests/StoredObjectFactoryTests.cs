using System;
using Quaratia.DocumentModel.Printing;
using Quaratia.Platform.ObjectPersistanceContext;
using Xunit;

namespace Quaratia.Tests
{
    // Build C's stored-object factory (Wzu.StoredObjectFactory, set as Wzu.ezq.ObjectFactory at start-up, as build
    // A's ClientApp.AppHost sets UyyK.Pyyu): an object saved with its package context (zzz.yzm) is made again from
    // its stored type name when the context is loaded back (the steps of pxsC.gxsT.ImsM/amsy, A's CreateContext and
    // RestoreFromContext), with a fresh id, for the new owner, and reads its values back.
    public class StoredObjectFactoryTests
    {
        private class Document : gzw.qzn
        {
            public Document() : base(Guid.NewGuid(), Guid.NewGuid()) { }
            public override string TypeName => "Document";
        }

        [Fact]
        public void ASavedObjectIsMadeAgainFromItsTypeName()
        {
            var setup = new PrintSetup(null);
            setup.Landscape = true;
            setup.SetScale(75);
            var context = new zzz.yzm(setup, null);
            context.nmyP(false);
            context.Kmy5(SubPackageHandling.SaveAllInternally);
            context.fmMN();

            Wzu.ezq.ObjectFactory = new Wzu.StoredObjectFactory().CreateObject;
            var document = new Document();
            context.smMX(document);
            zzz.yzm.nmML(context, true);
            context.fmMA();
            context.ImMj();

            var loaded = Assert.IsType<PrintSetup>(context.pmyo());
            Assert.NotSame(setup, loaded);
            Assert.NotEqual(setup.EmsJ(), loaded.EmsJ());
            Assert.Same(document, loaded.Vmsi());
            Assert.True(loaded.Landscape);
            Assert.Equal(75, loaded.GetScale());
        }
    }
}
