/*
 * Holds a large set of HMfC.RMfD objects, many built with the static root NMlv as first argument
 * and their own field identifier as name, together with a few shared static values and lookup
 * tables. Instance field initializers create those RMfD objects when a VMnk is constructed, in the
 * textual order of the declarations. The many fields declared without an initializer stay null
 * until something assigns them. Static fields, including AMlf, AMl0, the static RMfD slots and
 * qHMY, are shared by every VMnk rather than held per instance. The public properties at the end
 * give descriptive names to some of the readonly RMfD fields, so callers reach those objects
 * without touching the private fields.
 */
using Quaratia.Constants;
using System;
using System.Collections.Generic;
#nullable enable
#pragma warning disable CS1591
namespace OMn7
{
    public partial class VMnk
    {
        /// <summary>
        /// Public, static and not readonly, so any code may replace this single context at any time
        /// and every VMnk sees the same value; with no initializer it is null until first assigned.
        /// </summary>
        public static Quaratia.Platform.CommandContext AMlf;

        /// <summary>
        /// Root of every command declared below: each one is built with this as its first argument,
        /// so all of them sit under the "Quaratia.onCommand" name. It is static, so it exists
        /// before any instance field initializer runs and they can all safely refer to it.
        /// </summary>
        public static readonly HMfC.RMfD NMlv = new HMfC.RMfD(null, "Quaratia.onCommand", null);

        /// <summary>
        /// zMln, KMle and aMlW each come from nameof and so equal their own identifier, for example
        /// zMln holds "zMln"; renaming one of these fields silently changes its value, which
        /// matters to any code comparing against the text.
        /// </summary>
        public static readonly string zMln = nameof(zMln);
        public static readonly string KMle = nameof(KMle);
        /// <summary>
        /// readonly fixes only the reference: this one public list is shared by every VMnk, and its
        /// contents can still be added to or cleared by anything that can reach it.
        /// </summary>
        public static readonly List<string> AMl0 = new List<string>();
        public static readonly string aMlW = nameof(aMlW);

        /// <summary>
        /// Keyed by string and given StringComparer.Ordinal, which compares keys character by
        /// character with case counted and without culture rules, so "QMlZ" and "qmlz" are
        /// different keys.
        /// </summary>
        private readonly VVJB.cVJj<string, HMfC.RMfD> SMlX =
            new VVJB.cVJj<string, HMfC.RMfD>(StringComparer.Ordinal);

        /// <summary>
        /// From here through bMay each field is readonly and built with NMlv as parent and nameof
        /// of the field as its name, so QMlZ is created as new RMfD(NMlv, "QMlZ"); readonly means
        /// the object set during construction stays in place for this instance's whole life.
        /// </summary>
        private readonly HMfC.RMfD QMlZ = new HMfC.RMfD(NMlv, nameof(QMlZ));
        private readonly HMfC.RMfD RMlS = new HMfC.RMfD(NMlv, nameof(RMlS));

        private readonly HMfC.RMfD QMlu = new HMfC.RMfD(NMlv, nameof(QMlu));
        private readonly HMfC.RMfD mMlK = new HMfC.RMfD(NMlv, nameof(mMlK));
        private readonly HMfC.RMfD AMll = new HMfC.RMfD(NMlv, nameof(AMll));

        private readonly HMfC.RMfD kMla = new HMfC.RMfD(NMlv, nameof(kMla));
        private readonly HMfC.RMfD EMlk = new HMfC.RMfD(NMlv, nameof(EMlk));
        private readonly HMfC.RMfD bMl7 = new HMfC.RMfD(NMlv, nameof(bMl7));
        private readonly HMfC.RMfD sMlD = new HMfC.RMfD(NMlv, nameof(sMlD));

        private readonly HMfC.RMfD jMlC = new HMfC.RMfD(NMlv, nameof(jMlC));
        private readonly HMfC.RMfD xMlR = new HMfC.RMfD(NMlv, nameof(xMlR));
        private readonly HMfC.RMfD xMl6 = new HMfC.RMfD(NMlv, nameof(xMl6));

        private readonly HMfC.RMfD tMlP = new HMfC.RMfD(NMlv, nameof(tMlP));
        private readonly HMfC.RMfD YMl5 = new HMfC.RMfD(NMlv, nameof(YMl5));

