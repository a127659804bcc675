/*
 * Builds and hands out the command objects of one jxTz instance. The constructor first creates the
 * lookup collections. It then builds each command with TWHM (a name plus an optional state and
 * display arguments) or with hWHt (a name plus key combinations) and stores it in a backing field.
 * FxDB.bJku(n) supplies each string argument from a number. Properties and getter methods return
 * the stored commands, and most setters are private. After the commands built directly in the
 * constructor, a fixed series of initializer methods builds the remaining groups, such as the file
 * commands in sW9Y and the ones in mW96.
 */
using System;
using System.Collections.Generic;
using Quaratia;
using Quaratia.Constants;
using Quaratia.Platform.Component.Commands;
using MelsaVan.Commands;
using hVv;
using ixT2;
using sPO;
using uxTo;
using UxTF;
using VxDz;
using wxDc;

namespace uxCs
{
    public partial class jxTz
    {
        /// <summary>
        /// OpenDocument and the other expression-bodied properties only return the field the
        /// constructor assigned. They have no setter, so code outside jxTz cannot replace these
        /// commands.
        /// </summary>
        public jxTc.fxTB OpenDocument => FWNj;
        public jxTc.fxTB ToggleLeftToolboxes => tWNL;

        public jxTc.fxTB ToggleRightToolboxes => sWNz;

        public jxTc.fxTB ViewOptions => JWSw;

        public jxTc.fxTB ShowAnnotationsEditor => iWSt;

        /// <summary>
        /// Returns UWSh, the command built from FxDB.bJku(547332) in the constructor. Unlike its
        /// neighbours, it is exposed as a method rather than a property.
        /// </summary>
        public jxTc.fxTB PWH1()
        {
            return UWSh;
        }

        public jxTc.fxTB ShowStyleEditor => gWSM;

        public jxTc.fxTB ShowPageNotesEditor => UWSy;

        public jxTc.fxTB ShowPageInteractionsEditor => tWST;

        public jxTc.fxTB ShowPageStyleEditor => NWS0;

        public jxTc.fxTB ShowRepeaterDatasetEditor => RWSv;

        public jxTc.fxTB ShowRepeaterInteractionsEditor => nWSs;

        public jxTc.fxTB ShowRepeaterStyleEditor => yWSm;

        public jxTc.fxTB FocusLocAndSizeEditor => WWSW;

        public jxTz()
        {
            txDm.oWct5B();
            // The name-keyed LPv and the three AxKeys-keyed dictionaries are created empty before
            // the first command is built.
            bWN2 = new LPv<String, jxTc.fxTB>();
            AWY2 = new Dictionary<AxKeys, jxTc.fxTB>();
            nWYf = new Dictionary<AxKeys, jxTc.fxTB>();
            TWY5 = new Dictionary<AxKeys, jxTc.fxTB>();
            syncOuterObject = TWHM(FxDB.bJku(546672));

            updateEditors = TWHM(FxDB.bJku(546706));

            // After the name, hWHt takes a key combination and then four slots, which are null
            // here. FileNew in sW9Y fills those slots with two VV2.DT1g results, an empty string
            // and a bJku string. Any further key combinations come after them. Here two follow, a
            // Control form and a MacControl form, both with U and Back.
            closeOuterObject = hWHt(FxDB.bJku(546736), AxKeys.Control | AxKeys.U | AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.LineFeed | AxKeys.Capital, null, null, null, null, AxKeys.Control | AxKeys.U | AxKeys.Back, AxKeys.MacControl | AxKeys.U | AxKeys.Back);

            // One trailing combination follows, the MacControl form of the Control|Shift|U|Back
            // combination given first.
            closeAllTabs = hWHt(FxDB.bJku(546772), AxKeys.Control | AxKeys.Shift | AxKeys.U | AxKeys.Back, null, null, null, null, AxKeys.MacControl | AxKeys.Alt | AxKeys.Shift | AxKeys.U | AxKeys.Back);

            setCurrentNotesView = TWHM(FxDB.bJku(546800), new MelsaVan.Commands.Command(CommandType.StaticText));

            // nextOuterObject and previousOuterObject differ only by Shift, in both their Control
            // and MacControl forms.
            nextOuterObject = hWHt(FxDB.bJku(546842), AxKeys.Control | AxKeys.Cancel | AxKeys.Back, null, null, null, null, AxKeys.MacControl | AxKeys.Cancel | AxKeys.Back);

            previousOuterObject = hWHt(FxDB.bJku(546876), AxKeys.Control | AxKeys.Cancel | AxKeys.Shift | AxKeys.Back, null, null, null, null, AxKeys.MacControl | AxKeys.Cancel | AxKeys.Shift | AxKeys.Back);

            nextOuterObjectVisibleOrder = hWHt(FxDB.bJku(546918), AxKeys.Control | AxKeys.Alt | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Cancel, null, null, null, null, AxKeys.MacControl | AxKeys.Alt | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Cancel);

            previousOuterObjectVisibleOrder = hWHt(FxDB.bJku(546976), AxKeys.Control | AxKeys.Alt | AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Cancel | AxKeys.Back, null, null, null, null, AxKeys.MacControl | AxKeys.Alt | AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Cancel | AxKeys.Back);

            printSetup = TWHM(FxDB.bJku(547042));

            printOuterObject = TWHM(FxDB.bJku(21974));

            // printDocument takes its shortcut (Control with P) inside an NxTY state object,
            // together with a null and an empty shortcut array, rather than as hWHt key flags.
            printDocument = TWHM(FxDB.bJku(22466), new NxTY(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.Control, AxKeys.P), null, new MelsaVan.Commands.Shortcuts.CommandShortcut[0]));

