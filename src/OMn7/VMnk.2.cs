/*
 * Builds and exposes a set of RMfD command objects, each kept in a backing field and read through
 * a property or a getter method. The initializer methods dMnD, mMnC and FMnR fill those fields.
 * Commands with a key combination come from AddShortcutCommand and the rest come from aMex. Every
 * call gets its first string argument by numeric id through ELQe.ULf1. One command lives in a
 * static field, so all instances share it, and it is built only by an mMnC call that finds it
 * null. Readers get whatever a backing field holds until the matching initializer has run, so
 * those methods must run before the commands are used.
 */
using AIVB;
using CheckCommands;
using HMfC;
using CommandModel.Shortcuts;
using lLQ0;
using Quaratia.Constants;

namespace OMn7
{
    public partial class VMnk
    {
        /// <summary>
        /// These expression-bodied read-only accessors return the backing field as it is at each
        /// read. They have no setter, so the field has to be assigned somewhere else in the class.
        /// </summary>
        public RMfD OpenDocument => yMl4;

        public RMfD ToggleLeftToolboxes => QMl8;

        public RMfD ToggleRightToolboxes => lMlJ;

        public RMfD ViewOptions => MMl2;

        public RMfD ShowAnnotationsEditor => qMlp;

        /// <summary>
        /// This one is a method rather than a property, but like its neighbours it just returns the
        /// field's current value.
        /// </summary>
        public RMfD nMei() => aMlz;

        public RMfD ShowStyleEditor => uMax;

        public RMfD ShowPageNotesEditor => IMar;

        public RMfD ShowPageInteractionsEditor => uMag;

        public RMfD ShowPageStyleEditor => lMaN;

        public RMfD ShowRepeaterDatasetEditor => IMac;

        public RMfD ShowRepeaterInteractionsEditor => uMaV;

        public RMfD ShowRepeaterStyleEditor => bMaI;

        public RMfD FocusLocAndSizeEditor => bMay;

        /// <summary>
        /// The File commands below have private setters, so only this class can replace them, and
        /// dMnD does so.
        /// </summary>
        public RMfD FileNew
        {
            get => XMa1;
            private set => XMa1 = value;
        }

        public RMfD FileOpen
        {
            get => XMaU;
            private set => XMaU = value;
        }

        public RMfD FileSave
        {
            get => WMaO;
            private set => WMaO = value;
        }

        public RMfD FileSaveAs
        {
            get => mMaA;
            private set => mMaA = value;
        }

        public RMfD FileConvertToCurrentVersion
        {
            get => gMaM;
            private set => gMaM = value;
        }

        /// <summary>
        /// Unlike its neighbours, this setter is public, so outside code can swap this command
        /// after dMnD has set it.
        /// </summary>
        public RMfD FileRecent
        {
            get => AMaq;
            set => AMaq = value;
        }

        public RMfD FileClearRecent
        {
            get => JMaL;
            private set => JMaL = value;
        }

        public RMfD FileNewTeamProject
        {
            get => GMaF;
            private set => GMaF = value;
        }

        public RMfD FileNewTeamLibrary
        {
            get => IMas;
            private set => IMas = value;
        }

        public RMfD FileGetTeamProject
        {
            get => tMa9;
            private set => tMa9 = value;
        }

        public RMfD FileExportTeamProject
        {
            get => jMaH;
            private set => jMaH = value;
        }

        public RMfD FileNewWidgetLibrary
        {
            get => WMaT;
            private set => WMaT = value;
        }

        public RMfD FileImport
        {
            get => cMaj;
            private set => cMaj = value;
        }

        public RMfD FileExport
        {
            get => XMab;
            private set => XMab = value;
        }

        public RMfD FileAutoSave
        {
            get => nMai;
            private set => nMai = value;
        }

        public RMfD FileRecover
        {
            get => jMaB;
            private set => jMaB = value;
        }

        public RMfD FileExit
        {
            get => VMaY;
            private set => VMaY = value;
        }

        public RMfD Preferences
        {
            get => pMa3;
            private set => pMa3 = value;
        }