        private readonly HMfC.RMfD yMl4 = new HMfC.RMfD(NMlv, nameof(yMl4));
        private readonly HMfC.RMfD QMl8 = new HMfC.RMfD(NMlv, nameof(QMl8));
        private readonly HMfC.RMfD lMlJ = new HMfC.RMfD(NMlv, nameof(lMlJ));
        private readonly HMfC.RMfD MMl2 = new HMfC.RMfD(NMlv, nameof(MMl2));

        private readonly HMfC.RMfD qMlp = new HMfC.RMfD(NMlv, nameof(qMlp));
        private readonly HMfC.RMfD aMlz = new HMfC.RMfD(NMlv, nameof(aMlz));
        private readonly HMfC.RMfD uMax = new HMfC.RMfD(NMlv, nameof(uMax));

        private readonly HMfC.RMfD IMar = new HMfC.RMfD(NMlv, nameof(IMar));
        private readonly HMfC.RMfD uMag = new HMfC.RMfD(NMlv, nameof(uMag));
        private readonly HMfC.RMfD lMaN = new HMfC.RMfD(NMlv, nameof(lMaN));
        private readonly HMfC.RMfD IMac = new HMfC.RMfD(NMlv, nameof(IMac));

        private readonly HMfC.RMfD uMaV = new HMfC.RMfD(NMlv, nameof(uMaV));
        private readonly HMfC.RMfD bMaI = new HMfC.RMfD(NMlv, nameof(bMaI));
        private readonly HMfC.RMfD bMay = new HMfC.RMfD(NMlv, nameof(bMay));

        /// <summary>
        /// These declarations have no initializer, so every one starts as null; unlike the fields
        /// above they are not readonly, and anything reading them must allow for null until a value
        /// has been stored.
        /// </summary>
        private HMfC.RMfD XMa1, XMaU, WMaO, mMaA, gMaM, AMaq;
        private HMfC.RMfD JMaL, GMaF, IMas, tMa9, jMaH, WMaT, cMaj, XMab;
        private HMfC.RMfD nMai, jMaB, VMaY, pMa3, FMaG, kMaE, mMaw;
        /// <summary>
        /// Static, unlike its neighbours: one slot shared by all VMnk instances, null until set,
        /// and a write made through any instance is seen by every other.
        /// </summary>
        private static HMfC.RMfD fMat;
        private HMfC.RMfD cMad, wMam, QMah, LMao, wMaQ, LMaf, bMav, QMan;
        private HMfC.RMfD FMae, lMa0, gMaW, bMaX, RMaZ, KMaS, NMau, vMaK;
        private HMfC.RMfD OMal, oMaa, aMak, EMa7, VMaD, nMaC, jMaR, XMa6;
        private HMfC.RMfD NMaP, qMa5, xMa4, dMa8, nMaJ, dMa2, VMap, sMaz;

        /// <summary>
        /// From here on the initialized fields drop readonly: each is still built as new RMfD(NMlv,
        /// own name) when a VMnk is constructed, but may be replaced later, and two VMnk instances
        /// each get their own separate object carrying the same name.
        /// </summary>
        private HMfC.RMfD gMkx = new HMfC.RMfD(NMlv, nameof(gMkx));

        private HMfC.RMfD cMkr = new HMfC.RMfD(NMlv, nameof(cMkr));
        private HMfC.RMfD MMkg = new HMfC.RMfD(NMlv, nameof(MMkg));
        private HMfC.RMfD HMkN = new HMfC.RMfD(NMlv, nameof(HMkN));
        private HMfC.RMfD uMkc = new HMfC.RMfD(NMlv, nameof(uMkc));

        private HMfC.RMfD HMkV = new HMfC.RMfD(NMlv, nameof(HMkV));
        private HMfC.RMfD aMkI = new HMfC.RMfD(NMlv, nameof(aMkI));
        private HMfC.RMfD xMky = new HMfC.RMfD(NMlv, nameof(xMky));

        private HMfC.RMfD WMk1 = new HMfC.RMfD(NMlv, nameof(WMk1));
        private HMfC.RMfD EMkU = new HMfC.RMfD(NMlv, nameof(EMkU));
        private HMfC.RMfD kMkO = new HMfC.RMfD(NMlv, nameof(kMkO));

        private HMfC.RMfD KMkA = new HMfC.RMfD(NMlv, nameof(KMkA));