            exportToImageOuterObject = TWHM(FxDB.bJku(22010));

            exportToImageDocument = TWHM(FxDB.bJku(22548));

            FWNj = TWHM(FxDB.bJku(547066), new yxTJ());

            // tWNL and sWNz use the same NxTY shape with ControlAlt. They differ in the Oem key,
            // in the numbers for the two VV2.DT1g slots and in the last string.
            tWNL = TWHM(FxDB.bJku(547094), new NxTY(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.ControlAlt, AxKeys.Oem4), null, new MelsaVan.Commands.Shortcuts.CommandShortcut[0]), VV2.DT1g(FxDB.bJku(547136)), "", VV2.DT1g(FxDB.bJku(63084)), FxDB.bJku(381320));

            sWNz = TWHM(FxDB.bJku(547174), new NxTY(new MelsaVan.Commands.Shortcuts.CommandShortcut(AxKeys.ControlAlt, AxKeys.Oem6), null, new MelsaVan.Commands.Shortcuts.CommandShortcut[0]), VV2.DT1g(FxDB.bJku(547218)), "", VV2.DT1g(FxDB.bJku(63054)), FxDB.bJku(381344));

            // CommandCheckbox(false) gives this command a state object built with false, unlike the plain
            // commands above that take no state argument.
            JWSw = TWHM(FxDB.bJku(547258), new MelsaVan.Commands.Controls.CommandCheckbox(false), VV2.DT1g(FxDB.bJku(246840)), "", VV2.DT1g(FxDB.bJku(246840)), FxDB.bJku(381344));

            iWSt = TWHM(FxDB.bJku(547286));

            UWSh = TWHM(FxDB.bJku(547332));

            gWSM = TWHM(FxDB.bJku(547382));

            UWSy = TWHM(FxDB.bJku(547416));

            tWST = TWHM(FxDB.bJku(547458));

            NWS0 = TWHM(FxDB.bJku(547514));

            RWSv = TWHM(FxDB.bJku(547556));

            nWSs = TWHM(FxDB.bJku(547610));

            yWSm = TWHM(FxDB.bJku(547674));

            // FocusLocAndSizeEditor gets a single key combination and no MacControl form, unlike
            // the tab navigation commands above.
            WWSW = hWHt(FxDB.bJku(547724), AxKeys.Control | AxKeys.LineFeed | AxKeys.ImeAccept | AxKeys.Cancel | AxKeys.Back | AxKeys.Delete, null, null, null, null);

