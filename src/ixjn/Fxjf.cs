/*
 * Implements the Windows Forms side of a platform service layer: it creates the service objects in
 * the constructor and hands them out, places popup windows relative to an owner, the screen or the
 * cursor, shows message boxes and file dialogs, and opens, holds and releases native file handles
 * per path. It also shrinks images before export, sending PNGs through libimagequant palette
 * reduction and other formats through downscaling and re-encoding, and renders SVG to PNG with
 * ImageMagick. It also maps keys to characters, sets cursors, and starts processes, URLs and
 * browsers found in the registry. Shared state is the path-to-handle map that mCt3 and uClN fill
 * and gCtm empties, the space-modifier flag that vCtx sets and yCtE folds into the key state, and
 * a static cursor table that LoadCursors fills from embedded resources during construction and
 * ActivateForm reads.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using ImageMagick;
using Microsoft.Win32;
using Quaratia.Constants;
using Quaratia.Platform;
using Quaratia.Platform.Controls;
using Quaratia.Platform.RichTextServices;
using Kernel32 = Quaratia.Win32Wrapper.Kernel32;

namespace ixjn
{
    public partial class Fxjf : PtU.PopupHandlerBackend, PtI.Ft1
    {
        /// <summary>
        /// Passed as the flags argument to every native open in this class. Backup semantics also
        /// lets a directory path be opened, which uClN relies on when it locks folders.
        /// </summary>
        private const uint FileFlagBackupSemantics = 0x02000000u;

        private readonly wxjk.vxjN componentServices;
        private readonly bxjt.Ixjv resourceServices;
        private readonly Bxjc.JxjB textServices;
        private readonly Quaratia.Platform.D2D.D2DDisplay windowServices;
        private readonly rxLN.XxL3 imageServices;
        private readonly KtM.oti drawingServices;
        private readonly itG.bt8 systemServices;
        private readonly Wt3.WtV help;
        /// <summary>
        /// Maps a path to the handle that mCt3 or uClN opened for it. gCtm removes and closes it. A
        /// failed open is stored as well, as 0 or -1, so callers must check the value before
        /// closing it.
        /// </summary>
        private readonly sPO.LPv<string, IntPtr> fileHandles;
        /// <summary>
        /// Set only through vCtx and read by cCty. When true, yCtE adds AxKeys.SpaceModifier to the
        /// modifier state it reports.
        /// </summary>
        private bool spaceModifier;

        [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr liq_attr_create();
        [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern liq_error liq_set_speed(IntPtr attr, int speed);
        [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr liq_image_create_rgba(IntPtr attr, [In, MarshalAs(UnmanagedType.LPArray)] byte[] bitmap, int width, int height, double gamma);
        [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern IntPtr liq_quantize_image(IntPtr attr, IntPtr image);
        [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern liq_error liq_write_remapped_image(IntPtr result, IntPtr image, [Out, MarshalAs(UnmanagedType.LPArray)] byte[] buffer, UIntPtr bufferSize);
        /// <summary>
        /// Bound to the liq_get_palette export. OptimizePng reads the palette it points to inside
        /// its try block, before liq_result_destroy runs in the finally block.
        /// </summary>
        [DllImport("imagequant.dll", EntryPoint = "liq_get_palette", CallingConvention = CallingConvention.Cdecl)]
        public static extern IntPtr yBsX(IntPtr result);
        [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void liq_image_destroy(IntPtr image);
        [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void liq_result_destroy(IntPtr result);
        [DllImport("imagequant.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void liq_attr_destroy(IntPtr attr);
        /// <summary>
        /// Bound to the AxConvertSvgToPng export. The PNG bytes come back as a native pointer plus
        /// a length, not as a managed array.
        /// </summary>
        [DllImport("AxImageMagick.dll", EntryPoint = "AxConvertSvgToPng", CallingConvention = CallingConvention.Cdecl)]
        public static extern void WBmT(byte[] svg, int targetWidth, int targetHeight, int quality, out IntPtr dataPtr, out int dataLength);
        [DllImport("CORE_RL_magick_.dll", EntryPoint = "GetMagickVersion", CallingConvention = CallingConvention.Cdecl)]
        public static extern string BBm0(IntPtr magickVersion);

        /// <summary>
        /// Mode values for MapVirtualKey (fBmy). KClD uses only MAPVK_VK_TO_VSC, to get the scan
        /// code that ToUnicode needs.
        /// </summary>
        public enum MapType : uint
        {
            MAPVK_VK_TO_VSC     = 0x00,
            MAPVK_VSC_TO_VK     = 0x01,
            MAPVK_VK_TO_CHAR    = 0x02,
            MAPVK_VSC_TO_VK_EX  = 0x03,
        }

        public Fxjf()
        {
            componentServices = new wxjk.vxjN();
            resourceServices = new bxjt.Ixjv();
            textServices = new Bxjc.JxjB();
            imageServices = new rxLN.XxL3();
            drawingServices = new rxjO.exj0();
            systemServices = new cxLQ.jxLA();
            help = new Wt3.WtV();
            fileHandles = new sPO.LPv<string, IntPtr>();

            // Cursors are loaded into the static table here, so ActivateForm can find custom
            // cursors once any instance has been constructed.
            LoadCursors();

            // Created last, after every other service field is set, because the display receives
            // this instance.
            windowServices = new Quaratia.Platform.D2D.D2DDisplay(this);
        }

        /// <summary>
        /// Each accessor returns the single instance built in the constructor, so repeated calls
        /// share the same service object.
        /// </summary>
        public jta.Jtu eCt4()
        {
            return componentServices;
        }

        public aty.Gtb GCtU()
        {
            return resourceServices;
        }

        public CtQ.ptA KCtS()
        {
            return textServices;
        }


        public norratra.HtN UCtF()
        {
            return windowServices;
        }

        public bx7T.vx7G sCt6()
        {
            return imageServices;
        }

        public KtM.oti zCts()
        {
            return drawingServices;
        }

        public itG.bt8 qCt5()
        {
            return systemServices;
        }

        public Wt3.WtV Help
        {
            get { return help; }
        }

        #region Singleton excluded resources

        /// <summary>
        /// Static, so all instances share it. Keys are resource names with the loading prefix
        /// removed, and every construction reloads the entries, overwriting keys it finds again.
        /// </summary>
        private static readonly System.Collections.Generic.Dictionary<string, Cursor> cursors = new System.Collections.Generic.Dictionary<string, Cursor>();

        #endregion

        #region RichText

        /// <summary>
        /// A new wrapper is built on every call. Callers that keep several line-height modes get
        /// independent objects.
        /// </summary>
        public YwE.hwh WCt1(y2G.f28 textLayout, Quaratia.Platform.RichTextServices.LineHeightOptions lineHeightOption)
        {
			return new gx4U.Cx4X(textLayout, lineHeightOption);
        }

        #endregion

        #region File Operations

		public bool mCt3(string path)
        {
            // Opens the existing path for write while letting others read it. This acts as a lock
            // that stays in place until gCtm closes the stored handle.
            IntPtr handle = gxeU.xxeX.BJOV(path, Kernel32.FileAccess.GENERIC_WRITE, Kernel32.FileShareMode.FILE_SHARE_READ,
                IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, FileFlagBackupSemantics, IntPtr.Zero);
            // The handle is stored before the check below, so a failed open also leaves an entry,
            // holding 0 or -1, under this path.
            fileHandles[path] = handle;
            var value = handle.ToInt32();
            // Both 0 and -1 count as failure, so the method returns true only for a real handle.
            if (value == 0)
                return false;
            return (value != -1);
        }

        public bool uClN(string path)
        {
            // A stricter lock than mCt3: full access and no sharing at all. Other openers are
            // refused until gCtm releases the handle.
            IntPtr handle = gxeU.xxeX.BJOV(path, Kernel32.FileAccess.GENERIC_ALL, Kernel32.FileShareMode.FILE_SHARE_NONE,
                IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, FileFlagBackupSemantics, IntPtr.Zero);
            fileHandles[path] = handle;
            //
            try
            {
                // For a directory, the folder is also marked not-content-indexed. Any exception
                // from the attribute read or write is swallowed, so the lock result alone decides
                // the return value.
                var directory = new DirectoryInfo(path);
                if (directory.Exists)
                {
                    var directoryPath = Rxep.exeW.OJ4U(path);
                    var attributes = gxeU.xxeX.OJO9(directoryPath);
                    // The existing attributes are ORed with the new flag, so attributes already
                    // set on the folder are kept.
                    gxeU.xxeX.SJOH(directoryPath, attributes | Kernel32.FileAttributes.FILE_ATTRIBUTE_NOT_CONTENT_INDEXED);
                }
            }
            catch
            {
            }
            //
            var value = handle.ToInt32();
            if (value == 0)
                return false;
            //
            return (value != -1);
        }

		/// <summary>
		/// Tests whether the path can be opened for writing. The stream is closed at once and any
		/// exception yields false. File.OpenWrite creates a file that does not exist, so a missing
		/// file in a writable folder ends up created and reports true.
		/// </summary>
		public bool iCt8(string path)
		{
			bool result;
			try
			{
				using (File.OpenWrite(path))
					result = true;
			}
			catch
			{
				result = false;
			}
			return result;
        }

        #endregion

        #region Component Host

        protected override RtD.Dte CreatePopupController(nfA.afH info, global::Geometry.Vector2D location)
        {
			// Builds the popup window first. The location is computed next, then the host is sized
			// and given its content; only after that are the info's event raised and the popup
			// made visible.
			VxLC.SxLT sxLT = VxLC.SxLT.Create(info);
			_ = sxLT.Size;
			sxLT.AxLocation = ComputeLocation(sxLT, location);
			sxLT.Host.Ms2R(info.gsxS().Size);
			sxLT.Host.ksFn(info.gsxS());
			sxLT.sBBJ();
			info.YsRV(EventArgs.Empty);
			info.Visible = true;
			return sxLT;
        }

        protected override void InitPopupController(RtD.Dte host)
        {
        }

        protected override void BringDependantWindow(RtD.Dte host)
        {
            var sxLT = (VxLC.SxLT)host;
            // The container size is multiplied by the content scale. For example, 200 by 100 at a
            // scale of 1.5 gives 300 by 150, which sizes both the windowless host and the window
            // itself.
            var subtract = host.ContainerInfo.gsxS().Size * sxLT.ContentScale;
            //
            sxLT.WindowlessControlHost.Ms2R(subtract);
            sxLT.Size = mxjo.VxjY.bBst(subtract);
        }

        protected override void RefreshWindow(RtD.Dte host)
        {
            if (!((host is VxLC.SxLT sxLT)))
            {
                return;
            }
            // Feeds the current location back through ComputeLocation. Owner-anchored modes move
            // with their owner again, and the default mode re-clamps the window into the working
            // area.
            host.AxLocation = ComputeLocation(sxLT, sxLT.AxLocation);
        }

        /// <summary>
        /// This method determines the position of the control that is being hosted within its container.
        /// </summary>
        private global::Geometry.Vector2D ComputeLocation(VxLC.SxLT host, global::Geometry.Vector2D location)
        {
            nfA.afH info = host.ContainerInfo;
            var size = host.Size;
            // Owner-relative placement applies only when the mode is neither the enum default nor
            // CenterScreen and an owner rectangle exists. Any other mode that reaches this branch,
            // such as CursorPosition with an owner set, matches no case and returns location
            // unchanged.
            if ((info.FsxE() != default(StartupLocationMode)) && (info.FsxE() != StartupLocationMode.CenterScreen) && (info.TsaM() != null))
            {
                gxqi.Qxqy anchor = ((sxLR.dxL6)info.TsaM()).Rect;
                switch (info.FsxE())
                {
                    case StartupLocationMode.CenterOwner:
                        // Centres the popup on the owner, applies the info's offset, and pulls it
                        // back by 8. For example, owner centre X 500, width 200 and offset 10 give
                        // 500 - 100 + 10 - 8 = 402.
                        location.X = anchor.Center.X - size.Width / 2 + info.isiv.X - 8d;
                        location.Y = anchor.Center.Y - size.Height / 2 + info.isiv.Y - 8d;
                        break;
                    case StartupLocationMode.TopRightOwner:
                        location.X = anchor.Right - size.Width + info.isiv.X - 8d;
                        // Unlike the other owner cases, the vertical position here takes no 8
                        // correction and aligns the popup's top with the owner's top.
                        location.Y = anchor.Top + info.isiv.Y;
                        break;
                    case StartupLocationMode.BottomRightOwner:
                        location.X = anchor.Right - size.Width + info.isiv.X - 8d;
                        location.Y = anchor.Bottom - size.Height + info.isiv.Y - 8d;
                        break;
                    case StartupLocationMode.BottomCenterOwner:
                        location.X = anchor.Center.X - size.Width / 2 + info.isiv.X - 8d;
                        location.Y = anchor.Bottom - size.Height + info.isiv.Y - 8d;
                        break;
                }
                return location;
            }
            if ((info.FsxE() == StartupLocationMode.CenterScreen))
            {
                // Centres on the bounds of the screen that holds the owner control. No 8
                // correction is applied here, and the owner must be a Control for the cast to
                // succeed.
                gxqi.Qxqy bounds = mxjo.VxjY.yBsB(System.Windows.Forms.Screen.FromControl((Control)host.Owner).Bounds);
                location.X = bounds.Center.X - size.Width / 2 + info.isiv.X;
                location.Y = bounds.Center.Y - size.Height / 2 + info.isiv.Y;
                return location;
            }
            if ((info.FsxE() == StartupLocationMode.CursorPosition))
            {
                global::Geometry.Vector2D cursorPosition = mxjo.VxjY.HBsW(Cursor.Position);
                gxqi.Qxqy area = AppRuntime.AppHost.Services.XClW(location);
                // Follows the cursor but clamps into the working area, keeping 10 spare at the
                // bottom. For example, cursor X 1900, width 300 and right edge 1920 give min(1900,
                // 1620) = 1620, and max(1620, left 0) keeps 1620.
                location.X = Math.Max(Math.Min(cursorPosition.X + info.isiv.X, area.Right - size.Width), area.Left);
                location.Y = Math.Max(Math.Min(cursorPosition.Y + info.isiv.Y, area.Bottom - size.Height - 10d), area.Top);
                return location;
            }
            // Fallback for the default mode: the given location plus the offset is clamped into
            // the working area of the screen at that point, using the same 10 bottom margin.
            gxqi.Qxqy workingArea = AppRuntime.AppHost.Services.XClW(location);
            location.X = Math.Max(Math.Min(location.X + info.isiv.X, workingArea.Right - size.Width), workingArea.Left);
            location.Y = Math.Max(Math.Min(location.Y + info.isiv.Y, workingArea.Bottom - size.Height - 10d), workingArea.Top);
            return location;
        }

        #endregion

        #region Dialogs

        public void hCtt(string format, params object[] args)
        {
        }

        public void fCtl()
        {
        }

        public AxDialogResult dCth(string text, string caption, AxMessageBoxButtons buttons, AxMessageBoxIcon icon)
        {
            if (a3j.f3C.fTGa())
                Quaratia.Diagnostics.Logger.Fatal(null, wxDc.FxDB.bJku(559962) + caption + wxDc.FxDB.bJku(41190) + text);
            // WinForms has no Save/Discard/Cancel set, so that choice is shown as Yes/No/Cancel.
            // Every other value is cast straight across, which assumes both enums share numbering.
            var messageBoxButtons = (MessageBoxButtons)(buttons == AxMessageBoxButtons.SaveDiscardCancel ? AxMessageBoxButtons.YesNoCancel : buttons);
            // The owner is the first of three options that is not null: the active form, the
            // message box invoker if it is a Form, then the form runner's current form.
            Form owner = Form.ActiveForm ?? (AppRuntime.AppHost.MessageBoxInvoker as Form) ?? arTr.FormRunner.Current.getCurrentForm();
            if (owner != null)
                return (AxDialogResult)MessageBox.Show(owner, text, caption, messageBoxButtons, (MessageBoxIcon)icon);
            // With no owner at all, the box is shown on the default desktop. The two Show
            // overloads must therefore stay distinct.
            return (AxDialogResult)MessageBox.Show(text, caption, messageBoxButtons, (MessageBoxIcon)icon, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
        }

        private static AxDialogResult ShowSaveFileDialog(object dialogInfo)
        {
            var info = (JxCi.txCy)dialogInfo;
            var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = info.Filter;
            saveFileDialog.FilterIndex = info.CWXS();
            saveFileDialog.InitialDirectory = info.RWXL();
            if (info.FileName != null)
                saveFileDialog.FileName = info.FileName;
            if (info.KWAM() != null)
                saveFileDialog.DefaultExt = info.KWAM();
            if (info.Title != null)
                saveFileDialog.Title = info.Title;
            // The chosen file name and filter index are written back to the info whether the user
            // confirmed or cancelled the dialog.
            var result = (AxDialogResult)saveFileDialog.ShowDialog();
            //
            info.FileName = saveFileDialog.FileName;
            info.aWXn(saveFileDialog.FilterIndex);
            //
            saveFileDialog.Dispose();
            return result;
        }

        private static AxDialogResult ShowOpenFileDialog(object dialogInfo)
        {
            var info = (DxCS.ixCM)dialogInfo;
            var dialog = new System.Windows.Forms.OpenFileDialog
            {
                Filter = info.Filter,
                FilterIndex = info.CWXS(),
                Multiselect = info.pWAW()
            };
            // Runs when the user confirms. The selection and filter index are copied to the info,
            // and then the info's callback decides whether the dialog may close: setting the event
            // value to true cancels FileOk and keeps the dialog open.
            dialog.FileOk += (sender, args) =>
            {
                if (info.pWAW())
                    info.VWAq(dialog.FileNames);
                else
                    info.FileName = dialog.FileName;
                info.aWXn(dialog.FilterIndex);
                var c = new h2J.VariableEventArgs(false);
                info.AWAm(c);
                args.Cancel = c.Value;
            };
            var result = (AxDialogResult)dialog.ShowDialog();
            dialog.Dispose();
            return result;
        }

        private static AxDialogResult ShowFolderBrowserDialog(object dialogInfo)
        {
            var info = (vxCe.XxCK)dialogInfo;
            var folderBrowserDialog = new FolderBrowserDialog();
            folderBrowserDialog.Description = info.Description;
            var result = (AxDialogResult)folderBrowserDialog.ShowDialog();
            // The selected path is copied back regardless of the dialog result, so on cancel it
            // holds whatever the dialog reports.
            info.BWAl(folderBrowserDialog.SelectedPath);
            return result;
        }

        public AxDialogResult VCtd(kxCb.lxCR info)
        {
            // The current form is captured before any dialog opens. The finally block gives it
            // focus back after the dialog closes, even if the dialog throws.
            Form form = arTr.FormRunner.Current.getCurrentForm();
            try
            {
                if (info is JxCi.txCy)
                    return ShowSaveFileDialog(info);
                if (info is DxCS.ixCM)
                    return ShowOpenFileDialog(info);
                if (info is vxCe.XxCK)
                    return ShowFolderBrowserDialog(info);
                // An info object of any other type shows nothing and returns the value -1, which
                // the AxDialogResult enum may not name.
                return (AxDialogResult)(-1);
            }
            finally
            {
                if (form != null)
                {
                    form.Focus();
                }
            }
        }

        #endregion

        #region Keyboard Handling


        [DllImport("user32.dll", EntryPoint = "ToUnicode")]
        public static extern int CBmh(uint virtualKey, uint scanCode, byte[] keyState, [Out, MarshalAs(UnmanagedType.LPWStr)] StringBuilder buffer, int bufferSize, uint flags);
        [DllImport("user32.dll", EntryPoint = "GetKeyboardState")]
        public static extern bool QBmM(byte[] keyState);
        [DllImport("user32.dll", EntryPoint = "MapVirtualKey")]
        public static extern uint fBmy(uint code, MapType mapType);

        public bool eCtG(AxKeys key)
        {
            // Tests the key against the full modifier state from yCtE, so AxKeys.SpaceModifier can
            // match only while vCtx(true) is in effect.
            return DNa.wNu.QTbL(yCtE(), key);
        }

        public AxKeys yCtE()
        {
            //
            AxKeys axKeys = txLv.FxL2.lBxU();
            // The flag is ORed in; the other modifier bits from lBxU are kept as they are.
            AxKeys result;
            if (cCty())
            {
                result = (axKeys | AxKeys.SpaceModifier);
            }
            else
            {
                result = (axKeys);
            }
            return result;
        }

        public bool cCty()
        {
            return spaceModifier;
        }

        public void vCtx(bool value)
        {
            spaceModifier = value;
        }

        public bool fCtz(string path, out IntPtr handle)
        {
            // Like mCt3, but write access is shared only for deletion, and the handle goes to the
            // caller instead of fileHandles. The caller must close it with MClJ.
            handle = gxeU.xxeX.BJOV(path, Kernel32.FileAccess.GENERIC_WRITE, Kernel32.FileShareMode.FILE_SHARE_DELETE,
                IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, FileFlagBackupSemantics, IntPtr.Zero);
            var b2 = handle.ToInt64();
            return (b2 != -1L) && (b2 != 0L);
        }

        public bool PCtk(string path, out IntPtr handle)
        {
            // Read-only counterpart of fCtz with read sharing. The handle goes to the caller, and
            // the method returns true only when it is neither 0 nor -1.
            handle = gxeU.xxeX.BJOV(path, Kernel32.FileAccess.GENERIC_READ, Kernel32.FileShareMode.FILE_SHARE_READ,
                IntPtr.Zero, Kernel32.FileCreationDisposition.OPEN_EXISTING, FileFlagBackupSemantics, IntPtr.Zero);
            var b2 = handle.ToInt64();
            if (b2 != 0L)
            {
                return (b2 != -1L);
            }
            return false;
        }

        public void MClJ(IntPtr handle)
        {
            gxeU.xxeX.NJO4(handle);
        }

        /// <summary>
        /// Releases the lock that mCt3 or uClN took on the path: the stored handle is forgotten
        /// and closed. A path with no stored handle is left alone; a stored handle that failed to
        /// open (0 or -1, which mCt3 and uClN store too) is only forgotten.
        /// </summary>
        public void gCtm(string path)
        {
            if (!fileHandles.ContainsKey(path))
            {
                return;
            }
            IntPtr handle = fileHandles[path];
            fileHandles.Remove(path);
            var value = handle.ToInt64();
            if (value != 0L && value != -1L)
            {
                MClJ(handle);
            }
        }

        #endregion

        #region File Access

        public void VC6Y()
        {
            // Pumps pending window messages on the calling thread. Event handlers can therefore
            // run inside this call before it returns.
            Application.DoEvents();
        }

        public void AClZ(Lg5.Ogg action, bool synchronous = true)
        {
            // Does nothing when the current form has no window handle yet, because Invoke and
            // BeginInvoke need one.
            if (!arTr.FormRunner.Current.getCurrentForm().IsHandleCreated)
                return;
            // Invoke blocks until the action has run on the UI thread. BeginInvoke only queues it
            // and returns at once.
            if (synchronous)
                arTr.FormRunner.Current.getCurrentForm().Invoke(action);
            else
                arTr.FormRunner.Current.getCurrentForm().BeginInvoke(action);
        }

        public string rClu(string path)
        {
            return Rxep.exeW.wJ4Y(path);
        }

        public string wClI(string path)
        {
            return Rxep.exeW.OJ4U(path);
        }

        public LO1.jO5 BCl9(string name = "")
        {
            return new MxLZ.FormsTimer(name);
        }

        #endregion

        #region Image Export

        /// <summary>
        /// A factory keyed on T. The cssLineHeight flag picks CSS or Adobe line-height mode for the
        /// layouts, and each layout starts at position 0,0 with size 0,0. The flag argument goes to
        /// AC1F on layouts; content is used only for the windowless host.
        /// </summary>
        public T tClf<T>(bool flag = false, string content = null, bool cssLineHeight = false) where T : class, VOA.JOH
        {
            var lineMode = (cssLineHeight ? LineHeightOptions.CSSMode : LineHeightOptions.AdobeMode);
            if (typeof(T) == typeof(JOT.cOG))
            {
                var textLayout = new hx4L.Dx4j(new Bx4l.ex4r(lineMode));
                textLayout.AC1F(flag);
                textLayout.kC1g(new global::Geometry.Vector2D(0d, 0d));
                textLayout.bC1v(new global::Quaratia.SizeD(0d, 0d));
                return (T)(object)textLayout;
            }
            if ((typeof(T) == typeof(tOu.ICachedVectorSource)) || (typeof(T) == typeof(HO8.xOa)))
            {
                var textLayout = new kx4C.Dx4T(new Bx4l.ex4r(lineMode));
                textLayout.AC1F(flag);
                textLayout.kC1g(new global::Geometry.Vector2D(0d, 0d));
                textLayout.bC1v(new global::Quaratia.SizeD(0d, 0d));
                // The HO8.xOa type additionally gets qC16(true). The cached vector source type is
                // left without it.
                if ((typeof(T) == typeof(HO8.xOa)))
                {
                    textLayout.AC1F(flag);
                    textLayout.qC16(true);
                }
                return (T)(object)textLayout;
            }
            else
            {
                if ((typeof(T) == typeof(Ufs.MOz)))
                {
                    var textLayout = new kx4C.Dx4T(new Bx4l.ex4r(lineMode));
                    // This layout takes bBga(true) and never calls AC1F, so the flag argument has
                    // no effect for this type.
                    textLayout.bBga(true);
                    textLayout.kC1g(new global::Geometry.Vector2D(0d, 0d));
                    textLayout.bC1v(new global::Quaratia.SizeD(0d, 0d));
                    return (T)(object)textLayout;
                }
                if ((typeof(T) == typeof(nOj.IWindowlessControlHost)))
                {
                    var svgComponent = new global::Controls.WindowlessHostControl(false);
                    svgComponent.WindowlessHost.NsV5(content);
                    return (T)(object)svgComponent;
                }
                // These two types are routed to AppHost.NotImplemented with a default value
                // instead of being created here.
                if ((typeof(T) == typeof(E0O.B00)))
                    return AppRuntime.AppHost.NotImplemented<T>(default(T), 0);
                if ((typeof(T) == typeof(TO7.zOQ)))
                    return AppRuntime.AppHost.NotImplemented<T>(default(T), 0);
                // Any other T throws NotSupportedException, with the type's full name appended to
                // the message.
                throw new NotSupportedException(wxDc.FxDB.bJku(560006) + typeof(T).FullName);
            }
        }

        public nOj.IWindowlessControlHost aClL(EO3.kOV owner = null)
        {
            // The owner is only cast: a non-null owner of another type throws
            // InvalidCastException, and a null owner passes. The new host does not use it.
            _ = (sxLR.dxL6)owner;
            return new global::Controls.WindowlessHostControl(true);
        }

        public FtZ.Mt4 BClK()
        {
            return new DxjF.kxjJ();
        }

        #endregion

        #region Screen Pixel

        public nxAg.NxAU zClo(global::Geometry.Vector2D point)
        {
            var intPtr = oxKq.CxK7.iJWh(IntPtr.Zero);
            // The point is truncated to integers before the pixel is read, and the handle obtained
            // above is released right after.
            var num = xxef.OxeO.zJxR(intPtr, (int)point.X, (int)point.Y);
            oxKq.CxK7.kJWy(IntPtr.Zero, intPtr);
            // Only the three lowest-order bytes of the returned value are passed on. The fourth
            // byte is dropped.
            var bytes = BitConverter.GetBytes(num);
            return nxAg.NxAU.Um7F(bytes[0], bytes[1], bytes[2]);
        }

        #endregion

        #region Clipboard

        public UtL.Wtj NClj(bool empty = false)
        {
            return new Quaratia.Platform.WF.WinFormsImageData(new DataObject());
        }

        #endregion

        #region Image Processing



        /// <summary>
        /// The input image is always disposed, even when the conversion throws, so callers must not
        /// use it after the call.
        /// </summary>
        public ox7b.IImage DClp(ox7b.IImage image)
        {

            try
            {
                return lvt.gvv.MvCV(image);
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }

        public BmV.ImageAsset OptimizeImage(BmV.ImageAsset image)
        {
            var format = image.GetFormat();
            // PNGs go to palette quantization; every other format is resized if needed and
            // re-encoded.
            if (format != Quaratia.Platform.AxImageFormat.Png)
            {
                return OptimizeRenderedImage(image);
            }
            return OptimizePng(image);
        }

        private BmV.ImageAsset OptimizeRenderedImage(BmV.ImageAsset image)
        {
            var originalSize = image.Size;
            var size = image.Size;
            // The width is capped first, keeping the aspect ratio and rounding up. For example,
            // 3000 by 1000 scales by 2048/3000, about 0.683, to 2048 by 682.7, and the ceiling
            // gives 2048 by 683.
            if (size.Width > 2048d)
            {
                size = (originalSize * (2048d / originalSize.Width)).Ceiling();
            }
            // The height cap is applied to the already scaled size. For example, 1000 by 8000
            // keeps its width on the first check, then scales by 0.512 to 512 by 4096.
            if (size.Height > 4096d)
            {
                size = (size * (4096d / size.Height)).Ceiling();
            }
            //
            Stream stream;
            // Only a size change triggers a resize. The resized image is disposed once its stream
            // has been taken.
            if (originalSize != size)
            {
                ox7b.IImage rendered = imageServices.EB4K(image.GetImage(), size);
                try
                {
                    stream = ((txLz.OxLm)rendered).WBa1(0.5f);
                }
                finally
                {
                    if (rendered != null)
                    {
                        rendered.Dispose();
                    }
                }
            }
            else
            {
                var oxLm = (image.GetImage() as txLz.OxLm);
                if (oxLm != null)
                    stream = oxLm.WBa1(0.5f);
                else
                    stream = image.GetImage().GetStream(Quaratia.Platform.AxImageFormat.Jpg, false);
            }
            //
            if (stream.Length < image.Length)
            {
                return new BmV.ImageAsset(stream, wxDc.FxDB.bJku(72610), null, true);
            }
            return BmV.ImageAsset.Empty;
        }

        /// <summary>
        /// Quantizes the PNG to at most 256 colours with libimagequant and writes it again as an
        /// 8-bit indexed PNG. Like OptimizeRenderedImage, the result is kept only when it is
        /// smaller than the source; otherwise, or when quantizing fails, Empty is returned.
        /// </summary>
        private BmV.ImageAsset OptimizePng(BmV.ImageAsset image)
        {
            byte[] rgba;
            int width;
            int height;
            var source = image.GetStream();
            // Rewound because the stream may already have been read, and the Bitmap decodes from
            // the current position.
            source.Seek(0L, SeekOrigin.Begin);
            using (var bitmap = new System.Drawing.Bitmap(source))
            {
                width = bitmap.Width;
                height = bitmap.Height;
                // Locking as 32bpp ARGB makes the bytes four per pixel whatever format the PNG
                // holds, which the row copy below depends on.
                var data = bitmap.LockBits(new System.Drawing.Rectangle(0, 0, width, height), System.Drawing.Imaging.ImageLockMode.ReadOnly, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                try
                {
                    // Rows are copied one by one because the stride may be padded; the pixels
                    // come as BGRA and libimagequant wants RGBA.
                    rgba = new byte[width * height * 4];
                    for (int row = 0; row < height; row++)
                        Marshal.Copy(data.Scan0 + row * data.Stride, rgba, row * width * 4, width * 4);
                    for (int index = 0; index < rgba.Length; index += 4)
                    {
                        byte blue = rgba[index];
                        rgba[index] = rgba[index + 2];
                        rgba[index + 2] = blue;
                    }
                }
                finally
                {
                    bitmap.UnlockBits(data);
                }
            }
            IntPtr attr = liq_attr_create();
            IntPtr liqImage = IntPtr.Zero;
            IntPtr result = IntPtr.Zero;
            try
            {
                // Speed 4 is libimagequant's own default balance of speed and quality.
                liq_set_speed(attr, 4);
                // The RGBA buffer must hold exactly width × height × 4 bytes, as built above.
                liqImage = liq_image_create_rgba(attr, rgba, width, height, 0d);
                result = liq_quantize_image(attr, liqImage);
                // A zero result means quantization failed, and the finally block still frees the
                // image and attributes.
                if (result == IntPtr.Zero)
                    return BmV.ImageAsset.Empty;
                // One palette index per pixel, so the buffer length passed below is width × height
                // bytes.
                var indexed = new byte[width * height];
                if (liq_write_remapped_image(result, liqImage, indexed, (UIntPtr)indexed.Length) != liq_error.LIQ_OK)
                    return BmV.ImageAsset.Empty;
                // The palette is read after remapping, which may refine it.
                var palette = Marshal.PtrToStructure<LiqPalette>(yBsX(result));
                var optimized = EncodeIndexedPng(indexed, palette, width, height);
                if (optimized.Length < image.Length)
                    return optimized;
                return BmV.ImageAsset.Empty;
            }
            finally
            {
                if (result != IntPtr.Zero)
                    liq_result_destroy(result);
                if (liqImage != IntPtr.Zero)
                    liq_image_destroy(liqImage);
                // The attributes are freed last and unconditionally, because they were created
                // before the try.
                liq_attr_destroy(attr);
            }
        }

        #endregion

        #region Application Access

        public void Exit()
        {
            Application.Exit();
        }

		/// <summary>
		/// Joins the user's Documents folder with a name that DT1g derives from a fixed string.
		/// </summary>
		public string WClC() => System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), hVv.VV2.DT1g(wxDc.FxDB.bJku(68528)));

		private static void OpenUrl(object url)
		{
			try
			{
				// The first attempt starts the URL with a fixed prefix through Process.Start. Any
				// failure falls through to the windowless helper process below.
				Process.Start(wxDc.FxDB.bJku(560042) + (string)url);
				return;
			}
            catch
			{
			}
            // The URL is escaped by substring replacement before it goes into the helper's
            // argument string.
            var escaped = ((string)url).Replace(wxDc.FxDB.bJku(32352), wxDc.FxDB.bJku(560076));
            var processStartInfo = new ProcessStartInfo(wxDc.FxDB.bJku(560084), wxDc.FxDB.bJku(560094) + escaped);
			processStartInfo.CreateNoWindow = true;
			Process.Start(processStartInfo);
		}

        public void dClV(string path)
        {
			try
			{
				// Tries the shell first. On failure the path is escaped and handed to a helper
				// process; a Win32Exception there becomes a plain Exception naming the path.
				Process.Start(path);
				return;
			}
			catch
			{
			}
			try
			{
				path = path.Replace(wxDc.FxDB.bJku(32352), wxDc.FxDB.bJku(560076));
				var processStartInfo = new ProcessStartInfo(wxDc.FxDB.bJku(560084), wxDc.FxDB.bJku(560146) + path);
				processStartInfo.CreateNoWindow = true;
				Process.Start(processStartInfo);
			}
			catch (Win32Exception)
			{
				// The new exception is created with a null inner exception, so the Win32 error
				// details are not carried along.
				throw new Exception(wxDc.FxDB.bJku(560168) + path, null);
			}
		}

        public void QCl7(string path = "")
        {
			try
			{
				// With a path, the program starts with that path wrapped in fixed text as its
				// argument; with none, it starts bare.
				if ((global::MelsaVan.StringExtensions.IsNotEmpty(path)))
					Process.Start(wxDc.FxDB.bJku(560180), wxDc.FxDB.bJku(560208) + path + wxDc.FxDB.bJku(38276));
				else
					Process.Start(wxDc.FxDB.bJku(560180));
			}
			catch (Win32Exception e)
			{
				// The wrapping message combines the path, both error codes, the base exception,
				// the target site and the Data collection, and keeps the original as the inner
				// exception.
				throw new Exception(string.Format(wxDc.FxDB.bJku(560230), path, e.ErrorCode, e.NativeErrorCode) + string.Format(wxDc.FxDB.bJku(560368), e.GetBaseException()) + string.Format(wxDc.FxDB.bJku(560412), e.TargetSite) + string.Format(wxDc.FxDB.bJku(560450), e.Data), e);
			}
		}

        public void wClw(string fileName, string arguments)
        {
            var processStartInfo = new ProcessStartInfo
            {
                Arguments = arguments,
                FileName = fileName,
                UseShellExecute = false
            };
            Process.Start(processStartInfo);
		}

        public Disposables.DisposableAction pClX(Quaratia.GarbageCollection.GCLevel level)
        {
            // Only wraps a call to qTKN with the given level in a DisposableAction. Nothing is
            // collected during this method.
            return new Disposables.DisposableAction(new Lg5.Ogg(delegate
            {
                UVw.iVn.qTKN(level);
            }), null);
        }

		public bool WClB(System.IO.FileInfo info)
		{	
			return info.IsReadOnly;
		}

		public System.IO.Stream WClT()
		{
			// A fresh, empty stream on every call; the caller owns and disposes it.
			return new MemoryStream();
		}

        #endregion

        #region Cursor

        public override void ActivateForm(bxT8.rxTa info)
        {
            // No cursor change while a command key is being processed.
            if (isProcessCommandKey)
                return;
            if (info == null)
            {
                Cursor.Current = Cursors.Default;
                return;
            }
            var hWb = info.uWbk();
            //
            switch (hWb)
            {
                case AxCursorType.Default:
                case AxCursorType.Arrow:
                    Cursor.Current = Cursors.Arrow;
                    break;
                case AxCursorType.Cross:
                    Cursor.Current = Cursors.Cross;
                    break;
                case AxCursorType.WaitCursor:
                    Cursor.Current = Cursors.WaitCursor;
                    break;
                case AxCursorType.IBeam:
                    Cursor.Current = Cursors.IBeam;
                    break;
                case AxCursorType.Hand:
                    Cursor.Current = Cursors.Hand;
                    break;
                case AxCursorType.SizeNWSE:
                    Cursor.Current = Cursors.SizeNWSE;
                    break;
                case AxCursorType.SizeNS:
                    Cursor.Current = Cursors.SizeNS;
                    break;
                case AxCursorType.SizeNESW:
                    Cursor.Current = Cursors.SizeNESW;
                    break;
                case AxCursorType.SizeWE:
                    Cursor.Current = Cursors.SizeWE;
                    break;
                case AxCursorType.SizeAll:
                    Cursor.Current = Cursors.SizeAll;
                    break;
                case AxCursorType.HSplit:
                case AxCursorType.VSplit:
                case AxCursorType.Add:
                case AxCursorType.Remove:
                case AxCursorType.Dropper:
                case AxCursorType.Custom:
                    // Non-standard cursors come from the static table keyed by HWb1. A key that
                    // LoadCursors never loaded throws KeyNotFoundException.
                    Cursor.Current = cursors[info.HWb1()];
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Constructor Helpers

        private void LoadCursors()
        {
            // Resources are read from the assembly that defines AppRuntime.AppHost, not from the
            // executing assembly.
            var currentAssembly = Assembly.GetAssembly(typeof(AppRuntime.AppHost));
            var prefix = wxDc.FxDB.bJku(560476);
            foreach (var text in Wgh.zgc.ITqD(Wgh.zgc.bTuF(currentAssembly.GetManifestResourceNames(), x => x.StartsWith(prefix) && x.EndsWith(wxDc.FxDB.bJku(564400)))))
            {
                // Replace removes every occurrence of the prefix, not only the leading one, so the
                // stored key is the remaining resource name.
                var key = text.Replace(prefix, "");
                var cursor = new Cursor(currentAssembly.GetManifestResourceStream(text));
                cursors[key] = cursor;
            }
        }

        #endregion

        #region Snippets

        public string xClA(string name = "")
        {
            // The separator and name are appended only when name is neither null nor empty;
            // otherwise the bare base value is returned.
            return (yV0.hVt.ETKG + (string.IsNullOrEmpty(name) ? "" : (wxDc.FxDB.bJku(22952) + name)));
        }

        public string mClQ()
        {
            return (yV0.hVt.RT1X);
        }

        public string rClM()
        {
            return (yV0.hVt.bT1A);
        }

        public string fCl2()
        {
            return (yV0.hVt.RT1N);
        }

        public string lClR()
        {
            return (yV0.hVt.xT1j);
        }

        #endregion

        #region Browser

        public System.Collections.Generic.Dictionary<Quaratia.Platform.Browser, string> PClq()
        {
            var dictionary = new System.Collections.Generic.Dictionary<Quaratia.Platform.Browser, string>();
            try
            {
                // The second key is tried only when the first is missing. Without either, an empty
                // dictionary is returned.
                var registryKey = Registry.LocalMachine.OpenSubKey(wxDc.FxDB.bJku(560546)) ?? Registry.LocalMachine.OpenSubKey(wxDc.FxDB.bJku(560642));
                if (registryKey == null)
                    return dictionary;
                foreach (var key in registryKey.GetSubKeyNames())
                {
                    var registryKey2 = registryKey.OpenSubKey(key);
                    // Subkeys that cannot be opened give null here and are skipped by the empty
                    // check below.
                    var text = (string)registryKey2?.GetValue(null);
                    if (!string.IsNullOrEmpty(text))
                    {
                        Quaratia.Platform.Browser browser;
                        // Matching is on the lowercased default value, in the order Firefox,
                        // Safari, Chrome. Entries that match none of the three are skipped.
                        if (text.ToLower().Contains(wxDc.FxDB.bJku(560714)))
                            browser = Quaratia.Platform.Browser.Firefox;
                        else if (text.ToLower().Contains(wxDc.FxDB.bJku(560732)))
                            browser = Quaratia.Platform.Browser.Safari;
                        else if (!text.ToLower().Contains(wxDc.FxDB.bJku(560748)))
                            continue;
                        else
                            browser = Quaratia.Platform.Browser.Chrome;
                        // The browser is recorded only when this subkey's default value is
                        // non-empty. A later registry entry for the same browser overwrites an
                        // earlier one.
                        var registryKey3 = registryKey2.OpenSubKey(wxDc.FxDB.bJku(560764));
                        var text2 = (string)registryKey3?.GetValue(null);
                        if ((global::MelsaVan.StringExtensions.IsNotEmpty(text2)))
                            dictionary[browser] = text2;
                    }
                }
                // Edge is probed only when the option value is at least the xBs1 threshold.
                if (((fXY.SXF)AppRuntime.AppHost.Options.cCnU() < kxj2.Sxj9.xBs1))
                    return dictionary;
                if ((Registry.ClassesRoot.OpenSubKey(wxDc.FxDB.bJku(560804)) != null))
                    dictionary[Quaratia.Platform.Browser.Edge] = wxDc.FxDB.bJku(560836);
            }
            catch
            {
            }

            return dictionary;
        }

        public override void OpenInBrowser(string url, Quaratia.Platform.Browser browser)
        {
			if (browser == Quaratia.Platform.Browser.None)
			{
				return;
			}
			// A browser that is not found in the registry falls back to the system default,
			// re-reading the registry on every call.
			if (!AppRuntime.AppHost.Services.PClq().ContainsKey(browser))
			{
				browser = Quaratia.Platform.Browser.Default;
			}
			if (((browser != Quaratia.Platform.Browser.Edge)))
			{
				base.OpenInBrowser(url, browser);
				return;
			}
			// Edge receives only URLs that start with the fixed prefix, through
			// ActivateApplication. Any other URL goes through OpenUrl.
			if (!url.StartsWith(wxDc.FxDB.bJku(560868)))
			{
				OpenUrl(url);
				return;
			}
			uint num;
			// The process id returned through the out parameter is not used.
			new exyV.kxyP.TxDJ().ActivateApplication(
                wxDc.FxDB.bJku(560886), url, exyV.kxyP.ActivateOptions.None, out num);
		}

        public void jCl6()
        {
        }

        #endregion

        #region Screen

        public bool KCl0(gxqi.Qxqy rect)
        {
			gxqi.Qxqy oldRect = rect;
			// Sums the overlap of the rectangle with each screen's working area and divides by the
			// rectangle's own measure. The result is true when more than 95% of it lies on screen,
			// so a window that is 96% visible passes.
			return Wgh.zgc.yT4B(Screen.AllScreens, screen => oldRect.Intersection(mxjo.VxjY.yBsB(screen.WorkingArea)).pWy1()) / oldRect.pWy1() > 0.95;
        }

        public gxqi.Qxqy XClW(global::Geometry.Vector2D point)
        {
            // Screen.FromPoint returns the nearest screen when the point is off every screen, so a
            // working area is always returned.
            return mxjo.VxjY.yBsB(Screen.FromPoint(mxjo.VxjY.DBsw(point)).WorkingArea);
        }



        public double TClg(global::Geometry.Vector2D point, double height, tn0.Vnt view)
        {
            var a2 = (view as cxLw.cxLn);
            float num = (a2 != null) ? Px4R.ControlScaleExtensions.Scale(a2.wBah()) : 1f;
            // The free height below the working area's top, converted to unscaled units. For
            // example, area height 1040, height 240 and scale 1.25 give (1040 - 240) / 1.25 = 640.
            return Math.Round((this.XClW(point).Height - height) / (double)num);
        }

        /// <summary>
        /// Returns the scale of a view that is a cxLn, or 1 for any other view or for null.
        /// </summary>
        public double QClr(tn0.Vnt view)
        {
            var a = (view as cxLw.cxLn);
            float result;
            if (a != null)
            {
                result = (Px4R.ControlScaleExtensions.Scale(a.wBah()));
            }
            else
            {
                result = (1f);
            }
            return result;
        }

        #endregion

        #region Compatibility

        public Exception sClv(Exception exception)
        {
            var ioException = exception as IOException;
            if (ioException == null)
            {
                return (exception);
            }
            // Exceptions on systems older than version 6.0 are returned unchanged.
            if (Environment.OSVersion.Version < new Version(6, 0, 0, 0))
                return exception;
            //
            string text;
            int num;
            int num2;
            var list = Oxyl.pxyr.VBjT(ioException, out text, out num, out num2);
            // If VBjT produces no text, the original exception is returned; otherwise it is
            // wrapped together with the extracted list, text and numbers.
            if (Wgh.zgc.IsEmpty(text))
                return (exception);

            return new DUT.sUG(ioException, list, text, num, num2);
        }

        public void kClP(System.Net.Sockets.TcpListener tcpListener)
        {
            // NAT traversal is switched off only when the option value reaches the QBsg threshold.
            if ((fXY.SXF)AppRuntime.AppHost.Options.cCnU() >= kxj2.Sxj9.QBsg)
            {
                tcpListener.AllowNatTraversal(false);
            }
        }
        #endregion

        #region Multi-platform Operations

        public char KClD(AxKeys key)
        {
            int num = DNa.wNu.UTD3(key);
            char result = ' ';
            var array = new byte[256];
            QBmM(array);
            // Clears Control (17) and Alt (18) in the copied key state, so ToUnicode returns the
            // plain character instead of a control code or an AltGr result.
            array[17] = 0;
            array[18] = 0;
            var num2 = fBmy((uint)num, MapType.MAPVK_VK_TO_VSC);
            System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder(2);
            // ToUnicode returns -1 for a dead key and 0 when there is no translation. Both keep
            // the space default, and otherwise the first UTF-16 unit is returned.
            switch (CBmh((uint)num, num2, array, stringBuilder, stringBuilder.Capacity, 0u))
            {
                case -1:
                case 0:
                    break;
                default:
                    result = stringBuilder[0];
                    break;
            }
            return result;
        }

        public override System.IO.Stream PrepareStreamForImage(System.IO.Stream source, AxImageFormat sourceFormat, global::Quaratia.SizeD size, AxImageFormat targetFormat)
        {
            if (sourceFormat != Quaratia.Platform.AxImageFormat.Svg || targetFormat != Quaratia.Platform.AxImageFormat.Png)
                throw new NotSupportedException(string.Format(wxDc.FxDB.bJku(560992), sourceFormat, targetFormat));
            var width = 0;
            var height = 0;
            // Requested sizes are truncated and raised to at least 2, so 1.5 by 100.7 becomes 2 by
            // 100. An empty size leaves both at 0.
            if (!size.IsEmpty())
            {
                width = (int)global::Shared.Numerics.NumberExtensions.Max(size.Width, 2d);
                height = (int)global::Shared.Numerics.NumberExtensions.Max(size.Height, 2d);
            }
            var magickReadSettings = new MagickReadSettings
            {
                Width = (uint)width,
                Height = (uint)height
            };
            var memoryStream = new MemoryStream();
            // The source is rewound before reading. The returned stream is rewound too, and the
            // caller owns it.
            source.Seek(0L, SeekOrigin.Begin);
            using (var magickImage = new ImageMagick.MagickImage(source, magickReadSettings))
            {
                magickImage.Format = ImageMagick.MagickFormat.Png;
                magickImage.Write(memoryStream);
            }
            memoryStream.Seek(0L, SeekOrigin.Begin);
            return memoryStream;
        }

        public pxAF.gxAJ wCl4(string name, double size)
        {
            return new pxAF.gxAJ(name, size);
        }
        #endregion

        #region Suite Management

        public bool RCta()
        {
            // Among processes named after the entry assembly's file, AT4a picks one by start time.
            // The method returns true only if that process is this one.
            var process = Wgh.zgc.AT4a(Process.GetProcessesByName(Path.GetFileNameWithoutExtension(Assembly.GetEntryAssembly().Location)), x => x.StartTime);
            return (Process.GetCurrentProcess().Id == process.Id);
        }
        #endregion

        #region Window

        public void oCls()
        {
            // Does nothing unless the message box invoker is a Form.
            if (!(AppRuntime.AppHost.MessageBoxInvoker is Form form))
            {
                return;
            }
            form.Activate();
        }
        #endregion

        #region Interface

        /// <summary>
        /// These explicit interface members only forward to the popup handling of the
        /// PopupHandlerBackend base class.
        /// </summary>
        GnV.JnP PtI.Ft1.UCtY(tn0.Vnt view)
        {
            return GetPopupParentFromControlHost(view);
        }

        void PtI.Ft1.xCti(nfA.afH info, global::Geometry.Vector2D location, tn0.Vnt view)
        {
            AddPopup(info, location, view);
        }

        void PtI.Ft1.zCte(tn0.Vnt view)
        {
            RemovePopup(view);
        }

        global::Geometry.Vector2D PtI.Ft1.tCtn(nfA.afH info)
        {
            return GetPopupWindowLocation(info);
        }

        void PtI.Ft1.pCtH(bxT8.rxTa info, bool value)
        {
            ActivatePopupForm(info, value);
        }

        void PtI.Ft1.MCtb(bxT8.rxTa info)
        {
            ActivateFormUnflagged(info);
        }

        #endregion
    }
}
