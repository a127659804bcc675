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
            if (this.document != null)
            {
                this.document.Jmhz(new EventHandler(this.OnPackageChanged));
            }
            this.document = a;
            if (a == null)
            {
                return;
            }
            a.AmhL(new EventHandler(this.OnPackageChanged));
            this.Text = a.rmhH();
            this.SetName(a.gmh8());
        }

        public override Guid GetId()
        {
            return this.document == null ? Guid.Empty : this.document.PackageId;
        }

        public override void OnToggle()
        {
            ((Bay.Uab)this.GetController()).Edit();
        }

        public override void Dispose()
        {
            base.Dispose();
            this.Utdb(null);
        }

        private void OnPackageChanged(object sender, EventArgs e)
        {
            this.Text = this.document.rmhH();
            this.GetController().EHm(this, -1);
        }
    }
}
