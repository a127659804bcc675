namespace TeR
{
    using System;
    using System.IO;
    using System.Net;
    using System.Security.Cryptography;
    using System.Text;
    using System.Threading;
    using Gfg;
    using Dgq;
    using sjK;
    using rvp;
    
    public abstract class ScriptDataUpdater
    {
        public class UpdateTask : Dgq.Cgu
        {
            private bool updated;
            
            private bool cancelled;
            
            private bool userInitiated;
            
            private bool includeDetails;
            
            public bool Updated
            {
                get { return this.updated; }
                private set { this.updated = value; }
            }
            
            public bool Cancelled
            {
                get { return this.cancelled; }
                private set { this.cancelled = value; }
            }
            
            public bool UserInitiated
            {
                get { return this.userInitiated; }
                set { this.userInitiated = value; }
            }
            
            public bool IncludeDetails
            {
                get { return this.includeDetails; }
                set { this.includeDetails = value; }
            }
            
            public override void uFI7()
            {
                this.KjD3(true);
                ThreadPool.QueueUserWorkItem(this.Run);
            }
            
            protected override void bFIV()
            {
                using (B7o.O78.jq5V().uF7Y(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    this.qjDR(DfF.nf1.i2JE(fraD.xraI.qESJ(202350)));
                    this.Updated = ScriptDataUpdater.FetchUpdate(this.UserInitiated, this.IncludeDetails);
                    if (this.kjDJ())
                    {
                        this.Updated = false;
                    }
                    
                    this.KjD3(false);
                    this.wFIH(EventArgs.Empty);
                }
            }
            
            public override void Cancel()
            {
                this.Updated = false;
                this.Cancelled = true;
                base.Cancel();
            }
            
            private void Run(object a)
            {
                this.bFIV();
            }
        }
        
        private static ScriptDataUpdater.UpdateTask activeTask;
        
        private static string scriptData;
        
        public static string ScriptData
        {
            get { return ScriptDataUpdater.scriptData; }
            private set { ScriptDataUpdater.scriptData = value; }
        }
        
        public static string CachePath
        {
            get { return Path.Combine(B7o.O78.Dq5B().AppTemporaryPath, "cached-script-data"); }
        }
        
        public static string ScriptDataUrl
        {
            get { return "http://cdn.example/download/scripts/2018-10-18/script-data.txt"; }
        }
        
        public static string ScriptDataKey
        {
            get { return "<script-data-key>"; }
        }
        
        private static bool FetchUpdate(bool a, bool b)
        {
            string info;
            string responseStr;
            string theirHash;
            try
            {
                info = YOU.PingPayload.CollectPayload(a, b, false).ToPostData();
                DateTime d = DateTime.UtcNow;
                n7l.f7j.LastUpdateCheckTime = d.Ticks;
                ScriptDataUpdater.ScriptData = null;
                responseStr = null;
                theirHash = null;
                WebRequests.Request(FileHelper.JoinPath(new string[] {
                                    Dwz.fwl.hYW9(),
                                    "/script-data?t={0}"}), (HttpWebRequest webRequest) =>
                {
                    webRequest.Method = "POST";
                    webRequest.ContentType = "application/x-www-form-urlencoded";
                    webRequest.Timeout = 60000;
                    StreamWriter e = new StreamWriter(webRequest.GetRequestStream());
                    e.Write("info={0}", info);
                    e.Flush();
                    e.Close();
                    WebResponse r = webRequest.GetResponse();
                    if (r.ContentLength < 10L)
                    {
                        return;
                    }
                    
                    Stream s = r.GetResponseStream();
                    if (s == null)
                    {
                        return;
                    }
                    
                    StreamReader t = new StreamReader(s);
                    responseStr = t.ReadToEnd();
                    s.Close();
                    theirHash = r.Headers["X-MD5"];
                }, true);
                if (responseStr == null)
                {
                    return false;
                }
                else if (Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(new StringBuilder("<script-data-salt>").Append(responseStr).ToString()))) != theirHash)
                {
                    return false;
                }
                else
                {
                    string[] f = responseStr.Replace("Parse error", "").Split(new char[] {'\n'});
                    if (f.Length < 5)
                    {
                        return false;
                    }
                    else
                    {
                        int i = 0;
                        foreach (string g in f)
                        {
                            if (g.StartsWith("ScriptDataVersion"))
                            {
                                if (!(Int32.TryParse(g.Split('=')[1], out i)))
                                {
                                    return false;
                                }
                                else
                                {
                                    break;
                                }
                            }
                        }
                        
                        if (i < 1)
                        {
                            return false;
                        }
                        else
                        {
                            ScriptDataUpdater.ScriptData = hUM.aUs.v2q6(responseStr);
                            return true;
                        }
                    }
                }
            }
            catch (Exception h)
            {
                ScriptDataUpdater.ScriptData = fraD.xraI.qESJ(7614);
                Rf4.Logger.LogException(h);
                return false;
            }
        }
        
        private static void OnTaskDone(object a, object b)
        {
            if (!ScriptDataUpdater.activeTask.Cancelled && (ScriptDataUpdater.activeTask.Updated || ((ScriptDataUpdater.UpdateTask)a).UserInitiated))
            {
                NvM.F74P(null, false);
            }
            
            ScriptDataUpdater.activeTask = null;
        }
    }
}

namespace ieI
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    public abstract class PreviewGallery
    {
        private static nCs.HCP pathBox;
        
        private static Quaratia.NumericSpinBox widthBox;
        private static Quaratia.NumericSpinBox heightBox;
        private static Qw3.kwG canvas;
        private static rbg.abS view;
        
        private static List<orK9.drKR> items = new List<orK9.drKR>();
        
        private static void OnRender(object a, object b)
        {
            lrbk.FrbA c = ((N7s.v7P)b).OqSN();
            xrnm.wrnp l = new xrnm.wrnp(widthBox.Value, heightBox.Value);
            int d = 0;
            int m = 0;
            double j = Math.Max(150d, l.Width);
            foreach (orK9.drKR k in items)
            {
                IDisposable g = lrVk.hrVA.vnvb(c, new irxv.srxh(d, m), Double.NaN, Double.NaN);
                try
                {
                    k.lnMY(c, new xrnm.wrnp?(l));
                    c.FFQe(k.Name, hOX.TOf.Current.EqHg(), XrKJ.WrKo.Black.mnQn(), new DrxM.prxs(0, l.Height + 2, j, 20));
                    c.rF5z(XrKJ.WrKo.onTk().cnQc(1), 0, 0, l.Width, l.Height);
                }
                finally
                {
                    if (g != null)
                    {
                        g.Dispose();
                    }
                }
                d = d + ((int)j + 5);
                if (d > 450)
                {
                    d = 0;
                    m = m + ((int)l.Height + 20);
                }
            }
        }
        
        private static void OnLoad(object a, object b)
        {
            items.Clear();
            string c = pathBox.Text.Trim('\"');
            DirectoryInfo d = new DirectoryInfo(c);
            List<string> l = new List<string>();
            if (d.Exists)
            {
                l.AddRange(Gfg.FileHelper.GetFileInfos(d, "*.cfp.zip", true).Select(x => x.FullName));
            }
            else if (System.IO.File.Exists(c))
            {
                l.Add(c);
            }
            
            foreach (string j in l)
            {
                orK9.drKR k = orK9.drKR.Load(orK9.drKR.KnwP(j));
                k.Name = new FileInfo(j).Name;
                items.Add(k);
            }
            
            canvas.WYUT(false, false);
        }
    }
}
