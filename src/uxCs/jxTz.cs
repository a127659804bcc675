/*
 * Declares storage for jxTz: a large set of jxTc.fxTB values, a few shared static values, three
 * key-indexed tables and a static slot of the class's own type. The readonly fields can be set
 * only in an initializer or constructor, so each instance fixes them once. The non-readonly fields
 * can be reassigned later by any code in the class. Getter-only properties at the end let outside
 * code read fourteen of the readonly values but not replace them.
 */
namespace uxCs
{
    using Quaratia.Constants;
    using Quaratia.Platform;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public partial class jxTz
    {
        /// <summary>
        /// Public, static and not readonly, so any code can replace this CommandContext at any
        /// time, and every jxTz instance and every caller sees the same current value.
        /// </summary>
        public static CommandContext XWN8;
        /// <summary>
        /// Static readonly, so one fxTB is shared across all instances, fixed during type
        /// initialization and never replaceable afterwards.
        /// </summary>
        public static readonly jxTc.fxTB XWNd;
        /// <summary>
        /// Static readonly strings are fixed after type initialization, and because strings are
        /// immutable these cannot change at all once set, unlike the list in qWNF.
        /// </summary>
        public static readonly string MWN9;
        public static readonly string TWNH;
        /// <summary>
        /// Only the list reference is fixed. Readonly does not stop items being added or removed,
        /// and since the field is public and static, any caller can change contents that every
        /// instance shares.
        /// </summary>
        public static readonly List<string> qWNF;
        public static readonly string AWNV;
        /// <summary>
        /// Set once per instance, pairing string keys with fxTB values in the form the sPO.LPv type
        /// defines. Only the reference is fixed by readonly.
        /// </summary>
        private readonly sPO.LPv<string, jxTc.fxTB> bWN2;
        /// <summary>
        /// This field and the thirteen after it are the readonly backing fields for the public
        /// properties below. Because they are readonly, each property returns the same value for
        /// the whole life of the instance.
        /// </summary>
        private readonly jxTc.fxTB syncOuterObject;
        private readonly jxTc.fxTB updateEditors;
        private readonly jxTc.fxTB closeOuterObject;
        private readonly jxTc.fxTB closeAllTabs;
        private readonly jxTc.fxTB setCurrentNotesView;
        private readonly jxTc.fxTB nextOuterObject;
        private readonly jxTc.fxTB previousOuterObject;
        private readonly jxTc.fxTB nextOuterObjectVisibleOrder;
        private readonly jxTc.fxTB previousOuterObjectVisibleOrder;
        private readonly jxTc.fxTB printSetup;
        private readonly jxTc.fxTB printOuterObject;
        private readonly jxTc.fxTB printDocument;
        private readonly jxTc.fxTB exportToImageOuterObject;
        private readonly jxTc.fxTB exportToImageDocument;
        /// <summary>
        /// Being private and readonly, these fields can be read only by code inside jxTz, including
        /// its nested types, and assigned only during construction.
        /// </summary>
        private readonly jxTc.fxTB FWNj;
        private readonly jxTc.fxTB tWNL;
        private readonly jxTc.fxTB sWNz;
        private readonly jxTc.fxTB JWSw;
        private readonly jxTc.fxTB iWSt;
        private readonly jxTc.fxTB UWSh;
        private readonly jxTc.fxTB gWSM;
        private readonly jxTc.fxTB UWSy;
        private readonly jxTc.fxTB tWST;
        private readonly jxTc.fxTB NWS0;
        private readonly jxTc.fxTB RWSv;
        private readonly jxTc.fxTB nWSs;
        private readonly jxTc.fxTB yWSm;
        private readonly jxTc.fxTB WWSW;
        /// <summary>
        /// From here on most fields drop readonly, so any method of jxTz may assign or replace them
        /// after construction. Code that reads one must allow for it having changed or never having
        /// been set.
        /// </summary>
        private jxTc.fxTB yWSB;
        private jxTc.fxTB OWSJ;
        private jxTc.fxTB GWSu;
        private jxTc.fxTB UWSq;
        private jxTc.fxTB OWS4;
        private jxTc.fxTB IWSO;
        private jxTc.fxTB NWSR;
        private jxTc.fxTB hWSx;
        private jxTc.fxTB cWSa;
        private jxTc.fxTB HWSi;
        private jxTc.fxTB lWSg;
        private jxTc.fxTB PWSP;
        private jxTc.fxTB uWSk;
        private jxTc.fxTB RWS3;
        private jxTc.fxTB uWS1;
        private jxTc.fxTB xWSK;
        private jxTc.fxTB cWSQ;
        private jxTc.fxTB cWSG;
        private jxTc.fxTB SWSE;
        private jxTc.fxTB aWSI;
        private jxTc.fxTB wWSl;
        /// <summary>
        /// Static, unlike its neighbours: a single slot shared by every jxTz instance, so assigning
        /// it from one instance changes what all others see.
        /// </summary>
        private static jxTc.fxTB AWSZ;
        private jxTc.fxTB FWSC;
        private jxTc.fxTB KWSb;
        private jxTc.fxTB iWSD;
        private jxTc.fxTB NWS7;
        private jxTc.fxTB nWSo;
        private jxTc.fxTB WWS8;
        private jxTc.fxTB uWSd;
        private jxTc.fxTB dWS9;
        private jxTc.fxTB BWSH;
        private jxTc.fxTB VWSF;
        private jxTc.fxTB DWSV;
        private jxTc.fxTB xWS2;
        private jxTc.fxTB sWSf;
        private jxTc.fxTB aWS5;
        private jxTc.fxTB rWSe;
        private jxTc.fxTB TWSc;
        private jxTc.fxTB GWSN;
        private jxTc.fxTB TWSS;
        private jxTc.fxTB tWSn;
        private jxTc.fxTB lWSU;
        private jxTc.fxTB OWSY;
        private jxTc.fxTB yWS6;
        private jxTc.fxTB NWSr;
        private jxTc.fxTB kWSp;
        private jxTc.fxTB dWSX;
        private jxTc.fxTB UWSA;
        private jxTc.fxTB jWSj;
        private jxTc.fxTB MWSL;
        private jxTc.fxTB pWSz;
        private jxTc.fxTB uWnw;
        private jxTc.fxTB QWnt;
        private jxTc.fxTB KWnh;
        private jxTc.fxTB oWnM;
        private jxTc.fxTB nWny;
        private jxTc.fxTB gWnT;
        private jxTc.fxTB bWn0;
        private jxTc.fxTB cWnv;
        private jxTc.fxTB oWns;
        private jxTc.fxTB QWnm;
        private jxTc.fxTB wWnW;
        private jxTc.fxTB sWnB;
        private jxTc.fxTB BWnJ;
        private jxTc.fxTB TWnu;
        private jxTc.fxTB tWnq;
        private jxTc.fxTB NWn4;
        private jxTc.fxTB yWnO;
        private jxTc.fxTB DWnR;
        private jxTc.fxTB SWnx;
        private jxTc.fxTB UWna;
        private jxTc.fxTB OWni;
        private jxTc.fxTB UWng;
        private jxTc.fxTB CWnP;
        private jxTc.fxTB iWnk;
        private jxTc.fxTB uWn3;
        private jxTc.fxTB cWn1;
        private jxTc.fxTB wWnK;
        private jxTc.fxTB BWnQ;
        private jxTc.fxTB oWnG;
        private jxTc.fxTB fWnE;
        private jxTc.fxTB BWnI;
        private jxTc.fxTB eWnl;
        private jxTc.fxTB GWnZ;
        private jxTc.fxTB sWnC;
        private jxTc.fxTB GWnb;
        private jxTc.fxTB pWnD;
        private jxTc.fxTB HWn7;
        private jxTc.fxTB RWno;
        private jxTc.fxTB wWn8;
        private jxTc.fxTB kWnd;
        private jxTc.fxTB YWn9;
        private jxTc.fxTB EWnH;
        private jxTc.fxTB LWnF;
        private jxTc.fxTB QWnV;
        private jxTc.fxTB dWn2;
        private jxTc.fxTB kWnf;
        private jxTc.fxTB EWn5;
        private jxTc.fxTB EWne;
        private jxTc.fxTB EWnc;
        private jxTc.fxTB VWnN;
        private jxTc.fxTB rWnS;
        private jxTc.fxTB kWnn;
        private jxTc.fxTB MWnU;
        private jxTc.fxTB YWnY;
        private jxTc.fxTB AWn6;
        private jxTc.fxTB vWnr;
        private jxTc.fxTB FWnp;
        private jxTc.fxTB GWnX;
        private jxTc.fxTB uWnA;
        private jxTc.fxTB rWnj;
        private jxTc.fxTB VWnL;
        private jxTc.fxTB mWnz;
        private jxTc.fxTB dWUw;
        private jxTc.fxTB wWUt;
        private jxTc.fxTB dWUh;
        private jxTc.fxTB wWUM;
        private jxTc.fxTB tWUy;
        private jxTc.fxTB cWUT;
        private jxTc.fxTB bWU0;
        private jxTc.fxTB CWUv;
        private jxTc.fxTB PWUs;
        private jxTc.fxTB hWUm;
        private jxTc.fxTB TWUW;
        private jxTc.fxTB pWUB;
        private jxTc.fxTB fWUJ;
        private jxTc.fxTB nWUu;
        private jxTc.fxTB MWUq;
        private jxTc.fxTB uWU4;
        private jxTc.fxTB SWUO;
        /// <summary>
        /// Another static field in the middle of instance fields. Its value is class-wide, not per
        /// object, even though it is declared alongside per-instance ones.
        /// </summary>
        private static jxTc.fxTB OWUR;
        private jxTc.fxTB vWUx;
        private jxTc.fxTB SWUa;
        private jxTc.fxTB GWUi;
        private jxTc.fxTB hWUg;
        private jxTc.fxTB OWUP;
        private jxTc.fxTB tWUk;
        private jxTc.fxTB WWU3;
        private jxTc.fxTB aWU1;
        private jxTc.fxTB CWUK;
        private jxTc.fxTB lWUQ;
        private jxTc.fxTB wWUG;
        /// <summary>
        /// This run of static fields, like AWSZ and OWUR above, is shared class-wide. A change made
        /// while working with one instance is visible through every instance.
        /// </summary>
        private static jxTc.fxTB gWUE;
        private static jxTc.fxTB XWUI;
        private static jxTc.fxTB hWUl;
        private static jxTc.fxTB NWUZ;
        private static jxTc.fxTB SWUC;
        private static jxTc.fxTB MWUb;
        private static jxTc.fxTB jWUD;
        private static jxTc.fxTB gWU7;
        private static jxTc.fxTB DWUo;
        private static jxTc.fxTB TWU8;
        private static jxTc.fxTB dWUd;
        /// <summary>
        /// The only field in this list whose type is not fxTB. It holds an SxTg.ExTU and is not
        /// readonly, so it can be replaced after construction.
        /// </summary>
        private SxTg.ExTU lWU9;
        private static jxTc.fxTB IWUH;
        private static jxTc.fxTB pWUF;
        private static jxTc.fxTB hWUV;
        private jxTc.fxTB aWU2;
        private static jxTc.fxTB mWUf;
        private static jxTc.fxTB HWU5;
        private static jxTc.fxTB iWUe;
        private static jxTc.fxTB JWUc;
        private static jxTc.fxTB hWUN;
        private static jxTc.fxTB fWUS;
        private static jxTc.fxTB oWUn;
        private static jxTc.fxTB gWUU;
        private static jxTc.fxTB DWUY;
        private static jxTc.fxTB YWU6;
        /// <summary>
        /// Back to per-instance, non-readonly fields. Each jxTz keeps its own copy of these.
        /// </summary>
        private jxTc.fxTB GWUr;
        private jxTc.fxTB FWUp;
        private jxTc.fxTB iWUX;
        private static jxTc.fxTB nWUA;
        private jxTc.fxTB vWUj;
        private jxTc.fxTB kWUL;
        private jxTc.fxTB NWUz;
        private jxTc.fxTB mWYw;
        private jxTc.fxTB lWYt;
        private jxTc.fxTB pWYh;
        private jxTc.fxTB DWYM;
        private jxTc.fxTB VWYy;
        private jxTc.fxTB UWYT;
        private jxTc.fxTB gWY0;
        private jxTc.fxTB fWYv;
        private jxTc.fxTB qWYs;
        private jxTc.fxTB wWYm;
        private jxTc.fxTB FWYW;
        private jxTc.fxTB AWYB;
        private jxTc.fxTB oWYJ;
        private jxTc.fxTB kWYu;
        private jxTc.fxTB FWYq;
        private jxTc.fxTB hWY4;
        private jxTc.fxTB mWYO;
        private jxTc.fxTB EWYR;
        private jxTc.fxTB oWYx;
        private jxTc.fxTB kWYa;
        private jxTc.fxTB OWYi;
        private jxTc.fxTB RWYg;
        private jxTc.fxTB nWYP;
        private jxTc.fxTB EWYk;
        private jxTc.fxTB aWY3;
        private jxTc.fxTB TWY1;
        private jxTc.fxTB SWYK;
        private jxTc.fxTB AWYQ;
        private jxTc.fxTB CWYG;
        private jxTc.fxTB wWYE;
        private jxTc.fxTB QWYI;
        private jxTc.fxTB tWYl;
        private jxTc.fxTB jWYZ;
        private jxTc.fxTB kWYC;
        private jxTc.fxTB OWYb;
        private jxTc.fxTB sWYD;
        private jxTc.fxTB eWY7;
        private jxTc.fxTB SWYo;
        private jxTc.fxTB jWY8;
        private jxTc.fxTB aWYd;
        private jxTc.fxTB mWY9;
        private jxTc.fxTB nWYH;
        private jxTc.fxTB JWYF;
        private jxTc.fxTB QWYV;
        /// <summary>
        /// Public readonly dictionaries keyed by AxKeys. Readonly fixes only the reference, so
        /// outside code can still add, overwrite or remove entries. Add with a key already present
        /// throws ArgumentException, while the indexer setter silently overwrites it.
        /// </summary>
        public readonly Dictionary<AxKeys, jxTc.fxTB> AWY2;
        /// <summary>
        /// Because the three tables are separate, the same AxKeys value can map to a different fxTB
        /// in each. Reading a missing key through the indexer throws KeyNotFoundException, so
        /// lookups that may miss should use TryGetValue.
        /// </summary>
        public readonly Dictionary<AxKeys, jxTc.fxTB> nWYf;
        public readonly Dictionary<AxKeys, jxTc.fxTB> TWY5;
        /// <summary>
        /// Static field typed as the class itself: one jxTz reference shared by the whole class,
        /// holding whichever instance was last assigned, and null until then.
        /// </summary>
        private static jxTz SIyR;

        /// <summary>
        /// Getter-only, so callers can read syncOuterObject but not replace it. Because the backing
        /// field is readonly, repeated calls on the same instance return the same value.
        /// </summary>
        public jxTc.fxTB SyncOuterObject
        {
            get { return syncOuterObject; }
        }

        public jxTc.fxTB UpdateEditors
        {
            get { return updateEditors; }
        }

        /// <summary>
        /// Like every property here, it has no setter and no null check. A backing field left
        /// unassigned during construction comes back as its type's default value.
        /// </summary>
        public jxTc.fxTB CloseOuterObject
        {
            get { return closeOuterObject; }
        }

        public jxTc.fxTB CloseAllTabs
        {
            get { return closeAllTabs; }
        }

        public jxTc.fxTB SetCurrentNotesView
        {
            get { return setCurrentNotesView; }
        }

        /// <summary>
        /// NextOuterObject and PreviousOuterObject each have a counterpart with a VisibleOrder
        /// suffix. These are separate fields, so each pair can hold different fxTB values.
        /// </summary>
        public jxTc.fxTB NextOuterObject
        {
            get { return nextOuterObject; }
        }

        public jxTc.fxTB PreviousOuterObject
        {
            get { return previousOuterObject; }
        }

        public jxTc.fxTB NextOuterObjectVisibleOrder
        {
            get { return nextOuterObjectVisibleOrder; }
        }

        public jxTc.fxTB PreviousOuterObjectVisibleOrder
        {
            get { return previousOuterObjectVisibleOrder; }
        }

        /// <summary>
        /// The three Print properties return three distinct readonly fields. Replacing what any of
        /// them returns requires changing construction, not assigning through the property.
        /// </summary>
        public jxTc.fxTB PrintSetup
        {
            get { return printSetup; }
        }

        public jxTc.fxTB PrintOuterObject
        {
            get { return printOuterObject; }
        }

        public jxTc.fxTB PrintDocument
        {
            get { return printDocument; }
        }

        public jxTc.fxTB ExportToImageOuterObject
        {
            get { return exportToImageOuterObject; }
        }

        /// <summary>
        /// Last of the fourteen exposed values. As with the others, the getter hands back the
        /// stored field directly rather than a copy or a newly built value.
        /// </summary>
        public jxTc.fxTB ExportToImageDocument
        {
            get { return exportToImageDocument; }
        }
    }
}