        private HMfC.RMfD QMkM = new HMfC.RMfD(NMlv, nameof(QMkM));
        private HMfC.RMfD tMkq = new HMfC.RMfD(NMlv, nameof(tMkq));
        private HMfC.RMfD eMkL = new HMfC.RMfD(NMlv, nameof(eMkL));
        private HMfC.RMfD NMkF = new HMfC.RMfD(NMlv, nameof(NMkF));
        private HMfC.RMfD qMks = new HMfC.RMfD(NMlv, nameof(qMks));

        private HMfC.RMfD kMk9 = new HMfC.RMfD(NMlv, nameof(kMk9));
        private HMfC.RMfD UMkH = new HMfC.RMfD(NMlv, nameof(UMkH));
        private HMfC.RMfD UMkT = new HMfC.RMfD(NMlv, nameof(UMkT));
        private HMfC.RMfD gMkj = new HMfC.RMfD(NMlv, nameof(gMkj));
        private HMfC.RMfD uMkb = new HMfC.RMfD(NMlv, nameof(uMkb));

        private HMfC.RMfD NMki = new HMfC.RMfD(NMlv, nameof(NMki));
        private HMfC.RMfD nMkB = new HMfC.RMfD(NMlv, nameof(nMkB));
        private HMfC.RMfD CMkY = new HMfC.RMfD(NMlv, nameof(CMkY));
        private HMfC.RMfD dMk3 = new HMfC.RMfD(NMlv, nameof(dMk3));
        private HMfC.RMfD oMkG = new HMfC.RMfD(NMlv, nameof(oMkG));

        private HMfC.RMfD kMkE = new HMfC.RMfD(NMlv, nameof(kMkE));
        private HMfC.RMfD rMkw = new HMfC.RMfD(NMlv, nameof(rMkw));
        private HMfC.RMfD pMkt = new HMfC.RMfD(NMlv, nameof(pMkt));
        private HMfC.RMfD hMkd = new HMfC.RMfD(NMlv, nameof(hMkd));
        private HMfC.RMfD yMkm = new HMfC.RMfD(NMlv, nameof(yMkm));

        private HMfC.RMfD FMkh = new HMfC.RMfD(NMlv, nameof(FMkh));
        private HMfC.RMfD qMko = new HMfC.RMfD(NMlv, nameof(qMko));
        private HMfC.RMfD dMkQ = new HMfC.RMfD(NMlv, nameof(dMkQ));
        private HMfC.RMfD jMkf = new HMfC.RMfD(NMlv, nameof(jMkf));

        private HMfC.RMfD HMkv = new HMfC.RMfD(NMlv, nameof(HMkv));
        private HMfC.RMfD oMkn = new HMfC.RMfD(NMlv, nameof(oMkn));
        private HMfC.RMfD LMke = new HMfC.RMfD(NMlv, nameof(LMke));
        private HMfC.RMfD iMk0 = new HMfC.RMfD(NMlv, nameof(iMk0));

        private HMfC.RMfD YMkW = new HMfC.RMfD(NMlv, nameof(YMkW));
        private HMfC.RMfD yMkX = new HMfC.RMfD(NMlv, nameof(yMkX));
        private HMfC.RMfD nMkZ = new HMfC.RMfD(NMlv, nameof(nMkZ));
        private HMfC.RMfD XMkS = new HMfC.RMfD(NMlv, nameof(XMkS));
        private HMfC.RMfD iMku = new HMfC.RMfD(NMlv, nameof(iMku));

        private HMfC.RMfD NMkK = new HMfC.RMfD(NMlv, nameof(NMkK));
        private HMfC.RMfD IMkl = new HMfC.RMfD(NMlv, nameof(IMkl));
        private HMfC.RMfD hMka = new HMfC.RMfD(NMlv, nameof(hMka));
        private HMfC.RMfD UMkk = new HMfC.RMfD(NMlv, nameof(UMkk));

        private HMfC.RMfD qMk7 = new HMfC.RMfD(NMlv, nameof(qMk7));
        private HMfC.RMfD fMkD = new HMfC.RMfD(NMlv, nameof(fMkD));
        private HMfC.RMfD XMkC = new HMfC.RMfD(NMlv, nameof(XMkC));
        private HMfC.RMfD AMkR = new HMfC.RMfD(NMlv, nameof(AMkR));

