/*
 * Exposes a fixed set of command objects of type jxTc.fxTB as members of the partial class jxTz,
 * each backed by its own field. Callers read the commands through properties or getter methods,
 * while assignment stays inside jxTz because every setter is private. Three commands use a getter
 * and private setter method pair instead of a property. The sign-out command is static, and all
 * others belong to an instance. Modes() gathers the two pointer selection modes into a new list.
 */
using System;
using System.Collections.Generic;


namespace uxCs
{
    public partial class jxTz
    {
        /// <summary>
        /// Each property only forwards to its backing field. Because the setter is private, outside
        /// code can read a command but cannot replace it, so whatever it reads is the instance that
        /// jxTz itself assigned.
        /// </summary>
        public jxTc.fxTB InsertLink { get { return HWn7; } private set { HWn7 = value; } }
        public jxTc.fxTB ZoomList { get { return RWno; } private set { RWno = value; } }

        /// <summary>
        /// ResetZoom reads wWn8, while ResetView at the end reads wWUG. They are separate commands,
        /// so assigning one leaves the other unchanged.
        /// </summary>
        public jxTc.fxTB ResetZoom { get { return wWn8; } private set { wWn8 = value; } }
        public jxTc.fxTB CenterCanvas { get { return kWnd; } private set { kWnd = value; } }

        public jxTc.fxTB ZoomToSelection { get { return YWn9; } private set { YWn9 = value; } }
        public jxTc.fxTB CenterSelection { get { return EWnH; } private set { EWnH = value; } }
        public jxTc.fxTB MoveToOrigin { get { return LWnF; } private set { LWnF = value; } }

        /// <summary>
        /// These two pointer modes are the only commands that Modes() returns. Replacing either
        /// field changes what the next Modes() call yields.
        /// </summary>
        public jxTc.fxTB PointerIntersectMode { get { return QWnV; } private set { QWnV = value; } }
        public jxTc.fxTB PointerContainsMode { get { return dWn2; } private set { dWn2 = value; } }

        public jxTc.fxTB ConnectorMode { get { return kWnf; } private set { kWnf = value; } }
        
        public jxTc.fxTB VectorMode { get { return EWn5; } private set { EWn5 = value; } }
        public jxTc.fxTB VectorEditMode { get { return EWne; } private set { EWne = value; } }

        public jxTc.fxTB RectangleMode { get { return EWnc; } private set { EWnc = value; } }
        public jxTc.fxTB OvalMode { get { return VWnN; } private set { VWnN = value; } }

        public jxTc.fxTB LineMode { get { return rWnS; } private set { rWnS = value; } }


        /// <summary>
        /// The text mode command, exposed as a get and set method pair rather than a property.
        /// Callers read it with BWfM() and cannot assign it, because the setter is private.
        /// </summary>
        public jxTc.fxTB BWfM() { return kWnn; }
        /// <summary>
        /// This is the only writer of kWnn, the field that BWfM() returns. The pair therefore
        /// behaves like a property with a private setter.
        /// </summary>
        private void dWfy(jxTc.fxTB value)
        {
            kWnn = value;
        }

        /// <summary>
        /// The custom shape command, read with dWf0().
        /// </summary>
        public jxTc.fxTB dWf0() { return MWnU; }
        /// <summary>
        /// Writes MWnU, the field that dWf0() returns. Nothing outside jxTz can call it.
        /// </summary>
        private void uWfv(jxTc.fxTB value)
        {
            MWnU = value;
        }
        

        public jxTc.fxTB TextFieldMode { get { return YWnY; } private set { YWnY = value; } }
        public jxTc.fxTB TextAreaMode { get { return AWn6; } private set { AWn6 = value; } }
        public jxTc.fxTB CheckboxMode { get { return vWnr; } private set { vWnr = value; } }
        public jxTc.fxTB RadioButtonMode { get { return FWnp; } private set { FWnp = value; } }
        public jxTc.fxTB DroplistMode { get { return GWnX; } private set { GWnX = value; } }
        public jxTc.fxTB ListBoxMode { get { return uWnA; } private set { uWnA = value; } }

        public jxTc.fxTB DynamicPanelMode { get { return rWnj; } private set { rWnj = value; } }
        public jxTc.fxTB RepeaterMode { get { return VWnL; } private set { VWnL = value; } }

        public jxTc.fxTB InlineFrameMode { get { return mWnz; } private set { mWnz = value; } }
        public jxTc.fxTB ImageMapMode { get { return dWUw; } private set { dWUw = value; } }
        public jxTc.fxTB ScreenshotMode { get { return wWUt; } private set { wWUt = value; } }

