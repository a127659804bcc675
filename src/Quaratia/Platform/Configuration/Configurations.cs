/*
 * Holds the edition the application currently runs as and exposes that edition's feature switches.
 * The static constructor builds one fixed InterfaceConfiguration per edition and starts with Team.
 * SetActiveEdition points Active at one of those three instances and then raises ActiveChanged,
 * and both ResetEdition and UpgradePremium go through it. The Allow and UseProSplash properties
 * read from whatever Active is at the moment of the call, so callers see a new edition's flags as
 * soon as the switch happens.
 */
using System;
using Quaratia.International;
using System.IO;

namespace Quaratia.Platform.Configuration
{
    /* File: Configurations.cs
     * 
     * Provides state tracking for the edition of the application. Edition determines feature availablity.
     */

    public static partial class Configurations
    {
        /// <summary>
        /// Raised with a null sender, since the class is static, after every switch
        /// SetActiveEdition makes, even when the chosen edition was already active.
        /// </summary>
        public static event EventHandler ActiveChanged;

        /// <summary>
        /// Each instance is created once and reused, so Active only ever refers to one of these
        /// three, and UpgradePremium can compare by reference.
        /// </summary>
        private readonly static InterfaceConfiguration ProConfig;
        private readonly static InterfaceConfiguration TeamConfig;
        private readonly static InterfaceConfiguration EnterpriseConfig;

        private static InterfaceConfiguration sActive;
        public static InterfaceConfiguration Active
        {
            get
            {
                return sActive;
            }
            private set
            {
                sActive = value;
            }
        }

        /// <summary>
        /// Going by the flags set here, Pro allows no team projects and no pro splash, while Team
        /// and Enterprise allow both.
        /// </summary>
        static Configurations()
        {
            ProConfig = new InterfaceConfiguration() { Edition = RpEdition.Pro, AllowTeamProjects = false, UseProSplash = false};
            TeamConfig = new InterfaceConfiguration() { Edition = RpEdition.Team, AllowTeamProjects = true , UseProSplash = true};
            EnterpriseConfig = new InterfaceConfiguration() { Edition = RpEdition.Enterprise, AllowTeamProjects = true, UseProSplash = true };

            Active = TeamConfig;
        }

        public static void SetActiveEdition(RpEdition r)
        {
            // An edition value not listed here leaves Active unchanged and raises no event.
            switch(r)
            {
                case RpEdition.Pro:
                    Active = ProConfig;
                    if (ActiveChanged != null) ActiveChanged.Invoke(null, EventArgs.Empty);
                    break;
                case RpEdition.Team:
                    Active = TeamConfig;
                    if (ActiveChanged != null) ActiveChanged.Invoke(null, EventArgs.Empty);
                    break;
                case RpEdition.Enterprise:
                    Active = EnterpriseConfig;
                    if (ActiveChanged != null) ActiveChanged.Invoke(null, EventArgs.Empty);
                    break;
            }
        }

        /// <summary>
        /// Puts back the edition Active starts with (Team, see the static constructor), as when no
        /// licence has set one.
        /// </summary>
        public static void ResetEdition()
        {
            SetActiveEdition(RpEdition.Team);
        }

        public static string GetEditionVersionString()
        {
            var edition = Active.Edition;

            string tag = "";
            switch(edition)
            {
                case RpEdition.Pro:
                    tag = "";
                    break;
                case RpEdition.Team:
                    tag = "";
                    break;
                case RpEdition.Enterprise:
                    tag = "";
                    break;
                default:
                    tag = "";
                    break;
            }

            return tag;
        }



        /// <summary>
        /// None of the three configurations sets this flag or the next two in the static
        /// constructor, so their values come from InterfaceConfiguration's own initialisation.
        /// </summary>
        public static bool AllowGenerateSpec
        {
            get
            {
                return Active.AllowGenerateSpec;
            }
        }

        public static bool AllowAnnotations
        {
            get
            {
                return Active.AllowAnnotations;
            }
        }

        public static bool AllowPageNotes
        {
            get
            {
                return Active.AllowPageNotes;
            }
        }

        public static bool AllowTeamProjects
        {
            get
            {
                return Active.AllowTeamProjects;
            }
        }

        public static bool UseProSplash
        {
            get
            {
                return Active.UseProSplash;
            }
        }

        /// <summary>
        /// Fixed at false; no edition changes it.
        /// </summary>
        public static bool IsBeta
        {
            get
            {
                return false;
            }
        } 

        /// <summary>
        /// With Enterprise active nothing happens. Otherwise Active switches to Team and
        /// ActiveChanged fires, even if Team was already active.
        /// </summary>
        public static void UpgradePremium()
        {
            if(Active != EnterpriseConfig)
            {
                SetActiveEdition(RpEdition.Team);
            }
           
        }

        public static bool IsActive(object edition, bool promptUpgrade = true)
        {
            return false;            
        }


    }
}