        private HMfC.RMfD QMk6 = new HMfC.RMfD(NMlv, nameof(QMk6));
        private HMfC.RMfD eMkP = new HMfC.RMfD(NMlv, nameof(eMkP));
        private HMfC.RMfD mMk5 = new HMfC.RMfD(NMlv, nameof(mMk5));
        private HMfC.RMfD vMk4 = new HMfC.RMfD(NMlv, nameof(vMk4));
        private HMfC.RMfD DMk8 = new HMfC.RMfD(NMlv, nameof(DMk8));

        private HMfC.RMfD gMkJ = new HMfC.RMfD(NMlv, nameof(gMkJ));
        private HMfC.RMfD IMk2 = new HMfC.RMfD(NMlv, nameof(IMk2));

        private HMfC.RMfD uMkp = new HMfC.RMfD(NMlv, nameof(uMkp));

        private HMfC.RMfD jMkz = new HMfC.RMfD(NMlv, nameof(jMkz));

        private HMfC.RMfD TM7x = new HMfC.RMfD(NMlv, nameof(TM7x));

        private HMfC.RMfD tM7r = new HMfC.RMfD(NMlv, nameof(tM7r));
        private HMfC.RMfD qM7g = new HMfC.RMfD(NMlv, nameof(qM7g));
        private HMfC.RMfD EM7N = new HMfC.RMfD(NMlv, nameof(EM7N));

        private HMfC.RMfD GM7c = new HMfC.RMfD(NMlv, nameof(GM7c));

        private HMfC.RMfD YM7V = new HMfC.RMfD(NMlv, nameof(YM7V));

        private HMfC.RMfD BM7I = new HMfC.RMfD(NMlv, nameof(BM7I));

        private HMfC.RMfD aM7y = new HMfC.RMfD(NMlv, nameof(aM7y));

        private HMfC.RMfD lM71 = new HMfC.RMfD(NMlv, nameof(lM71));

        private HMfC.RMfD iM7U = new HMfC.RMfD(NMlv, nameof(iM7U));
        private HMfC.RMfD sM7O = new HMfC.RMfD(NMlv, nameof(sM7O));
        private HMfC.RMfD iM7A = new HMfC.RMfD(NMlv, nameof(iM7A));
        private HMfC.RMfD vM7M = new HMfC.RMfD(NMlv, nameof(vM7M));
        private HMfC.RMfD SM7q = new HMfC.RMfD(NMlv, nameof(SM7q));
        /// <summary>
        /// Like the other static RMfD fields below, this one has no initializer, so it is shared by
        /// every instance and stays null until assigned, rather than getting a fresh object per
        /// VMnk as the surrounding instance fields do.
        /// </summary>
        private static HMfC.RMfD vM7L;

        private HMfC.RMfD FM7F = new HMfC.RMfD(NMlv, nameof(FM7F));
        private HMfC.RMfD XM7s = new HMfC.RMfD(NMlv, nameof(XM7s));
        private HMfC.RMfD HM79 = new HMfC.RMfD(NMlv, nameof(HM79));
        private HMfC.RMfD LM7H = new HMfC.RMfD(NMlv, nameof(LM7H));
        private HMfC.RMfD SM7T = new HMfC.RMfD(NMlv, nameof(SM7T));
        private HMfC.RMfD xM7j = new HMfC.RMfD(NMlv, nameof(xM7j));
        private HMfC.RMfD wM7b = new HMfC.RMfD(NMlv, nameof(wM7b));
        private HMfC.RMfD vM7i = new HMfC.RMfD(NMlv, nameof(vM7i));
        private HMfC.RMfD MM7B = new HMfC.RMfD(NMlv, nameof(MM7B));
        private HMfC.RMfD yM7Y = new HMfC.RMfD(NMlv, nameof(yM7Y));
        private HMfC.RMfD XM73 = new HMfC.RMfD(NMlv, nameof(XM73));
        private static HMfC.RMfD hM7G;
        private static HMfC.RMfD JM7E;
        private static HMfC.RMfD VM7w;
        private static HMfC.RMfD aM7t;
        private static HMfC.RMfD BM7d;
        private static HMfC.RMfD oM7m;
        private static HMfC.RMfD MM7h;
        private static HMfC.RMfD FM7o;
        private static HMfC.RMfD QM7Q;
        private static HMfC.RMfD tM7f;
        private static HMfC.RMfD YM7v;
        /// <summary>
        /// The only field here of type NMoE.tMoG; it is an instance field without an initializer,
        /// so it starts as null.
        /// </summary>
        private NMoE.tMoG hM7n;

