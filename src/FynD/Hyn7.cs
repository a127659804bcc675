/*
 * Holds the state of a RORG object: a file name, a workspace name, two text values, two flags, a
 * ShortcutFileType, an aywj settings object and a collection of Guid ids. Both constructors run
 * DLvO.MTTr() first and give the two text values the same initial looked-up string. HyeM builds a
 * name from the current file name and file type. Callers query, add and remove ids through WynC,
 * uynR and Cyn6.
 */
using System;
using System.Runtime.CompilerServices;
using Quaratia.Platform;
using cOam;
using cywb;
using dLvA;
using lLQ0;
using wORE;
using zVPW;

namespace FynD
{
    public class Hyn7 : RORG
    {
        /// <summary>
        /// Starts empty in both constructors, and only WynC, uynR and Cyn6 read or change it.
        /// </summary>
        private readonly PVPe<Guid> ids;
        private aywj documentSettings;
        private string fileName;
        private string workspaceName;
        private string secondText;
        private bool firstFlag;
        private string firstText;
        private bool secondFlag;
        private ShortcutFileType fileType;
        private static Hyn7 instance;

        [SpecialName]
        public string RynP()
        {
            return fileName;
        }

        [SpecialName]
        public void fyn5(string value)
        {
            fileName = value;
        }

        public string WorkspaceName
        {
            get
            {
                return workspaceName;
            }

            set
            {
                workspaceName = value;
            }
        }

        [SpecialName]
        public string zyn2()
        {
            return secondText;
        }

        [SpecialName]
        public void Wynp(string value)
        {
            secondText = value;
        }

        [SpecialName]
        public bool uyex()
        {
            return firstFlag;
        }

        [SpecialName]
        public void hyer(bool value)
        {
            firstFlag = value;
        }

        [SpecialName]
        public string NyeN()
        {
            return firstText;
        }

        [SpecialName]
        public void Eyec(string value)
        {
            firstText = value;
        }

        [SpecialName]
        public bool iyeI()
        {
            return secondFlag;
        }

        [SpecialName]
        public void uyey(bool value)
        {
            secondFlag = value;
        }

        [SpecialName]
        public ShortcutFileType gyeU()
        {
            return fileType;
        }

        [SpecialName]
        public void lyeO(ShortcutFileType value)
        {
            fileType = value;
        }

        [SpecialName]
        public string HyeM()
        {
            // Goes through the accessors, so the result follows the current fileName and fileType:
            // TeamRp gets one looked-up suffix and every other file type gets a different one.
            return RynP() + (gyeU() == ShortcutFileType.TeamRp ? ELQe.ULf1(10448) : ELQe.ULf1(10482));
        }

        public aywj DocumentSettings
        {
            get
            {
                return documentSettings;
            }

            set
            {
                // Stores what Copy(FORD()) returns rather than the assigned instance, so the
                // getter hands back that result and not the caller's object.
                documentSettings = (aywj)value.Copy(FORD());
            }
        }

        public Hyn7(GOad owner)
            : base(owner)
        {
            // Each constructor calls DLvO.MTTr() before it sets up its own fields.
            DLvO.MTTr();
            this.ids = new PVPe<Guid>();
            this.Eyec(lLQ0.ELQe.ULf1(313870));
            this.Wynp(lLQ0.ELQe.ULf1(313870));
        }

        public Hyn7(GOad owner, Guid id)
            : base(owner, id)
        {
            DLvO.MTTr();
            this.ids = new PVPe<Guid>();
            this.Eyec(lLQ0.ELQe.ULf1(313870));
            this.Wynp(lLQ0.ELQe.ULf1(313870));
        }

        public bool WynC(Guid id)
        {
            return ids.Contains(id);
        }

        public void uynR(Guid id)
        {
            this.ids.Add(id);
        }

        public void Cyn6(Guid id)
        {
            this.ids.Remove(id);
        }

        public override string TypeName
        {
            get
            {
                return lLQ0.ELQe.ULf1(308588);
            }
        }

        /// <summary>
        /// True while the static instance field is null, and XsPW returns that field itself.
        /// </summary>
        internal static bool LsP0()
        {
            return instance == null;
        }

        internal static Hyn7 XsPW()
        {
            return instance;
        }
    }
}
