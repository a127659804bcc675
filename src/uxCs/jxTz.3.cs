/*
 * Creates and holds the command objects for help, for team and version-control actions, and for
 * the edit group: undo, clipboard, selection and search. Each group has an initializer (uW9X,
 * VW9A, UW9j), and each initializer asks one of two factories on this class for a jxTc.fxTB per
 * command and stores it through the matching property. hWHt is called when a command gets a
 * primary AxKeys combination plus an array of alternate combinations, and TWHM when it gets none;
 * both take the command's name from FxDB.bJku. The properties only read and write backing fields,
 * so a command holds a factory result only after its group's initializer has run. Running an
 * initializer again overwrites the stored commands with whatever the factories return.
 */
using Quaratia.Constants;
using hVv;
using kmJ;
using System;
using System.Windows.Forms;
using wxDc;
namespace uxCs
{
  public partial class  jxTz 
  {
        /// <summary>
        /// Fills the help group; the first command goes through hWHt and gets a key, and every
        /// later one goes through TWHM with all optional arguments null.
        /// </summary>
        public void  uW9X()
        {
                // Help passes AxKeys.F1 as its only key and Array.Empty rather than null for the
                // alternates, so the factory receives an empty array of extra shortcuts.
                Help = hWHt(FxDB.bJku(186688), AxKeys.F1, null, null, null, null, Array.Empty<AxKeys>());
                // From here on each command is created without any key; only the FxDB.bJku
                // argument changes from line to line.
                Search = TWHM(FxDB.bJku(36116), null, null, null, null, null);
                Tutorials = TWHM(FxDB.bJku(549564), null, null, null, null, null);
                Videos = TWHM(FxDB.bJku(549586), null, null, null, null, null);
                Forum = TWHM(FxDB.bJku(144116), null, null, null, null, null);
                GettingStarted = TWHM(FxDB.bJku(549602), null, null, null, null, null);
                SubmitFeedback = TWHM(FxDB.bJku(549634), null, null, null, null, null);
                ManageLicenseKey = TWHM(FxDB.bJku(549666), null, null, null, null, null);
                StartEnterpriseTrial = TWHM(FxDB.bJku(549702), null, null, null, null, null);
                AboutUbiquity = TWHM(FxDB.bJku(549746), null, null, null, null, null);
                StartDialog = TWHM(FxDB.bJku(549776), null, null, null, null, null);
                ThanksDialog = TWHM(FxDB.bJku(549802), null, null, null, null, null);
                CheckForUpdate = TWHM(FxDB.bJku(7472), null, null, null, null, null);
        } 

            /// <summary>
            /// Reads and writes the backing field directly, with no checks; the private setter
            /// means only code in this class, such as VW9A, can replace the command.
            /// </summary>
            public  jxTc.fxTB AddTeamProject
    {
        get
        {
                    return  this.oWnM;
                }private set
        {
                    oWnM = value;
                }
    } 

            public  jxTc.fxTB GetTeamProject
    {
        get
        {
                    return  this.nWny;
                }private set
        {
                    nWny = value;
                }
    } 

            public  jxTc.fxTB UpdateTeamProject
    {
        get
        {
                    return  this.gWnT;
                }private set
        {
                    gWnT = value;
                }
    } 

            public  jxTc.fxTB CommitTeamProject
    {
        get
        {
                    return  this.bWn0;
                }private set
        {
                    bWn0 = value;
                }
    } 

            public  jxTc.fxTB CheckInTeamProject
    {
        get
        {
                    return  this.cWnv;
                }private set
        {
                    cWnv = value;
                }
    } 

            /// <summary>
            /// The setter is public, unlike the other team properties, so code outside the class
            /// can replace this command after VW9A has stored it; a later call to VW9A overwrites
            /// that replacement.
            /// </summary>
            public  jxTc.fxTB CheckOutTeamProject
    {
        get
        {
                    return  this.oWns;
                }set
        {
                    oWns = value;
                }
    } 

            public  jxTc.fxTB UndoCheckOutTeamProject
    {
        get
        {
                    return  this.QWnm;
                }private set
        {
                    QWnm = value;
                }
    } 

            /// <summary>
            /// The OuterObject commands follow the same pattern as the TeamProject ones but use
            /// their own fields and get their own FxDB.bJku values in VW9A, so changing one does
            /// not affect its counterpart.
            /// </summary>
            public  jxTc.fxTB UndoCheckOutOuterObject
    {
        get
        {
                    return  this.wWnW;
                }private set
        {
                    wWnW = value;
                }
    } 

            public  jxTc.fxTB UpdateOuterObject
    {
        get
        {
                    return  this.sWnB;
                }private set
        {
                    sWnB = value;
                }
    } 

            public  jxTc.fxTB CommitOuterObject
    {
        get
        {
                    return  this.BWnJ;
                }private set
        {
                    BWnJ = value;
                }
    } 