        private static HMfC.RMfD GM7e;

        private static HMfC.RMfD HM70;

        private static HMfC.RMfD lM7W;

        /// <summary>
        /// An initialized instance field placed among static slots: its RMfD(NMlv, "BM7X") is
        /// created per VMnk, even though the fields around it are shared and start as null.
        /// </summary>
        private HMfC.RMfD BM7X = new HMfC.RMfD(NMlv, nameof(BM7X));

        private static HMfC.RMfD QM7Z;

        private static HMfC.RMfD lM7S;

        private static HMfC.RMfD NM7u;
        private static HMfC.RMfD FM7K;
        private static HMfC.RMfD UM7l;
        private static HMfC.RMfD QM7a;
        private static HMfC.RMfD yM7k;
        private static HMfC.RMfD HM77;
        private static HMfC.RMfD pM7D;
        private static HMfC.RMfD LM7C;
        private HMfC.RMfD jM7R = new HMfC.RMfD(NMlv, nameof(jM7R));
        private HMfC.RMfD iM76 = new HMfC.RMfD(NMlv, nameof(iM76));

        private HMfC.RMfD dM7P = new HMfC.RMfD(NMlv, nameof(dM7P));

        private static HMfC.RMfD SM75;

        private HMfC.RMfD IM74 = new HMfC.RMfD(NMlv, nameof(IM74));

        private HMfC.RMfD BM78 = new HMfC.RMfD(NMlv, nameof(BM78));

        private HMfC.RMfD yM7J = new HMfC.RMfD(NMlv, nameof(yM7J));

        private HMfC.RMfD JM72 = new HMfC.RMfD(NMlv, nameof(JM72));
        private HMfC.RMfD jM7p = new HMfC.RMfD(NMlv, nameof(jM7p));
        private HMfC.RMfD CM7z = new HMfC.RMfD(NMlv, nameof(CM7z));
        private HMfC.RMfD zMDx = new HMfC.RMfD(NMlv, nameof(zMDx));

        private HMfC.RMfD EMDr = new HMfC.RMfD(NMlv, nameof(EMDr));
        private HMfC.RMfD YMDg = new HMfC.RMfD(NMlv, nameof(YMDg));
        private HMfC.RMfD iMDN = new HMfC.RMfD(NMlv, nameof(iMDN));
        private HMfC.RMfD oMDc = new HMfC.RMfD(NMlv, nameof(oMDc));

        private HMfC.RMfD fMDV = new HMfC.RMfD(NMlv, nameof(fMDV));
        private HMfC.RMfD sMDI = new HMfC.RMfD(NMlv, nameof(sMDI));
        private HMfC.RMfD LMDy = new HMfC.RMfD(NMlv, nameof(LMDy));

        private HMfC.RMfD DMD1 = new HMfC.RMfD(NMlv, nameof(DMD1));
        private HMfC.RMfD RMDU = new HMfC.RMfD(NMlv, nameof(RMDU));

        private HMfC.RMfD OMDO = new HMfC.RMfD(NMlv, nameof(OMDO));

        private HMfC.RMfD RMDA = new HMfC.RMfD(NMlv, nameof(RMDA));
        private HMfC.RMfD BMDM = new HMfC.RMfD(NMlv, nameof(BMDM));

        private HMfC.RMfD oMDq = new HMfC.RMfD(NMlv, nameof(oMDq));
        private HMfC.RMfD zMDL = new HMfC.RMfD(NMlv, nameof(zMDL));
        private HMfC.RMfD UMDF = new HMfC.RMfD(NMlv, nameof(UMDF));
        private HMfC.RMfD NMDs = new HMfC.RMfD(NMlv, nameof(NMDs));

        private HMfC.RMfD YMD9 = new HMfC.RMfD(NMlv, nameof(YMD9));
        private HMfC.RMfD tMDH = new HMfC.RMfD(NMlv, nameof(tMDH));
        private HMfC.RMfD kMDT = new HMfC.RMfD(NMlv, nameof(kMDT));
        private HMfC.RMfD TMDj = new HMfC.RMfD(NMlv, nameof(TMDj));
        private HMfC.RMfD JMDb = new HMfC.RMfD(NMlv, nameof(JMDb));
        private HMfC.RMfD JMDi = new HMfC.RMfD(NMlv, nameof(JMDi));
        private HMfC.RMfD mMDB = new HMfC.RMfD(NMlv, nameof(mMDB));
        private HMfC.RMfD rMDY = new HMfC.RMfD(NMlv, nameof(rMDY));
        private HMfC.RMfD NMD3 = new HMfC.RMfD(NMlv, nameof(NMD3));
        private HMfC.RMfD gMDG = new HMfC.RMfD(NMlv, nameof(gMDG));
        private HMfC.RMfD nMDE = new HMfC.RMfD(NMlv, nameof(nMDE));
        private HMfC.RMfD QMDw = new HMfC.RMfD(NMlv, nameof(QMDw));