        public jxTc.fxTB StartInteraction { get { return dWUh; } private set { dWUh = value; } }
        public jxTc.fxTB EditNotes { get { return wWUM; } private set { wWUM = value; } }

        public jxTc.fxTB InsertImage { get { return tWUy; } private set { tWUy = value; } }

        /// <summary>
        /// Builds a new list on each call, holding exactly PointerIntersectMode followed by
        /// PointerContainsMode. Other modes such as ConnectorMode, RectangleMode or TextFieldMode
        /// are not included. Because each call allocates its own list, a caller that adds to or
        /// removes from the result does not affect later calls.
        /// </summary>
        public IEnumerable<jxTc.fxTB> Modes() {
            List<jxTc.fxTB> modes = new List<jxTc.fxTB>();
            modes.Add(PointerIntersectMode);
            modes.Add(PointerContainsMode);
            return modes;
        } 

        public jxTc.fxTB WebLayout { get { return cWUT; } private set { cWUT = value; } }
        public jxTc.fxTB PrintLayout { get { return bWU0; } private set { bWU0 = value; } }
        public jxTc.fxTB WidgetStyleDialog { get { return CWUv; } private set { CWUv = value; } }
        public jxTc.fxTB PageStyleDialog { get { return PWUs; } private set { PWUs = value; } }
        public jxTc.fxTB CustomFieldsDialog { get { return hWUm; } private set { hWUm = value; } }
        /// <summary>
        /// Uses the same get and set method pattern as the text mode command. Only code inside
        /// this partial class can replace this tools-menu dialog command.
        /// </summary>
        public jxTc.fxTB QWfN() { return TWUW; }
        /// <summary>
        /// Writes TWUW, the field that QWfN() returns. It is the third getter and setter method
        /// pair in this class, alongside BWfM with dWfy and dWf0 with uWfv.
        /// </summary>
        private void FWfS(jxTc.fxTB value)
        {
            TWUW = value;
        }

        public jxTc.fxTB GlobalVariablesDialog { get { return pWUB; } private set { pWUB = value; } }
        public jxTc.fxTB RaisedEventsDialog { get { return fWUJ; } private set { fWUJ = value; } }
        public jxTc.fxTB PreviewPrototype { get { return nWUu; } private set { nWUu = value; } }
        public jxTc.fxTB PreviewPrototypeOptions { get { return MWUq; } private set { MWUq = value; } }

        public jxTc.fxTB ValdeRo { get { return uWU4; } private set { uWU4 = value; } }
        /// <summary>
        /// SignInValdeRo and ValdeRo are instance members, unlike the static sign-out command
        /// below. Two jxTz instances can therefore hold different sign-in commands while sharing
        /// one sign-out command.
        /// </summary>
        public jxTc.fxTB SignInValdeRo { get { return SWUO; } private set { SWUO = value; } }
        /// <summary>
        /// Static, unlike every other command here, so one sign-out command is shared across all
        /// instances and can be read without one. It stays null until the private setter has run.
        /// </summary>
        public static jxTc.fxTB SignOutValdeRo { get { return jxTz.OWUR; } private set { jxTz.OWUR = value; } }

        public jxTc.fxTB ProxySettings { get { return vWUx; } private set { vWUx = value; } }
        public jxTc.fxTB ManageServers { get { return SWUa; } private set { SWUa = value; } }
        public jxTc.fxTB SignInQuaratiaOptions { get { return GWUi; } private set { GWUi = value; } }
        public jxTc.fxTB Prototype { get { return hWUg; } private set { hWUg = value; } }
        public jxTc.fxTB PrototypeOnePage { get { return OWUP; } private set { OWUP = value; } }
        public jxTc.fxTB Specification { get { return tWUk; } private set { tWUk = value; } }
        public jxTc.fxTB Configurations { get { return WWU3; } private set { WWU3 = value; } }
        public jxTc.fxTB GenerateSnapshotAsSvg { get { return aWU1; } private set { aWU1 = value; } }
        public jxTc.fxTB PublishOptions { get { return CWUK; } private set { CWUK = value; } }
        public jxTc.fxTB SpellCheck { get { return lWUQ; } private set { lWUQ = value; } }
        /// <summary>
        /// Like the other instance properties, this reads its field on each access. A later private
        /// assignment is seen by any caller that reads the property again, but not by code that
        /// stored the earlier value.
        /// </summary>
        public jxTc.fxTB ResetView { get { return wWUG; } private set { wWUG = value; } }
    }
}
