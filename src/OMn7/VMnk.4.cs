/*
 * Exposes menu commands for team and source-control actions, the edit menu, and view and drawing
 * modes. Each command is an HMfC.RMfD held in its own backing field behind a property or accessor
 * pair. cMn5 builds the team and outer-object commands with aMex. SMn4 builds the edit commands,
 * mostly with AddShortcutCommand so they carry keyboard shortcuts. Until the matching builder has
 * run, a property returns whatever its field starts with, so callers should read the commands only
 * after cMn5 and SMn4.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using AIVB;
using Quaratia;
using Quaratia.Constants;

namespace OMn7
{
    /// <summary>
    /// The Edit Menu menu strip encapsulates all common command properties.
    /// </summary>
    public partial class VMnk
    {
        /* Check In Outer Object     */
        public HMfC.RMfD CheckInOuterObject
        {
            // Returns the command stored in kMkO, which cMn5 fills from the string ULf1(538246).
            get
            {
                return kMkO;
            }
            // The setter is private, so only code inside VMnk can replace this command; cMn5 is
            // where this part of the class does so.
            private set
            {
                kMkO = value;
            }
        }

        /// <summary>
        /// Follows the same pattern as CheckInOuterObject, but its command comes from ULf1(538286)
        /// in cMn5 and is kept in KMkA.
        /// </summary>
        public HMfC.RMfD CheckOutOuterObject
        {
            get
            {
                return KMkA;
            }
            private set
            {
                KMkA = value;
            }
        }

        /* Team Guide""""""""""""""""""""""""""""""""" */
        public HMfC.RMfD TeamGuide
        {
            // Returns the command kept in QMkM, which cMn5 assigns from ULf1(538328).
            get
            {
                return QMkM;
            }
            private set
            {
                QMkM = value;
            }
        }

        /* Team Project Manager""""""""""""""""""""""""*/
        public HMfC.RMfD TeamProjectManager
        {
            // Returns the command kept in tMkq, which cMn5 assigns from ULf1(538350).
            get
            {
                return tMkq;
            }
            private set
            {
                tMkq = value;
            }
        }

        /* Team Get History Browser""""""""""""""""""""*/
        public HMfC.RMfD TeamGetHistoryBrowser
        {
            // Returns the command kept in eMkL, which cMn5 assigns from ULf1(538390).
            get
            {
                return eMkL;
            }
            private set
            {
                eMkL = value;
            }
        }

        /* Team Invite Users""""""""""""""""""""""""""""*/
        public HMfC.RMfD TeamInviteUsers
        {
            // Returns the command kept in NMkF, which cMn5 assigns from ULf1(538436).
            get
            {
                return NMkF;
            }
            private set
            {
                NMkF = value;
            }
        }

        /* Team Repoint Project """"""""""""""""""""""""*/
        public HMfC.RMfD TeamRepointProject
        {
            // Returns the command kept in qMks, which cMn5 assigns last of all, from ULf1(538470).
            get
            {
                return qMks;
            }
            private set
            {
                qMks = value;
            }
        }

        /// <summary>
        /// Builds every team-project and outer-object command by passing aMex a single string from
        /// lLQ0.ELQe.ULf1 and null for its other five arguments, so none of these commands gets a
        /// shortcut or extra settings. Besides the properties declared above, it also assigns
        /// AddTeamProject, GetTeamProject, UpdateTeamProject, CommitTeamProject,
        /// CheckInTeamProject, CheckOutTeamProject, UndoCheckOutTeamProject,
        /// UndoCheckOutOuterObject, UpdateOuterObject and CommitOuterObject. Calling it again
        /// assigns each property the result of a new aMex call.
        /// </summary>
        public void cMn5()
        {
            /* Add Team Project """"""""""""*/
            AddTeamProject = aMex(lLQ0.ELQe.ULf1(537926), null, null, null, null, null);
            /* Get Team Project """"""""""""*/
            GetTeamProject = aMex(lLQ0.ELQe.ULf1(537958), null, null, null, null, null);
            /* Update Team Project"""""""""*/
            UpdateTeamProject = aMex(lLQ0.ELQe.ULf1(20806), null, null, null, null, null);
            /* Commit Team Project""""""""""*/
            CommitTeamProject = aMex(lLQ0.ELQe.ULf1(537990), null, null, null, null, null);
            /* Check In Team Project"""""""*/
            CheckInTeamProject = aMex(lLQ0.ELQe.ULf1(20844), null, null, null, null, null);
            /* Check Out Team Project"""""""*/
            CheckOutTeamProject = aMex(lLQ0.ELQe.ULf1(538028), null, null, null, null, null);
            /* Undo Check Out Team Project """*/
            UndoCheckOutTeamProject = aMex(lLQ0.ELQe.ULf1(538070), null, null, null, null, null);
            /* Outer Object Undo Check out """*/
            UndoCheckOutOuterObject = aMex(lLQ0.ELQe.ULf1(538120), null, null, null, null, null);
            /* Update Outer Object"""""""""*/
            UpdateOuterObject = aMex(lLQ0.ELQe.ULf1(538170), null, null, null, null, null);
            /* Commit Outer Object"""""""""*/
            CommitOuterObject = aMex(lLQ0.ELQe.ULf1(538208), null, null, null, null, null);
            /* Outer Object  Check In """""""*/
            CheckInOuterObject = aMex(lLQ0.ELQe.ULf1(538246), null, null, null, null, null);
            /* Outer Object Check out"""""""*/
            CheckOutOuterObject = aMex(lLQ0.ELQe.ULf1(538286), null, null, null, null, null);
            /* Team Guide""""""""""""""""""""*/
            TeamGuide = aMex(lLQ0.ELQe.ULf1(538328), null, null, null, null, null);
            /* Team Project Manager"""""""""*/
            TeamProjectManager = aMex(lLQ0.ELQe.ULf1(538350), null, null, null, null, null);
            /* Get History Browser""""""""*/
            TeamGetHistoryBrowser = aMex(lLQ0.ELQe.ULf1(538390), null, null, null, null, null);
            /* Team Invite Users"""""""""""*/
            TeamInviteUsers = aMex(lLQ0.ELQe.ULf1(538436), null, null, null, null, null);
            /* Team Repoint Project""""""""*/
            TeamRepointProject = aMex(lLQ0.ELQe.ULf1(538470), null, null, null, null, null);
        }

        /* Undo"""""""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Undo
        {
            // Returns the command in kMk9; this is filled by SMn4, not cMn5, so it stays unset if
            // only cMn5 has run.
            get
            {
                return kMk9;
            }
            private set
            {
                kMk9 = value;
            }
        }

        /* Redo """"""""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Redo
        {
            // Returns the command in UMkH, which SMn4 assigns with one primary and two alternate
            // key combinations.
            get
            {
                return UMkH;
            }
            private set
            {
                UMkH = value;
            }
        }

        /* Cut"""""""""""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Cut
        {
            // Returns the command in UMkT, which SMn4 assigns together with a shortcut.
            get
            {
                return UMkT;
            }
            private set
            {
                UMkT = value;
            }
        }

        /* Copy """"""""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Copy
        {
            // Returns the command in gMkj, which SMn4 assigns together with a shortcut.
            get
            {
                return gMkj;
            }
            private set
            {
                gMkj = value;
            }
        }

        /* Paste """""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Paste
        {
            // Returns the command in uMkb, which SMn4 assigns together with a shortcut.
            get
            {
                return uMkb;
            }
            private set
            {
                uMkb = value;
            }
        }

        /* Paste In Place <Text> */
        public HMfC.RMfD xMXU()
        {
            // Paste In Place is exposed through this method and SetPasteInPlace, not through a
            // property, so callers must call xMXU() to get the command held in NMki.
            return NMki;
        }

        /// <summary>
        /// Private writer paired with xMXU; SMn4 stores the Paste In Place command through it
        /// instead of through a property setter.
        /// </summary>
        private void SetPasteInPlace(HMfC.RMfD value)
        {
            NMki = value;
        }

        /* Select All """""""""""""""""""""""""""""""""*/
        public HMfC.RMfD SelectAll
        {
            get
            {
                return nMkB;
            }
            // Unlike the other commands here, this setter is public, so any code holding a VMnk
            // can replace the Select All command after SMn4 has assigned it.
            set
            {
                nMkB = value;
            }
        }

        /* Delete """""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Delete
        {
            // Returns the command in CMkY; SMn4 builds it with aMex rather than
            // AddShortcutCommand, so Delete gets no shortcut here.
            get
            {
                return CMkY;
            }
            private set
            {
                CMkY = value;
            }
        }

        /* Find""""""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Find
        {
            // Returns the command in dMk3, which SMn4 assigns with a shortcut but with null for
            // the text and second string arguments.
            get
            {
                return dMk3;
            }
            private set
            {
                dMk3 = value;
            }
        }

        /* Find All """"""""""""""""""""""""""""""""""*/
        public HMfC.RMfD FindAll
        {
            // Returns the command in oMkG; its shortcut in SMn4 is Find's key combination plus
            // Shift.
            get
            {
                return oMkG;
            }
            private set
            {
                oMkG = value;
            }
        }

        /* Replace """""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Replace
        {
            // Returns the command in kMkE; in SMn4 its alternate combination has different key
            // bits from its primary, so each has to be edited on its own.
            get
            {
                return kMkE;
            }
            private set
            {
                kMkE = value;
            }
        }

        /// <summary>
        /// Builds the edit commands. For most of them, AddShortcutCommand takes a ULf1 string, a
        /// primary key combination made by OR-ing AxKeys flags with Control, two nulls, a text from
        /// sIVi.UIVh on that same string, a second ULf1 string, and an array of alternate
        /// combinations. In most cases the alternate repeats the primary's key bits with MacControl
        /// in place of Control; Undo's primary Cancel|LineFeed|U|Control, for example, has the
        /// alternate Cancel|LineFeed|U|MacControl. Redo adds a Shift+Control alternate as well.
        /// Paste In Place, Select All, Find, Find All and Replace pass null for the text and second
        /// string, and Delete goes through aMex with no shortcut at all.
        /// </summary>
        public void SMn4()
        {
            /* Undo"""""""""""""""""""""""""""*/
            Undo = AddShortcutCommand(lLQ0.ELQe.ULf1(20062), AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U | AxKeys.Control, null, null,
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20062)), lLQ0.ELQe.ULf1(382418),
                    new AxKeys[] { AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U | AxKeys.MacControl });
            /* Redo"""""""""""""""""""""""""""*/
            Redo = AddShortcutCommand(lLQ0.ELQe.ULf1(20074), AxKeys.LineFeed | AxKeys.U | AxKeys.Control, null, null,
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20074)), lLQ0.ELQe.ULf1(382396),
                    new AxKeys[]
                    {
                        AxKeys.Cancel | AxKeys.LineFeed | AxKeys.U | AxKeys.Shift | AxKeys.Control,
                        AxKeys.LineFeed | AxKeys.U | AxKeys.MacControl
                    });
            /* Cut""""""""""""""""""""""""""""*/
            Cut = AddShortcutCommand(lLQ0.ELQe.ULf1(20026), AxKeys.Cancel | AxKeys.Back | AxKeys.U | AxKeys.Control, null, null,
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20026)), lLQ0.ELQe.ULf1(382246),
                    new AxKeys[] { AxKeys.Cancel | AxKeys.Back | AxKeys.U | AxKeys.MacControl });
            /* Copy""""""""""""""""""""""""""""*/
            Copy = AddShortcutCommand(lLQ0.ELQe.ULf1(20036), AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control, null, null,
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20036)), lLQ0.ELQe.ULf1(382224),
                    new AxKeys[] { AxKeys.Back | AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.MacControl });
            /* Paste"""""""""""""""""""""""*/
            Paste = AddShortcutCommand(lLQ0.ELQe.ULf1(20048), AxKeys.Cancel | AxKeys.U | AxKeys.Control, null, null,
                    AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(20048)), lLQ0.ELQe.ULf1(382372),
                    new AxKeys[] { AxKeys.Cancel | AxKeys.U | AxKeys.MacControl });
            /* Paste In Place <Text>"""""""""*/
            SetPasteInPlace(AddShortcutCommand(lLQ0.ELQe.ULf1(25272), AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, null, null, null, null,
                    new AxKeys[] { AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.MacControl }));
            /* Select All"""""""""""""""""*/
            SelectAll = AddShortcutCommand(lLQ0.ELQe.ULf1(14972), AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.Control, null, null,
                    null, null,
                    new AxKeys[] { AxKeys.LineFeed | AxKeys.Capital | AxKeys.Delete | AxKeys.MacControl });
            /* Delete""""""""""""""""""""""""""*/
            Delete = aMex(lLQ0.ELQe.ULf1(36654), null, null, null, null, null);
            /* Find"""""""""""""""""""""""""""*/
            Find = AddShortcutCommand(lLQ0.ELQe.ULf1(26986), AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, null, null,
                    null, null, new AxKeys[] { AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.MacControl });
            /* Find All"""""""""""""""""""*/
            FindAll = AddShortcutCommand(lLQ0.ELQe.ULf1(538510), AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.Control,
                    null, null, null, null, new AxKeys[] { AxKeys.Cancel | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Shift | AxKeys.MacControl });
            /* Replace"""""""""""""""""""""""*/
            Replace = AddShortcutCommand(lLQ0.ELQe.ULf1(26998), AxKeys.Cancel | AxKeys.Back | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.Control, null, null,
                    null, null,
                    new AxKeys[] { AxKeys.Cancel | AxKeys.LineFeed | AxKeys.Capital | AxKeys.ImeAccept | AxKeys.Delete | AxKeys.MacControl });
        }

        /* Limbo Objects """"""""""""""""""""""""""""""*/
        public HMfC.RMfD LimboObjects
        {
            // Returns the command in rMkw. Neither cMn5 nor SMn4 assigns this property or any
            // property after it, and because the setter is private, only code within VMnk can do
            // so.
            get
            {
                return rMkw;
            }
            private set
            {
                rMkw = value;
            }
        }

        /* Hidden """""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD Hidden
        {
            // Returns the command in pMkt; only VMnk code can replace it, through the private
            // setter.
            get
            {
                return pMkt;
            }
            private set
            {
                pMkt = value;
            }
        }

        /* Change Font""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD ChangeFont
        {
            // Returns the command in hMkd; only VMnk code can replace it, through the private
            // setter.
            get
            {
                return hMkd;
            }
            private set
            {
                hMkd = value;
            }
        }

        /* Lock Objects""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD LockObjects
        {
            // Lock and Unlock are separate commands with their own fields, yMkm here and FMkh
            // below, so setting one does not touch the other.
            get
            {
                return yMkm;
            }
            private set
            {
                yMkm = value;
            }
        }

        /* Unlock Objects """""""""""""""""""""""""""""*/
        public HMfC.RMfD UnlockObjects
        {
            get
            {
                return FMkh;
            }
            private set
            {
                FMkh = value;
            }
        }

        /* Insert Link """""""""""""""""""""""""""""""""*/
        public HMfC.RMfD InsertLink
        {
            // Returns the command in qMko; only VMnk code can replace it, through the private
            // setter.
            get
            {
                return qMko;
            }
            private set
            {
                qMko = value;
            }
        }

        /* Zoom List""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD ZoomList
        {
            // Returns the command in dMkQ, which is separate from the Reset Zoom command held in
            // jMkf.
            get
            {
                return dMkQ;
            }
            private set
            {
                dMkQ = value;
            }
        }

        /* Reset Zoom"""""""""""""""""""""""""""""""*/
        public HMfC.RMfD ResetZoom
        {
            get
            {
                return jMkf;
            }
            private set
            {
                jMkf = value;
            }
        }

        /* Center Canvas"""""""""""""""""""""""""""""""*/
        public HMfC.RMfD CenterCanvas
        {
            // Center Canvas and Center Selection are separate commands, held in HMkv and LMke.
            get
            {
                return HMkv;
            }
            private set
            {
                HMkv = value;
            }
        }

        /* Zoom To Selection"""""""""""""""""""""""""""""*/
        public HMfC.RMfD ZoomToSelection
        {
            // Returns the command in oMkn; only VMnk code can replace it, through the private
            // setter.
            get
            {
                return oMkn;
            }
            private set
            {
                oMkn = value;
            }
        }

        /* Center Selection"""""""""""""""""""""""""""""*/
        public HMfC.RMfD CenterSelection
        {
            get
            {
                return LMke;
            }
            private set
            {
                LMke = value;
            }
        }

        /* Move To Origin"""""""""""""""""""""""""""""*/
        public HMfC.RMfD MoveToOrigin
        {
            // Returns the command in iMk0; only VMnk code can replace it, through the private
            // setter.
            get
            {
                return iMk0;
            }
            private set
            {
                iMk0 = value;
            }
        }

        /* Pointer Intersect Mode""""""""""""""""""""""""*/
        public HMfC.RMfD PointerIntersectMode
        {
            // The two pointer selection modes are separate commands, held in YMkW and yMkX, and
            // nothing in this part of the class ties them together.
            get
            {
                return YMkW;
            }
            private set
            {
                YMkW = value;
            }
        }

        /* Pointer Contains Mode"""""""""""""""""""""""""*/
        public HMfC.RMfD PointerContainsMode
        {
            get
            {
                return yMkX;
            }
            private set
            {
                yMkX = value;
            }
        }

        /* Connector Mode"""""""""""""""""""""""""""""""*/
        public HMfC.RMfD ConnectorMode
        {
            // Returns the command in nMkZ; only VMnk code can replace it, through the private
            // setter.
            get
            {
                return nMkZ;
            }
            private set
            {
                nMkZ = value;
            }
        }

        /* Vector Mode"""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD VectorMode
        {
            // Vector Mode and Vector Edit Mode each have their own command, held in XMkS and iMku.
            get
            {
                return XMkS;
            }
            private set
            {
                XMkS = value;
            }
        }

        /* Vector Edit Mode"""""""""""""""""""""""""""""*/
        public HMfC.RMfD VectorEditMode
        {
            get
            {
                return iMku;
            }
            private set
            {
                iMku = value;
            }
        }

        /* Rectangle Mode""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD RectangleMode
        {
            // Returns the command in NMkK; only VMnk code can replace it, through the private
            // setter.
            get
            {
                return NMkK;
            }
            private set
            {
                NMkK = value;
            }
        }

        /* Oval Mode""""""""""""""""""""""""""""""""""""*/
        public HMfC.RMfD OvalMode
        {
            // Returns the command in IMkl, the last of the mode commands; like the others after
            // LimboObjects, it is not assigned by cMn5 or SMn4.
            get
            {
                return IMkl;
            }
            private set
            {
                IMkl = value;
            }
        }
    }
}