        private HMfC.RMfD uMDt = new HMfC.RMfD(NMlv, nameof(uMDt));
        private HMfC.RMfD tMDd = new HMfC.RMfD(NMlv, nameof(tMDd));
        private HMfC.RMfD KMDm = new HMfC.RMfD(NMlv, nameof(KMDm));

        private HMfC.RMfD IMDh = new HMfC.RMfD(NMlv, nameof(IMDh));
        private HMfC.RMfD jMDo = new HMfC.RMfD(NMlv, nameof(jMDo));

        private HMfC.RMfD RMDQ = new HMfC.RMfD(NMlv, nameof(RMDQ));

        private HMfC.RMfD uMDf = new HMfC.RMfD(NMlv, nameof(uMDf));

        private HMfC.RMfD uMDv = new HMfC.RMfD(NMlv, nameof(uMDv));
        private HMfC.RMfD qMDn = new HMfC.RMfD(NMlv, nameof(qMDn));
        private HMfC.RMfD wMDe = new HMfC.RMfD(NMlv, nameof(wMDe));
        private HMfC.RMfD GMD0 = new HMfC.RMfD(NMlv, nameof(GMD0));
        private HMfC.RMfD VMDW = new HMfC.RMfD(NMlv, nameof(VMDW));

        /// <summary>
        /// These three dictionaries are readonly with no initializer, so only a VMnk constructor
        /// can assign them; if none does they stay null and any use throws NullReferenceException.
        /// Once filled, reading an absent AxKeys through the indexer throws KeyNotFoundException,
        /// so TryGetValue is the way to probe.
        /// </summary>
        public readonly Dictionary<AxKeys, HMfC.RMfD> kMDX;
        public readonly Dictionary<AxKeys, HMfC.RMfD> EMDZ;
        public readonly Dictionary<AxKeys, HMfC.RMfD> FMDS;

        /// <summary>
        /// Static reference to a VMnk, shared across all instances and set explicitly to null,
        /// which matches the default a static reference field would have anyway.
        /// </summary>
        private static VMnk qHMY = null;


        /// <summary>
        /// Each property below is expression-bodied and returns its matching readonly field, so
        /// repeated reads give the same object for a given VMnk. The name stored inside is the
        /// field's, so SyncOuterObject returns an RMfD created with the name "QMlZ", not
        /// "SyncOuterObject".
        /// </summary>
        public HMfC.RMfD SyncOuterObject => QMlZ;
        public HMfC.RMfD UpdateEditors => RMlS;
        public HMfC.RMfD CloseOuterObject => QMlu;
        public HMfC.RMfD CloseAllTabs => mMlK;
        public HMfC.RMfD SetCurrentNotesView => AMll;
        public HMfC.RMfD NextOuterObject => kMla;
        public HMfC.RMfD PreviousOuterObject => EMlk;
        /// <summary>
        /// The VisibleOrder pair maps to bMl7 and sMlD, objects distinct from the kMla and EMlk
        /// behind NextOuterObject and PreviousOuterObject, so the two variants can be told apart by
        /// reference.
        /// </summary>
        public HMfC.RMfD NextOuterObjectVisibleOrder => bMl7;
        public HMfC.RMfD PreviousOuterObjectVisibleOrder => sMlD;
        public HMfC.RMfD PrintSetup => jMlC;
        public HMfC.RMfD PrintOuterObject => xMlR;
        public HMfC.RMfD PrintDocument => xMl6;
        /// <summary>
        /// The last two properties expose tMlP and YMl5, created as RMfD(NMlv, "tMlP") and
        /// RMfD(NMlv, "YMl5"); every property here maps to a readonly field, so none exposes an
        /// object that can be swapped after construction.
        /// </summary>
        public HMfC.RMfD ExportToImageOuterObject => tMlP;
        public HMfC.RMfD ExportToImageDocument => YMl5;
    }
}
