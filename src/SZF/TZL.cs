/*
 * Keeps an ordered collection of items and a list of selected item ids, and raises weak events
 * when the selection or related state changes. Selection is changed through du3, which wraps the
 * work in a host update, refreshes the old selected items through VSV, replaces the id list via
 * xLW7 and then raises the SKk handlers. xLW7, oLWD and kLWC each raise the PK7 handlers through
 * ILW6. Items are looked up by id or by position in HKn, and the first selected id is treated as
 * the primary selection. Most other members are plain flag accessors and add, remove and raise
 * methods for the events.
 */
using eVaz;
using fD0;
using HK1p;
using Jx18;
using LVaf;
using pIyO;
using RP2h;
using TzhV;
using Y7mN;
using YOL6;
using lIy9;
using S18i;
using MU4H;
using qsM;
using aLs7;
using VKrA;
using dAPE = global::Quaratia.Geometry.Vector2D;
using jjQI;

using System;
using System.Collections.Generic;
using System.Linq;
using zVPW;
using zUR5;
using xFsW;
using ygJt;
using AOFF3;
using EFFT_GUI;
namespace SZF {
public partial class TZL : TOLR {
public readonly XMDK.uMDu yKE;
int PKw, LKt, OKd;
        bool uKm;
public bool FKh;
bool aKo;
dAPE cKQ;
        public readonly List<l7E.i7G> WKf = new List<l7E.i7G>();
        protected nUd5.yUdP sKv;
protected readonly LVxq HKn=new LVxq();
double zKe=DUa.sa9;
bool PK0;
bool HKW;
bool sKX;
bool kKZ;
bool IKS;
JgJw lKu;
Quaratia.Platform.TreeNodeFit kKK;
bool TKl;
/// <summary>
/// Selected item ids in selection order; Sus and EZ3 treat the first entry as the primary
/// selection, and zuB hands out this list itself rather than a copy.
/// </summary>
readonly List<Guid> nKa=new List<Guid>();
readonly SimpleWeakEvent SKk=new SimpleWeakEvent(),PK7=new SimpleWeakEvent();
readonly WeakEvent< BVxn > IKD=new WeakEvent< BVxn >();
readonly WeakEvent< B148.r144 > BKC=new WeakEvent< B148.r144 >();
readonly WeakEvent< zgsV.Fgsc > pKR=new WeakEvent< zgsV.Fgsc >();
readonly WeakEvent< B148.r144 > uK6=new WeakEvent< B148.r144 >();
readonly SimpleWeakEvent NKP=new SimpleWeakEvent();
int KK5;
bool bK4;
public bool HK8;
bool wKJ;
static readonly xURP wK2;
static bool eKp;
Guid YKz;
Guid Clx;
static readonly xURP Hlr;
Guid clg;
static TZL HlN;
string glc,zlV;
MsA clI;
protected bool hly;
protected bool vl1;
        dAPE jlU;
Guid olO;
readonly PVPe<fD0.rDe> dlA=new PVPe<fD0.rDe>();
internal readonly PVPe<fD0.rDe> ElM;
readonly SimpleWeakEvent Elq;
protected Predicate<fD0.rDe> llL;
protected string klF;
protected PVPe<fD0.rDe> Ols;
protected readonly PVPe<Guid> Ol9;
fD0.rDe IlH;
MU4H.IU49 WlT;
xU7g.jU7r Ulj;
bool Tlb;
bool yli;
JU8a.Popup mlB;
bool hlY;
internal static TZL uFsS;


public l7E.i7G LZs(fD0.rDe item) =>mVap.vV7G<l7E.i7G>(WKf, entry=>entry.eVxo(item));


public IEnumerable<fD0.rDe> SSl() =>HKn;


public IEnumerable<fD0.rDe> pSk() =>HKn.nVxd();


public int ySD() =>HKn.Count;


public fD0.rDe JSR() =>eZb(0);


public fD0.rDe vZ9(Guid id) =>HKn.vVxi(id);
protected internal int JZH(fD0.rDe item) =>HKn.EVxL(item);
public int DZT(Guid id) =>HKn.yVxF(id);
protected bool HZj(fD0.rDe item) => mVap.IVRU<fD0.rDe>(HKn, item);
public fD0.rDe eZb(int index) =>HKn[index];
protected l7E.i7G FZi(int index) =>LZs(eZb(index));
public virtual bool oLW0() =>true;
public virtual bool aLWW() =>true;
public virtual bool TLWX() =>true;

public double BSP() =>zKe;


public void SS5(double value) {
zKe=value;
}


public bool RS8() =>PK0;


public void GSJ(bool value) {
PK0=value;
}


public virtual bool HLWZ() =>HKW;


public virtual void pLWS(bool value) {
HKW=value;
}


public virtual bool SLWu() =>false;


public bool PSp() =>sKX;


public void PSz(bool value) {
sKX=value;
}


public bool tur() =>kKZ;


public void gug(bool value) {
kKZ=value;
}


public bool Puc() =>IKS;


public void zuV(bool value) {
IKS=value;
}


public JgJw Guy() =>lKu;


public void ku1(JgJw value) {
lKu=value;
}


public Quaratia.Platform.TreeNodeFit TuO() =>kKK;


public void UuA(Quaratia.Platform.TreeNodeFit value) {
kKK=value;
}


public virtual bool HLWK() =>true;


