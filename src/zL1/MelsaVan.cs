using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace zL1
{
    public abstract class aLy
    {
        private static aLy.Qcp5 checkOperation;
        private static String updateInfo;

        [SpecialName]
        public static String iLM()
        {
            return updateInfo;
        }

        [SpecialName]
        private static void SetUpdateInfo(Object value)
        {
            updateInfo = (String)value;
        }

        [SpecialName]
        public static String XLF()
        {
            return Path.Combine(B12G.C123.n12P().AppTemporaryPath, lLQ0.ELQe.ULf1(7454));
        }

        [SpecialName]
        public static String yL9()
        {
            return lLQ0.ELQe.ULf1(7478);
        }

        [SpecialName]
        public static String dLT()
        {
            return lLQ0.ELQe.ULf1(7518);
        }

        private static Boolean CheckForUpdate(Boolean interactive, Boolean extended)
        {
            try
            {
                String info = yUjb.JUjj.jUjB(interactive, extended, false).UUjw();
                DateTime now = DateTime.UtcNow;
                // The check time is recorded before the request, so an attempt that fails or is
                // rejected still counts as a check.
                yUsD.YUs7.LastUpdateCheckTime = now.Ticks;
                // Clearing first means a rejected or failed response never leaves text from an
                // earlier check in place.
                SetUpdateInfo(null);
                // These locals are filled inside the request delegate; if responseStr is still
                // null afterwards, the request produced no usable body and the method returns
                // false.
                String responseStr = null;
                String theirHash = null;
                Networking.WebRequestRunner.Execute(FileHelpers.FileUtils.CombineUrl(new String[] { Sitemap.CloudServices.CloudServiceHttp.sOGH(), lLQ0.ELQe.ULf1(7562) }), delegate(HttpWebRequest webRequest)
                {
                    webRequest.Method = lLQ0.ELQe.ULf1(68400);
                    webRequest.ContentType = lLQ0.ELQe.ULf1(207596);
                    // 60000 ms is a 60-second limit on the request.
                    webRequest.Timeout = 60000;
                    StreamWriter writer = new StreamWriter(webRequest.GetRequestStream());
                    writer.Write(lLQ0.ELQe.ULf1(207666), info);
                    writer.Flush();
                    writer.Close();
                    WebResponse response = webRequest.GetResponse();
                    // Bodies under 10 bytes are treated as empty; WebResponse reports -1 when the
                    // length is unknown, so such responses also leave responseStr null.
                    if (response.ContentLength < 10)
                        return;
                    Stream responseStream = response.GetResponseStream();
                    if (responseStream == null)
                        return;
                    StreamReader responseReader = new StreamReader(responseStream);
                    responseStr = responseReader.ReadToEnd();
                    responseStream.Close();
                    // The expected hash comes from a response header and is checked against the
                    // body below.
                    theirHash = response.Headers[lLQ0.ELQe.ULf1(207686)];
                }, true);
                if (responseStr == null)
                {
                    return false;
                }
                // The Base64 MD5 of the UTF-16 bytes of a fixed prefix plus the body must equal
                // the header exactly; a missing header is null and never matches.
                if (Convert.ToBase64String(MD5.Create().ComputeHash(Encoding.Unicode.GetBytes(lLQ0.ELQe.ULf1(7594) + responseStr))) != theirHash)
                {
                    return false;
                }
                // A fixed substring is removed before splitting on line feeds, and fewer than five
                // lines rejects the response.
                string[] lines = responseStr.Replace(lLQ0.ELQe.ULf1(7670), "").Split('\n');
                if (lines.Length < 5)
                    return false;
                Int32 new_version = 0;
                // Only the first line with the version prefix is read, using the text after its
                // first '='. A matching line without '=' makes the index throw, which ends in the
                // catch block.
                foreach (var line in lines)
                {
                    if (line.StartsWith(lLQ0.ELQe.ULf1(7676)))
                    {
                        if (!int.TryParse(line.Split('=')[1], out new_version))
                        {
                            return false;
                        }
                        break;
                    }
                }
                // A missing version line leaves new_version at 0, so it is rejected just like a
                // zero or negative version.
                if (new_version < 1)
                {
                    return false;
                }
                // On success the whole response is kept, with line endings normalized, and the
                // method returns true.
                SetUpdateInfo(EVXj.StringExtensions.NormalizeNewLines(responseStr));
                return true;
            }
            catch (Exception err)
            {
                // After an exception, updateInfo holds a fixed text instead of null, and the
                // result is false.
                SetUpdateInfo(lLQ0.ELQe.ULf1(7704));
                global::Logging.Logger.cVzH(err);
            }
            return false;
        }

        /// <summary>
        /// If the check was not cancelled, YgeS runs when an update was found or when the finished
        /// operation was interactive, so interactive checks reach it even with no update. The field
        /// is cleared either way.
        /// </summary>
        private static void OnUpdateCheckFinished(Object src, Object e)
        {
            if (!checkOperation.zcpp())
            {
                if (checkOperation.vcp8() || ((Qcp5)src).Oczr())
                {
                    dgeZ.mgeX.YgeS(null, false);
                }
            }
            checkOperation = null;
        }

        /// <summary>
        /// Runs CheckForUpdate on a thread-pool thread and keeps the outcome in flags that callers
        /// read once the completion event is raised.
        /// </summary>
        public class Qcp5 : Rr2y.or2I
        {
            private Boolean updateAvailable;
            private Boolean cancelled;
            private Boolean interactive;
            private Boolean extended;

            [SpecialName]
            public Boolean vcp8()
            {
                return updateAvailable;
            }

            [SpecialName]
            private void SetUpdateAvailable(Boolean value)
            {
                updateAvailable = value;
            }

            [SpecialName]
            public Boolean zcpp()
            {
                return cancelled;
            }

            [SpecialName]
            private void SetCancelled(Boolean value)
            {
                cancelled = value;
            }

            [SpecialName]
            public Boolean Oczr()
            {
                return interactive;
            }

            [SpecialName]
            public void Jczg(Boolean value)
            {
                interactive = value;
            }

            [SpecialName]
            public Boolean Bczc()
            {
                return extended;
            }

            [SpecialName]
            public void MczV(Boolean value)
            {
                extended = value;
            }

            /// <summary>
            /// Returns at once: Xr2C(true) is set here, and WLuP sets it back to false only after
            /// the result flags are stored.
            /// </summary>
            public override void WLuC()
            {
                Xr2C(true);
                ThreadPool.QueueUserWorkItem(new WaitCallback((state) => { WLuP(); }));
            }

            protected override void WLuP()
            {
                using (YVS5.dVSP gcScope = B12G.C123.O127().kLp9(Quaratia.GarbageCollection.GCLevel.Normal))
                {
                    vr27(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(207546)));
                    SetUpdateAvailable(aLy.CheckForUpdate(Oczr(), Bczc()));
                    // When Gr24 reports true after the check, any found update is dropped and the
                    // result reads false.
                    if (Gr24())
                    {
                        SetUpdateAvailable(false);
                    }
                    Xr2C(false);
                    // The event is raised last, after Xr2C(false), so handlers see final flag
                    // values.
                    tLuJ(System.EventArgs.Empty);
                }
            }

            /// <summary>
            /// updateAvailable is cleared before cancelled is set, so a cancelled operation never
            /// reports an update.
            /// </summary>
            public override void Cancel()
            {
                SetUpdateAvailable(false);
                SetCancelled(true);
                base.Cancel();
            }

            public Qcp5()
            {
                dLvA.DLvO.MTTr();
            }
        }
    }
}

