/*
 * Wraps a cxLw.cxLn host in a control and exposes it, along with an ox4y.jx4b filter, through the
 * control's members. The constructor builds the host, attaches a filter wired back to that host,
 * and passes the host's wBah() result to GBiy. The size and vector members forward to the host
 * reached through MBiM().Host. The flag and action members cast MBiM() to the filter type and
 * return false or do nothing when that cast fails.
 */
using System;

namespace Controls
{
    public class WindowlessHostControl : Mx4x.mx4s, nOj.IWindowlessControlHost, VOA.JOH, IDisposable
    {
        /// <summary>
        /// Gets a reference to the host control.
        /// </summary>
        tn0.Vnt nOj.IWindowlessControlHost.WindowlessControlHost
        {
            get
            {
                // Returns the same MBiM().Host object as WindowlessHost, typed as tn0.Vnt for the
                // interface.
                return MBiM().Host;
            }
        }

        public cxLw.cxLn WindowlessHost
        {
            get
            {
                return MBiM().Host;
            }
        }

        public global::Quaratia.SizeD rCGN()
        {
            return this.WindowlessHost.rCGN();
        }

        public global::Quaratia.SizeD SCGZ()
        {
            return this.WindowlessHost.SCGZ();
        }

        /// <summary>
        ///  Constructor.  Creates the host.
        /// </summary>
        public WindowlessHostControl(bool noTabStop = false)
        {
            // The host is created first because the filter is given this host before the host
            // receives the filter through EBaM.
            this.Host = new cxLw.cxLn();
            ox4y.jx4b filter = new ox4y.jx4b();
            filter.Host = this.Host;
            // With the default noTabStop of false this calls tBkG(true); iCGj later forwards to
            // the same tBkG.
            filter.tBkG(!noTabStop);
            this.Host.EBaM(filter);
            GBiy(this.Host.wBah());
        }

        public global::Quaratia.SizeD VCGu()
        {
            return this.WindowlessHost.As2O();
        }

        public void fCGI(global::Quaratia.SizeD graphics)
        {
            this.WindowlessHost.Ms2R(graphics);
        }

        public global::Geometry.Vector2D GCG9()
        {
            return this.WindowlessHost.GCG9();
        }

        public void NCGf(global::Geometry.Vector2D filter)
        {
            this.WindowlessHost.NCGf(filter);
        }

        public bool fCGL()
        {
            return false;
        }

        public void BCGK(bool value)
        {

        }

        public bool DCGo()
        {
            // If MBiM() is not a jx4b, this getter returns false, and the setter and action
            // methods below do nothing.
            ox4y.jx4b filter = MBiM() as ox4y.jx4b;
            if (filter != null)
            {
                return filter.GBkQ();
            }
            return false;
        }

        public void iCGj(bool value)
        {
            ox4y.jx4b filter = MBiM() as ox4y.jx4b;
            if (filter != null)
            {
                filter.tBkG(value);
            }
        }

        public void JCGp()
        {
            ox4y.jx4b filter = MBiM() as ox4y.jx4b;
            if (filter != null)
            {
                filter.pBkO();
            }
        }

        public void qCGC()
        {
            ox4y.jx4b filter = MBiM() as ox4y.jx4b;
            if (filter != null)
            {
                filter.lBk4();
            }
        }
    }
}
