using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace jwP
{
    /// <summary>
    /// The connected workspace of AwX.Lwp (build C): its project store, the project's publish
    /// settings and the three manifests (isnS the working copy's, ssnY the last downloaded one,
    /// dsnA the server's latest as the last refresh reported it), the server's locks and the time
    /// the server asked for the next refresh.
    /// </summary>
    public class uwl
    {
        private readonly GVD.dVe store;
        private readonly Mwc.ProjectPublishSettings settings;
        private AwX.Lwp.KxC2 currentManifest;
        private AwX.Lwp.KxC2 latestManifest;
        private AwX.Lwp.KxC2 serverManifest;
        private Dictionary<Guid, AwX.Lwp.ExCv> locks;
        private DateTime? nextUpdateTime;

        public uwl(GVD.dVe store)
        {
            this.store = store;
            this.settings = new Mwc.ProjectPublishSettings(store);
        }

        public GVD.dVe xsne() { return store; }

        public Mwc.ProjectPublishSettings Lsnp() { return settings; }

        public AwX.Lwp.KxC2 isnS() { return currentManifest; }

        public void Vsnn(AwX.Lwp.KxC2 manifest) { currentManifest = manifest; }

        public AwX.Lwp.KxC2 ssnY() { return latestManifest; }

        public void ksn6(AwX.Lwp.KxC2 manifest) { latestManifest = manifest; }

        public AwX.Lwp.KxC2 dsnA() { return serverManifest; }

        public void Usnj(AwX.Lwp.KxC2 manifest) { serverManifest = manifest; }

        public Dictionary<Guid, AwX.Lwp.ExCv> rsnz() { return locks; }

        public void PsUw(Dictionary<Guid, AwX.Lwp.ExCv> value) { locks = value; }

        public DateTime? bsUh() { return nextUpdateTime; }

        public void nsUM(DateTime value) { nextUpdateTime = value; }

        /// <summary>
        /// Stores the last downloaded manifest (ssnY) in the workspace's store, under the entry that
        /// AwX.Lwp.DownloadWorkspace reads and writes the downloaded revision map at.
        /// </summary>
        public void EsnF() { PsnV(latestManifest, new string[] { wxDc.FxDB.bJku(400118) }, store); }

        /// <summary>
        /// Loads the workspace from its store: the manifest stored under the EsnF entry, when
        /// there is one, stands for the working copy, the last download and the server alike (as
        /// AwX.Lwp.Connect sets all three after a download).
        /// </summary>
        public void Ysnf()
        {
            string[] path = new string[] { wxDc.FxDB.bJku(400118) };
            if (!store.tTgZ(path))
                return;
            AwX.Lwp.KxC2 manifest = Osn5(path, store);
            currentManifest = manifest;
            latestManifest = manifest;
            serverManifest = manifest;
        }

        /// <summary>Saves the workspace to its store after a connect: its manifest goes to the EsnF entry.</summary>
        public void ysn9() { EsnF(); }

        /// <summary>Reads a manifest stored as JSON at path.</summary>
        public static AwX.Lwp.KxC2 Osn5(string[] path, GVD.dVe store)
        {
            using (var reader = new StreamReader(store.NC5e(path)))
            {
                return JsonConvert.DeserializeObject<AwX.Lwp.KxC2>(reader.ReadToEnd());
            }
        }

        /// <summary>Writes manifest as JSON at path, replacing what was there.</summary>
        public static void PsnV(AwX.Lwp.KxC2 manifest, string[] path, GVD.dVe store)
        {
            using (var writer = new StreamWriter(store.sC5h(path)))
            {
                writer.Write(JsonConvert.SerializeObject(manifest));
            }
        }
    }
}