namespace DLY
{
    public abstract class ULB
    {
        private static KUQl.PUQK pathBox;
        private static mUmu.NumericTextBox widthInput;
        private static mUmu.NumericTextBox heightInput;
        private static XOFN.YOFg previewView;
        private static I2T.D2H host;
        /// <summary>
        /// Refilled by OnLoadVariants and drawn by OnPreviewPaint; it is created in the static
        /// constructor, so it is never null.
        /// </summary>
        private static List<SAQD.sAQ7> variants;

        /// <summary>
        /// Lays variants out in rows. Each cell is max(150, width) wide plus a 5-unit gap, and x
        /// wraps once it passes 450. For width 100 the step is 155, giving x = 0, 155, 310; then x
        /// reaches 465, so it wraps and y advances by height + 20. That makes three per row, while
        /// a width of 300 gives two.
        /// </summary>
        private static void OnPreviewPaint(Object src, Object evnt)
        {
            xAkU.PAk1 g = ((f1JK.i1Ju)evnt).a1Jl();
            global::Geometry.Size2D size = new global::Geometry.Size2D(widthInput.Value, heightInput.Value);
            Int32 x = 0, y = 0;
            Double w = Math.Max(150d, size.Width);
            foreach (var variant in variants)
            {
                // Drawing inside the block uses coordinates from (0, 0), so the cell position is
                // passed to the scope.
                using (eAZd.PAZt.iAZm(g, new global::Quaratia.Geometry.Vector2D(x, y), double.NaN, double.NaN))
                {
                    variant.TAfs(g, new global::Geometry.Size2D?(size));
                    // The name label sits 2 units below the variant in a box 20 high, which is why
                    // rows step by height + 20.
                    g.PFgp(variant.Name, gUig.yUir.Current.TUYB(), KABK.fABu.Black.pABp(), new global::Geometry.Rect(0d, size.Height + 2d, w, 20d));
                    g.tFgK(KABK.fABu.rAd9().VABz(1d), 0d, 0d, size.Width, size.Height);
                }
                x += (int)w + 5;
                if (x > 450)
                {
                    x = 0;
                    y += (Int32)size.Height + 20;
                }
            }
        }

        /// <summary>
        /// Replaces the list with variants loaded from a directory search or from a single file. A
        /// path that is neither leaves the list empty. Each variant is named after its file name,
        /// and COF6 is then called on the preview.
        /// </summary>
        private static void OnLoadVariants(Object src, Object e)
        {
            variants.Clear();
            // Stripping quotes at both ends allows a path pasted in quotes.
            String path = pathBox.Text.Trim('"');
            DirectoryInfo directory = new DirectoryInfo(path);
            List<String> files = new List<String>();
            if (directory.Exists)
            {
                files.AddRange(FileHelpers.FileUtils.GetFileInfos(directory, lLQ0.ELQe.ULf1(2606), true).Select((i) => i.FullName));
            }
            else if (File.Exists(path))
            {
                files.Add(path);
            }
            foreach (String file in files)
            {
                // If a load throws, variants added before it remain in the list, since it was
                // cleared at the start.
                SAQD.sAQ7 variant = SAQD.sAQ7.Load(SAQD.sAQ7.uAQC(file));
                variant.Name = new FileInfo(file).Name;
                variants.Add(variant);
            }
            previewView.COF6(false, false);
        }

        static ULB()
        {
            dLvA.DLvO.MTTr();
            variants = new List<SAQD.sAQ7>();
        }
    }
}
