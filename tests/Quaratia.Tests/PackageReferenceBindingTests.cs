using System;
using Xunit;

namespace Quaratia.Tests
{
    // Open document (build C's package context zzz.yzm): after the objects are made from the data read back, the
    // package references are bound (Tmyt, build A's BindStrongReferences). As A's first-commit strong reference
    // MO7T.DO7H.NO7b, a reference to the document's own package points at it and keeps the package id (not the
    // object's id), and a reference to a package not loaded keeps its id.
    public class PackageReferenceBindingTests
    {
        private class Document : gzw.qzn
        {
            public Document(Guid id, Guid packageId) : base(id, packageId) { }
            public override string TypeName => "Document";
            public Uz4.TzL Own, Library;
            public override void LoadObjectData()
            {
                Own = (Uz4.TzL)Lmsk().Vszu("own");
                Library = (Uz4.TzL)Lmsk().Vszu("library");
            }
        }

        [Fact]
        public void BoundPackageReferencesKeepTheirPackageIds()
        {
            Guid id = Guid.NewGuid(), packageId = Guid.NewGuid(), libraryId = Guid.NewGuid();
            var context = new zzz.yzm(null);
            var data = context.nmMn(id, "Document", true);
            data.CszB("own", new xxsx.axss(packageId, "Document"));
            data.CszB("library", new xxsx.axss(libraryId, "Library"));
            context.BmMU(new[] { data });
            Wzu.ezq.ObjectFactory = (stored, document) => new Document(stored.xmw4(), packageId);

            context.smMX(null);
            zzz.yzm.nmML(context, false);
            zzz.yzm.Tmyt(context);
            context.fmMA();
            context.ImMj();

            var loaded = (Document)context.pmyo();
            Assert.Same(loaded, loaded.Own.vCE1());
            Assert.Equal(packageId, loaded.Own.pmw5());
            Assert.Null(loaded.Library.vCE1());
            Assert.Equal(libraryId, loaded.Library.pmw5());
        }
    }
}