            public  jxTc.fxTB CheckInOuterObject
    {
        get
        {
                    return  this.TWnu;
                }private set
        {
                    TWnu = value;
                }
    } 

            public  jxTc.fxTB CheckOutOuterObject
    {
        get
        {
                    return  this.tWnq;
                }private set
        {
                    tWnq = value;
                }
    } 

            public  jxTc.fxTB TeamGuide
    {
        get
        {
                    return  this.NWn4;
                }private set
        {
                    NWn4 = value;
                }
    } 

            public  jxTc.fxTB TeamProjectManager
    {
        get
        {
                    return  this.yWnO;
                }private set
        {
                    yWnO = value;
                }
    } 

            public  jxTc.fxTB TeamGetHistoryBrowser
    {
        get
        {
                    return  this.DWnR;
                }private set
        {
                    DWnR = value;
                }
    } 

            public  jxTc.fxTB TeamInviteUsers
    {
        get
        {
                    return  this.SWnx;
                }private set
        {
                    SWnx = value;
                }
    } 

            public  jxTc.fxTB TeamRepointProject
    {
        get
        {
                    return  this.UWna;
                }private set
        {
                    UWna = value;
                }
    }  

            /// <summary>
            /// Creates all seventeen team and version-control commands, none with a shortcut, and
            /// stores each one through its property's private setter.
            /// </summary>
            public void  VW9A()
        {
                AddTeamProject = TWHM(FxDB.bJku(549830), null, null, null, null, null);
                GetTeamProject = TWHM(FxDB.bJku(549862), null, null, null, null, null);
                UpdateTeamProject = TWHM(FxDB.bJku(21752), null, null, null, null, null);
                CommitTeamProject = TWHM(FxDB.bJku(549894), null, null, null, null, null);
                CheckInTeamProject = TWHM(FxDB.bJku(21790), null, null, null, null, null);
                CheckOutTeamProject = TWHM(FxDB.bJku(549932), null, null, null, null, null);
                UndoCheckOutTeamProject = TWHM(FxDB.bJku(549974), null, null, null, null, null);
                UndoCheckOutOuterObject = TWHM(FxDB.bJku(550024), null, null, null, null, null);
                UpdateOuterObject = TWHM(FxDB.bJku(550074), null, null, null, null, null);
                CommitOuterObject = TWHM(FxDB.bJku(550112), null, null, null, null, null);
                CheckInOuterObject = TWHM(FxDB.bJku(550150), null, null, null, null, null);
                CheckOutOuterObject = TWHM(FxDB.bJku(550190), null, null, null, null, null);
                TeamGuide = TWHM(FxDB.bJku(550232), null, null, null, null, null);
                TeamProjectManager = TWHM(FxDB.bJku(550254), null, null, null, null, null);
                TeamGetHistoryBrowser = TWHM(FxDB.bJku(550294), null, null, null, null, null);
                TeamInviteUsers = TWHM(FxDB.bJku(550340), null, null, null, null, null);
                TeamRepointProject = TWHM(FxDB.bJku(550374), null, null, null, null, null);
            }  

            /// <summary>
            /// Like the other edit commands, this is assigned only from UW9j inside this class.
            /// </summary>
            public  jxTc.fxTB Undo
    {
        get
        {
                    return  this.OWni;
                }private set
        {
                    OWni = value;
                }
    } 

            public  jxTc.fxTB Redo
    {
        get
        {
                    return  this.UWng;
                }private set
        {
                    UWng = value;
                }
    } 

            public  jxTc.fxTB Cut
    {
        get
        {
                    return  this.CWnP;
                }private set
        {
                    CWnP = value;
                }
    } 

            public  jxTc.fxTB Copy
    {
        get
        {
                    return  this.iWnk;
                }private set
        {
                    iWnk = value;
                }
    } 

            public  jxTc.fxTB Paste
    {
        get
        {
                    return  this.uWn3;
                }private set
        {
                    uWn3 = value;
                }
    } 

            /// <summary>
            /// Returns the command that UW9j builds from FxDB.bJku(26396); this command is exposed
            /// as a getter method paired with SetEditCommand instead of as a property, so callers
            /// read it with sW2J().
            /// </summary>
            public  jxTc.fxTB sW2J()
        {
                    return  this.cWn1;
        }

            /// <summary>
            /// UW9j is the only caller here, so only this class can replace the command held in
            /// cWn1.
            /// </summary>
            private void  SetEditCommand(jxTc.fxTB command)
        {
                    cWn1 = command;
        }

            /// <summary>
            /// Public setter, so outside code can swap this command; UW9j assigns it again whenever
            /// it runs.
            /// </summary>
            public  jxTc.fxTB SelectAll
    {
        get
        {
                    return  this.wWnK;
                }set
        {
                    wWnK = value;
                }
    } 

            public  jxTc.fxTB Delete
    {
        get
        {
                    return  this.BWnQ;
                }private set
        {
                    BWnQ = value;
                }
    } 