        public void dMnD()
        {
            // Each call stores a newly created command. The key argument ORs several AxKeys flags
            // into one combination, and every call passes an empty trailing AxKeys array. The
            // first three also pass sIVi.UIVh of a single id twice, with an empty string between.
            FileNew = AddShortcutCommand(ELQe.ULf1(20086), AxKeys.Cancel | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, sIVi.UIVh(ELQe.ULf1(19992)), "", sIVi.UIVh(ELQe.ULf1(19992)), ELQe.ULf1(382344), new AxKeys[]{});
            FileOpen = AddShortcutCommand(ELQe.ULf1(20104), AxKeys.Back | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, sIVi.UIVh(ELQe.ULf1(20002)), "", sIVi.UIVh(ELQe.ULf1(20002)), ELQe.ULf1(382266), new AxKeys[]{});
            FileSave = AddShortcutCommand(ELQe.ULf1(20124), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, sIVi.UIVh(ELQe.ULf1(20014)), "", sIVi.UIVh(ELQe.ULf1(20014)), ELQe.ULf1(382312), new AxKeys[]{});
            // This uses the same flag set as FileSave plus AxKeys.Shift, so the two combinations
            // differ only by that modifier. All four string arguments here are null.
            FileSaveAs = AddShortcutCommand(ELQe.ULf1(535964), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control, null, null, null, null, new AxKeys[]{});
            // These commands get no key combination, because aMex receives only the string and
            // five nulls.
            FileConvertToCurrentVersion = aMex(ELQe.ULf1(535988), null, null, null, null, null);
            FileRecent = aMex(ELQe.ULf1(21004), null, null, null, null, null);
            FileClearRecent = aMex(ELQe.ULf1(536046), null, null, null, null, null);
            FileNewTeamProject = aMex(ELQe.ULf1(536080), null, null, null, null, null);
            FileNewTeamLibrary = aMex(ELQe.ULf1(536120), null, null, null, null, null);
            FileGetTeamProject = aMex(ELQe.ULf1(536160), null, null, null, null, null);
            FileExportTeamProject = aMex(ELQe.ULf1(536200), null, null, null, null, null);
            FileNewWidgetLibrary = aMex(ELQe.ULf1(536246), null, null, null, null, null);
            FileImport = aMex(ELQe.ULf1(536290), null, null, null, null, null);
            FileExport = aMex(ELQe.ULf1(536314), null, null, null, null, null);
            FileAutoSave = aMex(ELQe.ULf1(536338), null, null, null, null, null);
            FileRecover = aMex(ELQe.ULf1(536366), null, null, null, null, null);
            // Alt is the modifier flag combined here, and Control is not included.
            FileExit = AddShortcutCommand(ELQe.ULf1(536392), AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.U | AxKeys.Alt, null, null, null, null, new AxKeys[]{});
            // This is a single flag, with no modifier combined in.
            Preferences = AddShortcutCommand(ELQe.ULf1(25130), AxKeys.F9, null, null, null, null, new AxKeys[]{});
        }

        /// <summary>
        /// These are getter and private setter methods used instead of a property. mMnC can assign
        /// through them, while outside code can only read.
        /// </summary>
        public RMfD pM0I() => FMaG;

        private void uM0y(RMfD value)
        {
            FMaG = value;
        }

        public RMfD BM0U() => kMaE;

        private void xM0O(RMfD value)
        {
            kMaE = value;
        }

        public RMfD kM0M() => mMaw;

        private void JM0q(RMfD value)
        {
            mMaw = value;
        }

        /// <summary>
        /// Because it is static, this value is shared by every instance of VMnk.
        /// </summary>
        public static RMfD LM0F() => fMat;

        /// <summary>
        /// The parameter is object and is cast, so a value that is not an RMfD throws
        /// InvalidCastException. Null passes the cast and clears the shared command.
        /// </summary>
        private static void HM0s(object value)
        {
            fMat = (RMfD)value;
        }

        /// <summary>
        /// Each call creates three new instance commands. The shared static command is created only
        /// while LM0F() still returns null, so later instances keep the first one's command. Three
        /// commands get a CheckCommand built with false, two nulls and no shortcuts, and the last
        /// gets null in that slot.
        /// </summary>
        private void mMnC()
        {
            uM0y(aMex(ELQe.ULf1(536412), new CheckCommand(false, null, null, new CommandShortcut[]{}), null, null, null, null));
            if (LM0F() == null)
            {
                HM0s(aMex(ELQe.ULf1(536440), new CheckCommand(false, null, null, new CommandShortcut[]{}), null, null, null, null));
            }
            xM0O(aMex(ELQe.ULf1(536462), new CheckCommand(false, null, null, new CommandShortcut[]{}), null, null, null, null));
            JM0q(aMex(ELQe.ULf1(536492), null, null, null, null, null));
        }

        public RMfD AlignTextLeft
        {
            get => cMad;
            private set => cMad = value;
        }

        public RMfD AlignTextCenter
        {
            get => wMam;
            private set => wMam = value;
        }

        public RMfD AlignTextRight
        {
            get => QMah;
            private set => QMah = value;
        }

        /// <summary>
        /// All three combinations include both Shift and Control and differ only in their remaining
        /// flags.
        /// </summary>
        private void FMnR()
        {
            AlignTextLeft = AddShortcutCommand(ELQe.ULf1(536530), AxKeys.Cancel | AxKeys.Back | AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control, null, null, null, null, new AxKeys[]{});
            AlignTextCenter = AddShortcutCommand(ELQe.ULf1(536560), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Shift | AxKeys.Control, null, null, null, null, new AxKeys[]{});
            AlignTextRight = AddShortcutCommand(ELQe.ULf1(536594), AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control, null, null, null, null, new AxKeys[]{});
        }

        /// <summary>
        /// These commands have private setters, and none is assigned in this code, so each reads
        /// whatever its field holds.
        /// </summary>
        public RMfD BringToFront
        {
            get => LMao;
            private set => LMao = value;
        }

        public RMfD SendToBack
        {
            get => wMaQ;
            private set => wMaQ = value;
        }

        public RMfD BringForward
        {
            get => LMaf;
            private set => LMaf = value;
        }

        public RMfD SendBackward
        {
            get => bMav;
            private set => bMav = value;
        }

        public RMfD Group
        {
            get => QMan;
            private set => QMan = value;
        }

        public RMfD Ungroup
        {
            get => FMae;
            private set => FMae = value;
        }

        public RMfD AlignWidgetsOption
        {
            get => lMa0;
            private set => lMa0 = value;
        }

        /// <summary>
        /// This follows the same getter and private setter pattern as pM0I and uM0y.
        /// </summary>
        public RMfD sM0e() => gMaW;

        private void NM00(RMfD value)
        {
            gMaW = value;
        }

        public RMfD bM0X() => bMaX;

        private void LM0Z(RMfD value)
        {
            bMaX = value;
        }
    }
}