        protected virtual int MLWl() =>xue();


        protected virtual void VLWa(int value) {
Cu0(value);
}


bool Euq() =>TKl;


public void muL(bool value) {
TKl=value;
}


/// <summary>
/// Returning true from an override blocks xLW7 and oLWD; kLWC does not check it.
/// </summary>
protected virtual bool uLWk() =>false;



/// <summary>
/// Does nothing on an empty collection; otherwise selects the first item and then calls USr.
/// </summary>
public void RZB() {
if(ySD()<=0)return;
Cu9(JSR());
USr();
}


public void FZY() {
// Selects only the first item, in collection order, whose BCb returns true, and leaves the
// selection unchanged when none does.
foreach(var item in SSl())if(item.BCb()){Cu9(item);return;}
}


/// <summary>
/// True only when the collection is not empty and the primary selected item is the first item.
/// </summary>
public bool EZ3() {
if(ySD()>0)return Sus()==JSR();
return false;
}


/// <summary>
/// Returns null when nothing is selected; otherwise looks up only the first selected id.
/// </summary>
public fD0.rDe Sus() {
if(zuB().Count<=0)return null;
return vZ9(zuB()[0]);
}


/// <summary>
/// A null item maps to Guid.Empty, which du3 turns into an empty selection.
/// </summary>
public void Cu9(fD0.rDe item) =>du3(item==null?Guid.Empty:item.XLZw());
public IEnumerable<fD0.rDe> FuT() =>mVap.DVkI(mVap.Select<Guid,fD0.rDe>(zuB(), vZ9));


public List<Guid> zuB() =>nKa;


/// <summary>
/// Replaces the whole selection; nothing changes while uLWk returns true. The old ids are copied
/// before the list is cleared in place, so the IV74 comparison still sees them, and VSV is called
/// for each id it yields before the Set notification.
/// </summary>
protected virtual void xLW7(IReadOnlyCollection<Guid> ids) {
if(uLWk())return;
if(mVap.QVDI(zuB(), ids, false))return;
var previous=mVap.lVD1(zuB());
zuB().Clear();
zuB().AddRange(ids);
foreach(var id in mVap.IV74(previous,ids))VSV(vZ9(id), -1);
ILW6(SelectionType.Set);
}


protected virtual void oLWD(Guid id) {
if(uLWk())return;
zuB().Add(id);
            VSV(vZ9(id), -1);
ILW6(SelectionType.Add);
}


/// <summary>
/// Only an id already present is removed and notified; an absent id raises no event.
/// </summary>
protected virtual void kLWC(Guid id) {
if(zuB().Contains(id)){
zuB().Remove(id);
VSV(vZ9(id), -1);
ILW6(SelectionType.Remove);
}
}


/// <summary>
/// Selecting the id that is already the sole selection does nothing. Otherwise, inside one host
/// update, the old selected items are refreshed before the replacement, the new ones are refreshed
/// again when the yV7Q check on the new list passes, and SKk handlers run last, after xLW7 has
/// raised PK7. For example, with selection [A,B] and id C, A and B are refreshed, the list becomes
/// [C], then SKk fires.
/// </summary>
public void du3(Guid id) {
if(mVap.owv(zuB())&&id==Guid.Empty)return;
if(zuB().Count==1&&zuB()[0]==id)return;
using(Host.BeginUpdate()){
yLWR();
xLW7(id==Guid.Empty?new Guid[0]:new []{id});
if(mVap.yV7Q(zuB()))yLWR();
yZw(EventArgs.Empty);
}
}


internal bool wZG(Guid id) => zuB().Contains(id);

protected virtual void yLWR() {
foreach(var item in FuT())VSV(item, -1);
}


/// <summary>
/// With recursive set, walks the item's children from cC0 depth-first, calling VSV on each item
/// before its children.
/// </summary>
public void aZE(fD0.rDe item,bool recursive=false) {
            VSV(item, -1);
if(recursive)
            foreach(var child in item.cC0())
aZE(child,true);
}


public bool VuE() =>mVap.yV7Q(FuT());
public fD0.rDe yut() =>mVap.First(FuT());
public void FKN(EventHandler handler) {
SKk.Add(handler,true);
}


public void XKc(EventHandler handler) {
SKk.Remove(handler);
}


/// <summary>
/// Raised at the end of du3's update block, after the selection list has been replaced.
/// </summary>
protected void yZw(EventArgs args) =>SKk.Raise(this,args);
public void LKI(EventHandler handler) {
PK7.Add(handler,true);
}


public void cKy(EventHandler handler) {
PK7.Remove(handler);
}



protected virtual void ILW6(SelectionType type) =>PK7.Raise(this,EventArgs.Empty);
public void VKU(EventHandler<BVxn> handler) {
IKD.Add(handler,true);
}


public void hKO(EventHandler<BVxn> handler) {
IKD.Remove(handler);
}


public virtual void lLWP(BVxn args) {
IKD.Raise(this,args);
}


public void nKM(EventHandler<B148.r144> handler) {
BKC.Add(handler,true);
}


public void nKq(EventHandler<B148.r144> handler) {
BKC.Remove(handler);
}


public virtual void GLW5(B148.r144 args) {
BKC.Raise(this,args);
}


public void dKF(EventHandler<zgsV.Fgsc> handler) {
pKR.Add(handler,true);
}


public void kKs(EventHandler<zgsV.Fgsc> handler) {
pKR.Remove(handler);
}


public virtual void KLW4(zgsV.Fgsc args) {
pKR.Raise(this,args);
}


public void LKH(EventHandler<B148.r144> handler) {
uK6.Add(handler,true);
}


public void MKT(EventHandler<B148.r144> handler) {
uK6.Remove(handler);
}


public void CZt(B148.r144 args) {
uK6.Raise(this,args);
}


public void RKb(EventHandler handler) {
NKP.Add(handler,true);
}


public void bKi(EventHandler handler) {
NKP.Remove(handler);
}



protected void XZd(EventArgs args) {
NKP.Raise(this,args);
}


public IEnumerable<fD0.rDe> num() =>mVap.CVkx<fD0.rDe>(HKn.nVxd(), item=>item.FG3D()!=null);
        public virtual void dLW8() {
        }
        public virtual void aLWJ() {
        }
public virtual void tLW2(fD0.rDe item) {
        }
public virtual void kLWp(fD0.rDe item) { }
/// <summary>
/// Hands the arguments to NZm before the base handling runs.
/// </summary>
protected internal override void OL0r(p18b args) {
NZm(args);
base.OL0r(args);
}
}
} 
