using System;

namespace haR
{
    // The root node of the outline: the page whose objects the tree lists.
    public class za6 : tQX.ElementBase
    {
        private vzf.wzO document;

        public hdw.Xdn Client { get; set; }

        public void Utdb(vzf.wzO a)
        {
            this.document = a;
            this.Text = a.rmhH();
        }

        public override Guid GetId()
        {
            return this.document == null ? Guid.Empty : this.document.PackageId;
        }
    }
}