            public  jxTc.fxTB Find
    {
        get
        {
                    return  this.oWnG;
                }private set
        {
                    oWnG = value;
                }
    } 

            public  jxTc.fxTB FindAll
    {
        get
        {
                    return  this.fWnE;
                }private set
        {
                    fWnE = value;
                }
    } 

            public  jxTc.fxTB Replace
    {
        get
        {
                    return  this.BWnI;
                }private set
        {
                    BWnI = value;
                }
    }  

            /// <summary>
            /// Builds the edit commands. In most hWHt calls the primary key combination includes
            /// AxKeys.Control, and the alternate array repeats that combination with
            /// AxKeys.MacControl in place of Control, so one command answers to both modifier
            /// styles.
            /// </summary>
            public void  UW9j()
        {
                // The five history and clipboard commands also pass two strings: VV2.DT1g applied
                // to the same FxDB.bJku value used for the name, and a second FxDB.bJku value. The
                // later commands in this method leave both arguments null.
                Undo = hWHt(FxDB.bJku(21008), AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U | AxKeys.Control, null, null, VV2.DT1g(FxDB.bJku(21008)), FxDB.bJku(374240), new AxKeys[] { AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U | AxKeys.MacControl });
                // Redo gets two alternates: its own key combination with Cancel and Shift added to
                // Control, and the MacControl form of its primary combination.
                Redo = hWHt(FxDB.bJku(21020), AxKeys.LineFeed | AxKeys.U | AxKeys.Control, null, null, VV2.DT1g(FxDB.bJku(21020)), FxDB.bJku(374218), new AxKeys[] { AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U | AxKeys.Shift | AxKeys.Control, AxKeys.LineFeed | AxKeys.U | AxKeys.MacControl });
                Cut = hWHt(FxDB.bJku(20972), AxKeys.Cancel | AxKeys.Back | AxKeys.U | AxKeys.Control, null, null, VV2.DT1g(FxDB.bJku(20972)), FxDB.bJku(374068), new AxKeys[] { AxKeys.Cancel | AxKeys.Back | AxKeys.U | AxKeys.MacControl });
                Copy = hWHt(FxDB.bJku(20982), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control, null, null, VV2.DT1g(FxDB.bJku(20982)), FxDB.bJku(374046), new AxKeys[] { AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.MacControl });
                Paste = hWHt(FxDB.bJku(20994), AxKeys.Cancel | AxKeys.U | AxKeys.Control, null, null, VV2.DT1g(FxDB.bJku(20994)), FxDB.bJku(374194), new AxKeys[] { AxKeys.Cancel | AxKeys.U | AxKeys.MacControl });
                // Built the same way as SelectAll and Find, but stored with SetEditCommand instead
                // of a property setter, so it is read back through sW2J.
                SetEditCommand(hWHt(FxDB.bJku(26396), AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, null, null, null, null, new AxKeys[] { AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.MacControl }));
                SelectAll = hWHt(FxDB.bJku(15918), AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control, null, null, null, null, new AxKeys[] { AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.MacControl });
                // Delete is the only command in this method created through TWHM, so it gets no
                // shortcut.
                Delete = TWHM(FxDB.bJku(37800), null, null, null, null, null);
                Find = hWHt(FxDB.bJku(28150), AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, null, null, null, null, new AxKeys[] { AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.MacControl });
                // FindAll reuses Find's key combination with Shift added, in both the Control and
                // MacControl forms.
                FindAll = hWHt(FxDB.bJku(550414), AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control, null, null, null, null, new AxKeys[] { AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.MacControl });
                Replace = hWHt(FxDB.bJku(28162), AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, null, null, null, null, new AxKeys[] { AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.MacControl });
            }  

            /// <summary>
            /// Backing field eWnl is read and written as is; the private setter limits replacement
            /// to code inside this class.
            /// </summary>
            public  jxTc.fxTB LimboObjects
    {
        get
        {
                    return  this.eWnl;
                }private set
        {
                    eWnl = value;
                }
    } 

            public  jxTc.fxTB Hidden
    {
        get
        {
                    return  this.GWnZ;
                }private set
        {
                    GWnZ = value;
                }
    } 

            public  jxTc.fxTB ChangeFont
    {
        get
        {
                    return  this.sWnC;
                }private set
        {
                    sWnC = value;
                }
    } 

            /// <summary>
            /// LockObjects and UnlockObjects are held in separate fields, GWnb and pWnD, so each
            /// can be assigned and read without touching the other.
            /// </summary>
            public  jxTc.fxTB LockObjects
    {
        get
        {
                    return  this.GWnb;
                }private set
        {
                    GWnb = value;
                }
    } 

            public  jxTc.fxTB UnlockObjects
    {
        get
        {
                    return  this.pWnD;
                }private set
        {
                    pWnD = value;
                }
    }
    }
}