            // When lW5L() returns null, a command with a vxT9(false) state is built and passed to
            // FW5z. A non-null result is kept as it is. BWet and TWeh below follow the same rule.
            if (lW5L() == null)
            {
                FW5z(TWHM(FxDB.bJku(547770), new vxT9(false)));
            }
            if (BWet() == null)
            {
                TWeh(TWHM(FxDB.bJku(547818), new vxT9(false)));
            }
            // The group initializers run after every command above exists. sW9Y fills the File
            // properties and Preferences, and mW96 fills the fields behind oWFm, pWFJ, FWF4 and
            // the static CWFx.
            sW9Y();
            InitializeTextAlignCommands();
            uW9L();
            fWHw();
            uW9X();
            VW9A();
            UW9j();
            mW96();
            InitializeArrangeCommands();
        }

        /// <summary>
        /// The setter is private, like most of the file properties, so only code inside jxTz, such
        /// as sW9Y, assigns these commands.
        /// </summary>
        public jxTc.fxTB FileNew
        {
            get => yWSB;
            private set
            {
                yWSB = value;
            }
        }
        public jxTc.fxTB FileOpen
        {
            get => OWSJ;
            private set
            {
                OWSJ = value;
            }
        }
        public jxTc.fxTB FileSave
        {
            get => GWSu;
            private set
            {
                GWSu = value;
            }
        }
        public jxTc.fxTB FileSaveAs
        {
            get => UWSq;
            private set
            {
                UWSq = value;
            }
        }
        public jxTc.fxTB FileConvertToCurrentVersion
        {
            get => OWS4;
            private set
            {
                OWS4 = value;
            }
        }
        /// <summary>
        /// This setter is public, unlike the other file properties, so code outside jxTz can
        /// replace the list command that sW9Y builds.
        /// </summary>
        public jxTc.fxTB FileRecent
        {
            get => IWSO;
            set
            {
                IWSO = value;
            }
        }
        public jxTc.fxTB FileClearRecent
        {
            get => NWSR;
            private set
            {
                NWSR = value;
            }
        }
        public jxTc.fxTB FileNewTeamProject
        {
            get => hWSx;
            private set
            {
                hWSx = value;
            }
        }
        public jxTc.fxTB FileNewTeamLibrary
        {
            get => cWSa;
            private set
            {
                cWSa = value;
            }
        }
        public jxTc.fxTB FileGetTeamProject
        {
            get => HWSi;
            private set
            {
                HWSi = value;
            }
        }
        public jxTc.fxTB FileExportTeamProject
        {
            get => lWSg;
            private set
            {
                lWSg = value;
            }
        }
        public jxTc.fxTB FileNewWidgetLibrary
        {
            get => PWSP;
            private set
            {
                PWSP = value;
            }
        }
        public jxTc.fxTB FileImport
        {
            get => uWSk;
            private set
            {
                uWSk = value;
            }
        }
        public jxTc.fxTB FileExport
        {
            get => RWS3;
            private set
            {
                RWS3 = value;
            }
        }
        public jxTc.fxTB FileAutoSave
        {
            get => uWS1;
            private set
            {
                uWS1 = value;
            }
        }
        public jxTc.fxTB FileRecover
        {
            get => xWSK;
            private set
            {
                xWSK = value;
            }
        }
        public jxTc.fxTB FileExit
        {
            get => cWSQ;
            private set
            {
                cWSQ = value;
            }
        }
        public jxTc.fxTB Preferences
        {
            get => cWSG;
            private set
            {
                cWSG = value;
            }
        }
        /// <summary>
        /// Because sW9Y is public, calling it again after construction builds a new command for
        /// every File property and for Preferences and replaces the old ones. New, Open, Save,
        /// SaveAs, Exit and Preferences get key combinations through hWHt, and the others get none.
        /// </summary>
        public void sW9Y()
        {
            // FileNew, FileOpen and FileSave fill all four display slots, and both VV2.DT1g calls
            // in each use the same number.
            FileNew = hWHt(FxDB.bJku(21032), AxKeys.Control | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Cancel, VV2.DT1g(FxDB.bJku(20938)), "", VV2.DT1g(FxDB.bJku(20938)), FxDB.bJku(374166));
            FileOpen = hWHt(FxDB.bJku(21050), AxKeys.Control | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Back, VV2.DT1g(FxDB.bJku(20948)), "", VV2.DT1g(FxDB.bJku(20948)), FxDB.bJku(374088));
            FileSave = hWHt(FxDB.bJku(21070), AxKeys.Control | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Back | AxKeys.LineFeed, VV2.DT1g(FxDB.bJku(20960)), "", VV2.DT1g(FxDB.bJku(20960)), FxDB.bJku(374134));
            // FileSaveAs uses FileSave's key combination plus Shift and leaves the display slots
            // unset.
            FileSaveAs = hWHt(FxDB.bJku(547862), AxKeys.Control | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Back | AxKeys.LineFeed | AxKeys.Shift);
            FileConvertToCurrentVersion = TWHM(FxDB.bJku(547886));

            // A list command, as the recent-file handlers (tHQ.iHA.LKg and OnOpenRecent, and
            // builds A and B's twins) read it: unsorted, so the newest file stays first.
            FileRecent = TWHM(FxDB.bJku(21950), new ListControls.ListControl(Quaratia.Platform.Component.Commands.ListStyle.List, new string[0], 0, false, Quaratia.Platform.Component.Commands.CommandType.List));

            FileClearRecent = TWHM(FxDB.bJku(547944));

            FileNewTeamProject = TWHM(FxDB.bJku(547978));

            FileNewTeamLibrary = TWHM(FxDB.bJku(548018));

            FileGetTeamProject = TWHM(FxDB.bJku(548058));


            FileExportTeamProject = TWHM(FxDB.bJku(548098));

            FileNewWidgetLibrary = TWHM(FxDB.bJku(548144));

            FileImport = TWHM(FxDB.bJku(548188));

            FileExport = TWHM(FxDB.bJku(548212));

            FileAutoSave = TWHM(FxDB.bJku(548236));

            FileRecover = TWHM(FxDB.bJku(548264));

            FileExit = hWHt(FxDB.bJku(548290), AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.U | AxKeys.Alt);

            // Preferences is bound to the single key F9.
            Preferences = hWHt(FxDB.bJku(26254), AxKeys.F9);

        }

        public jxTc.fxTB oWFm()
        {
            return SWSE;
        }
        private void GWFW(jxTc.fxTB value)
        {
            SWSE = value;
        }
        public jxTc.fxTB pWFJ()
        {
            return aWSI;
        }
        private void QWFu(jxTc.fxTB value)
        {
            aWSI = value;
        }
        public jxTc.fxTB FWF4()
        {
            return wWSl;
        }
        private void HWFO(jxTc.fxTB value)
        {
            wWSl = value;
        }
        /// <summary>
        /// Reads the static AWSZ, which all jxTz instances share, so every instance gets the same
        /// command back.
        /// </summary>
        public static jxTc.fxTB CWFx()
        {
            return AWSZ;
        }
        /// <summary>
        /// Takes an object and casts it. A value of another type throws InvalidCastException, and
        /// null is stored as null.
        /// </summary>
        private static void RWFa(object value)
        {
            AWSZ = (jxTc.fxTB)value;
        }
        /// <summary>
        /// SWSE and aWSI get a new command on every call, but AWSZ is built only while CWFx()
        /// returns null. After the first jxTz stores it, later instances keep that same static
        /// command. wWSl's command is built without a state argument.
        /// </summary>
        private void mW96()
        {
            GWFW(TWHM(FxDB.bJku(548310), new vxT9(false)));

            if (CWFx() == null)
            {
                RWFa(TWHM(FxDB.bJku(548338), new vxT9(false)));
            }

            QWFu(TWHM(FxDB.bJku(548360), new vxT9(false)));

            HWFO(TWHM(FxDB.bJku(548390)));

        }

        /// <summary>
        /// AlignTextLeft and AlignTextCenter have private setters, so only code inside jxTz assigns
        /// their commands.
        /// </summary>
        public jxTc.fxTB AlignTextLeft
        {
            get => FWSC;
            private set
            {
                FWSC = value;
            }
        }
        public jxTc.fxTB AlignTextCenter
        {
            get => KWSb;
            private set
            {
                KWSb = value;
            }
        }
    }
}
