/*
 * Exposes a set of jxTc.fxTB values, plus one ExTU value, kept in fields of the partial class
 * jxTz. Most are static properties over static fields. Seven are instance properties, so each jxTz
 * keeps its own value for those. Every property has a private setter, so only code inside jxTz can
 * replace its value. Three further static values and the ExTU value are reached through paired
 * getter and setter methods rather than properties.
 */
using SxTg;

namespace uxCs
{
    public partial class jxTz
    {
        /// <summary>
        /// The view toggles are static, so there is one value for the whole process, shared by all
        /// jxTz instances; only this class assigns them.
        /// </summary>
        public static jxTc.fxTB MaskHiddenObjects
        {
            get { return jxTz.gWUE; }
            private set { jxTz.gWUE = value; }
        }

        public static jxTc.fxTB MaskMasters
        {
            get { return jxTz.XWUI; }
            private set { jxTz.XWUI = value; }
        }

        public static jxTc.fxTB MaskDynamicPanels
        {
            get { return jxTz.hWUl; }
            private set { jxTz.hWUl = value; }
        }

        public static jxTc.fxTB MaskRepeaters
        {
            get { return jxTz.NWUZ; }
            private set { jxTz.NWUZ = value; }
        }

        public static jxTc.fxTB MaskHyperlinks
        {
            get { return jxTz.SWUC; }
            private set { jxTz.SWUC = value; }
        }

        public static jxTc.fxTB MaskImageMaps
        {
            get { return jxTz.MWUb; }
            private set { jxTz.MWUb = value; }
        }

        public static jxTc.fxTB ShowFootnotes
        {
            get { return jxTz.jWUD; }
            private set { jxTz.jWUD = value; }
        }

        public static jxTc.fxTB ShowHalo
        {
            get { return jxTz.gWU7; }
            private set { jxTz.gWU7 = value; }
        }

        public static jxTc.fxTB ShowLocSizeTooltip
        {
            get { return jxTz.DWUo; }
            private set { jxTz.DWUo = value; }
        }

        public static jxTc.fxTB ShowBackgroundStyles
        {
            get { return jxTz.TWU8; }
            private set { jxTz.TWU8 = value; }
        }

        public static jxTc.fxTB ShowRulers
        {
            get { return jxTz.dWUd; }
            private set { jxTz.dWUd = value; }
        }

        /// <summary>
        /// Returns the ExTU held in lWU9 for this instance. Unlike the static toggles, each jxTz
        /// carries its own value here.
        /// </summary>
        public ExTU UW5N()
        {
            return this.lWU9;
        }

        /// <summary>
        /// Private counterpart of UW5N, so the ExTU value can only be replaced from inside jxTz.
        /// The value passed is stored as given, with no null or other check.
        /// </summary>
        private void XW5S(ExTU a)
        {
            this.lWU9 = a;
        }

        public static jxTc.fxTB ShowGrid
        {
            get { return jxTz.IWUH; }
            private set { jxTz.IWUH = value; }
        }

        public static jxTc.fxTB SnapToGrid
        {
            get { return jxTz.pWUF; }
            private set { jxTz.pWUF = value; }
        }

        public static jxTc.fxTB ShowGlobalGuides
        {
            get { return jxTz.hWUV; }
            private set { jxTz.hWUV = value; }
        }

        /// <summary>
        /// From here on, properties without static read and write this.aWU2-style instance fields,
        /// so two jxTz objects can hold different values.
        /// </summary>
        public jxTc.fxTB GridSettings
        {
            get { return this.aWU2; }
            private set { this.aWU2 = value; }
        }

        public static jxTc.fxTB lW5L()
        {
            return jxTz.mWUf;
        }

        /// <summary>
        /// Public, unlike the property setters, so any caller can replace mWUf. The argument is
        /// typed object and cast to jxTc.fxTB. An argument of another type throws
        /// InvalidCastException, and mWUf keeps its old value.
        /// </summary>
        public static void FW5z(object a)
        {
            jxTz.mWUf = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB BWet()
        {
            return jxTz.HWU5;
        }

        /// <summary>
        /// Same pattern as FW5z but for HWU5. Public, typed object, and the cast throws
        /// InvalidCastException on an argument of another type, leaving HWU5 unchanged.
        /// </summary>
        public static void TWeh(object a)
        {
            jxTz.HWU5 = (jxTc.fxTB)a;
        }

        public static jxTc.fxTB ShowPageGuides
        {
            get { return jxTz.iWUe; }
            private set { jxTz.iWUe = value; }
        }

        public static jxTc.fxTB ShowAdaptiveGuides
        {
            get { return jxTz.JWUc; }
            private set { jxTz.JWUc = value; }
        }

        public static jxTc.fxTB ShowPrintGuides
        {
            get { return jxTz.hWUN; }
            private set { jxTz.hWUN = value; }
        }

        public static jxTc.fxTB SnapToGuides
        {
            get { return jxTz.fWUS; }
            private set { jxTz.fWUS = value; }
        }

        public static jxTc.fxTB RenderGuidesInBack
        {
            get { return jxTz.oWUn; }
            private set { jxTz.oWUn = value; }
        }

        public static jxTc.fxTB LockGuides
        {
            get { return jxTz.gWUU; }
            private set { jxTz.gWUU = value; }
        }

        public static jxTc.fxTB ShowGuideLocations
        {
            get { return jxTz.DWUY; }
            private set { jxTz.DWUY = value; }
        }

        public static jxTc.fxTB nWex()
        {
            return jxTz.YWU6;
        }

        /// <summary>
        /// Private, unlike FW5z and TWeh, so only code inside jxTz can change YWU6 through this
        /// cast-and-store step. nWex is its public read side.
        /// </summary>
        private static void AWea(object a)
        {
            jxTz.YWU6 = (jxTc.fxTB)a;
        }

        /// <summary>
        /// Instance-level, like the remaining properties except SnapToObjects. A change made
        /// through one jxTz does not show through another.
        /// </summary>
        public jxTc.fxTB CreateGuides
        {
            get { return this.GWUr; }
            private set { this.GWUr = value; }
        }

        public jxTc.fxTB DeleteAllGuides
        {
            get { return this.FWUp; }
            private set { this.FWUp = value; }
        }

        public jxTc.fxTB GuideSettings
        {
            get { return this.iWUX; }
            private set { this.iWUX = value; }
        }

        public static jxTc.fxTB SnapToObjects
        {
            get { return jxTz.nWUA; }
            private set { jxTz.nWUA = value; }
        }

        public jxTc.fxTB ObjectSnapSettings
        {
            get { return this.vWUj; }
            private set { this.vWUj = value; }
        }

        /// <summary>
        /// Together with DeleteFavoriteFill, these are instance properties with private setters,
        /// matching the pattern above.
        /// </summary>
        public jxTc.fxTB AddStateInOutline
        {
            get { return this.kWUL; }
            private set { this.kWUL = value; }
        }

        public jxTc.fxTB DeleteFavoriteFill
        {
            get { return this.NWUz; }
            private set { this.NWUz = value; }
        }
    }
}
