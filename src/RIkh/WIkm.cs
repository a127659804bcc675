/*
 * Holds a table of named columns and rows of cells for its owner widget, plus a registry of the
 * images those cells show. Columns and rows live in kVS9 wrappers. Adding or removing a column
 * also adds or removes the matching cell in every row, so each row keeps one cell per column. Most
 * structural edits raise a data-changing event first, while cell writes and column renames raise
 * changing and changed events carrying the old and new values. Images are deduplicated by hash,
 * given unique names and counted by use, so MIkv can drop the unused ones. PIkZ walks a widget
 * tree and its copy side by side and records which id each source id was copied to.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Expressions;
using Quaratia.DocumentModel.Objects;
using AIaf;
using AIVB;
using RepeaterValues;
using CIaT;
using cIkj;
using cOam;
using eI6b;
using EVXj;
using iygO;
using KVZ4;
using LIaD;
using lIy9;
using lLQ0;
using pIyO;
using SOWk;
using SVST;
using UqpC;
using wORE;
using wqp6;
namespace RIkh {
 /// <summary>
 /// The three image dictionaries are kept in step: nameByImageKey maps an image hash to its unique
 /// name, imageByName maps that name to the image, and imageUseCounts maps the name to its use
 /// count. copiedIds maps each source id to every id copied from it.
 /// </summary>
 public class WIkm: RORG,OqpR{public static CellValue mI75;private readonly Dictionary<string, string> nameByImageKey=new Dictionary<string, string>();private readonly Dictionary<string, CacheableImageSource> imageByName=new Dictionary<string, CacheableImageSource>();private readonly Dictionary<string, int> imageUseCounts=new Dictionary<string, int>();private FI6j ownerWidget;private WIkm sourceData;private readonly Dictionary<Guid, List<Guid>> copiedIds=new Dictionary<Guid, List<Guid>>();private readonly WeakEvent<zIkT> cellValueChanging=new WeakEvent<zIkT>();private readonly WeakEvent<zIkT> cellValueChanged=new WeakEvent<zIkT>();private readonly SimpleWeakEvent dataChanging=new SimpleWeakEvent();private readonly kVS9<List<wIaH>> columns=new kVS9<List<wIaH>>(null,true);private readonly kVS9<List<YIa7>> rows=new kVS9<List<YIa7>>(null,true);private readonly SimpleWeakEvent dataUpdated=new SimpleWeakEvent();
 public IEnumerable<string> BIko(){return nameByImageKey.Keys;}
 public IEnumerable<CacheableImageSource> wIkQ(){return imageByName.Values;}
 public FI6j uI7E(){return ownerWidget;}public void LI7w(FI6j widget){ownerWidget=widget;}
 /// <summary>
 /// Registers an image and returns the image and name actually stored. A hash already known returns
 /// the stored image and name, ignoring the arguments, and leaves its count unchanged. When a new
 /// image's name is taken, the part before the last dot and the extension are reused with n = 0, 1,
 /// 2… until a formatted candidate is free. A name without a dot gets an empty extension.
 /// </summary>
 public ValueTypes.ValuePair<CacheableImageSource,string> SIkf(CacheableImageSource image,string name){if(nameByImageKey.ContainsKey(image.GetHash())){name=nameByImageKey[image.GetHash()];image=imageByName[name];}else{if(imageByName.ContainsKey(name)){int dot=name.LastIndexOf('.');var stem=dot==-1?name:name.Substring(0,dot);var extension=dot==-1?"":ELQe.ULf1(1512)+name.Substring(dot+1);for(var n=0;true;n++){var candidate=string.Format(ELQe.ULf1(298852),stem,n,extension);if(!imageByName.ContainsKey(candidate)){name=candidate;break;}}}
 // A newly registered image starts at zero uses, so it is dropped by MIkv unless kIk0 is called
 // for it.
 nameByImageKey[image.GetHash()]=name;imageByName[name]=image;imageUseCounts[name]=0;}
 return new ValueTypes.ValuePair<CacheableImageSource,string>(image,name);}
 /// <summary>
 /// Names are collected first because removing entries while enumerating the dictionary's keys
 /// would throw. Each removal clears all three maps for that image.
 /// </summary>
 public void MIkv(){var unused=new List<string>();foreach (var name in imageUseCounts.Keys){if (imageUseCounts[name] == 0){unused.Add(name);}}foreach(var name in unused){CacheableImageSource image=imageByName[name];var key=image.GetHash();nameByImageKey.Remove(key);imageByName.Remove(name);imageUseCounts.Remove(name);}}
 /// <summary>
 /// cIkn looks up by hash and throws if the hash was never registered; nIke returns
 /// CacheableImageSource.Empty for an unknown name.
 /// </summary>
 public CacheableImageSource cIkn(string key){return nIke(nameByImageKey[key]);}public CacheableImageSource nIke(string name){if(!imageByName.ContainsKey(name))return CacheableImageSource.Empty;return imageByName[name];}
 /// <summary>
 /// Both require the image to be registered already, since the dictionary indexers throw otherwise.
 /// The counts are not clamped at zero.
 /// </summary>
 public void kIk0(CacheableImageSource image){var name=nameByImageKey[image.GetHash()];var count=imageUseCounts[name];imageUseCounts[name]=count+1;} public void OIkW(CacheableImageSource image){var name=nameByImageKey[image.GetHash()];var count=imageUseCounts[name];imageUseCounts[name]=count-1;}
 /// <summary>
 /// Changing the source data clears the map of copied ids.
 /// </summary>
 public WIkm yI7d(){return sourceData;}public void KI7m(WIkm data){sourceData=data;iIkX();}
 public Dictionary<Guid, List<Guid>> dI7o(){return copiedIds;}
 public void iIkX(){dI7o().Clear();}
 /// <summary>
 /// Records the source-to-copy id pair, then recurses into children found through containers,
 /// referenced pages and every panel of a dynamic panel.
 /// </summary>
 public void PIkZ(FI6j source, FI6j copy){RIkS(source.bORZ(),copy.bORZ());
 var sourceChildren=new List<FI6j>();var copyChildren=new List<FI6j>();if(source is IDiagramObjectContainer container){sourceChildren.AddRange(container.DiagramObjects);copyChildren.AddRange(((IDiagramObjectContainer)copy).DiagramObjects);}
 if(source is ReferenceDiagramObject reference){sourceChildren.AddRange(reference.ReferredPage.Diagram.DiagramObjects);copyChildren.AddRange(((ReferenceDiagramObject)copy).ReferredPage.Diagram.DiagramObjects);}
 if(source is DynamicPanel panel){var copyPanel=(DynamicPanel)copy;for(int i=0;i<panel.PanelDiagrams.Count();i++){sourceChildren.AddRange(panel.GetPanelDiagram(i).DiagramObjects);copyChildren.AddRange(copyPanel.GetPanelDiagram(i).DiagramObjects);}}
 // Children are paired by position, so the copy must hold the same children in the same order as
 // the source.
 for (var i= 0; i< sourceChildren.Count; i++){PIkZ(sourceChildren[i], copyChildren[i]); }
 // After recursion, the copied repeater shares the same data object as the source, whose source
 // data is set to this table (which also clears that data's copy map). Its base diagram is copied
 // over too.
 if(source is Repeater repeater){var copyRepeater=(Repeater)copy;repeater.Data.KI7m(this);copyRepeater.Data=repeater.Data;copyRepeater.BaseDiagram=repeater.BaseDiagram;}}
 /// <summary>
 /// A source id can be copied many times; each copy id is appended to that source's list.
 /// </summary>
 public void RIkS(Guid sourceId,Guid copyId){if(dI7o().ContainsKey(sourceId)){dI7o()[sourceId].Add(copyId);}
 else{dI7o()[sourceId]=new List<Guid>();dI7o()[sourceId].Add(copyId);}}
 public void uI7S(EventHandler<zIkT> handler){cellValueChanging.Add(handler,true);}
 public void BI7u(EventHandler<zIkT> handler){cellValueChanging.Remove(handler);}
 private void OnCellValueChanging(zIkT args){cellValueChanging.Raise(this,args);}
 public void aI7l(EventHandler<zIkT> handler){cellValueChanged.Add(handler,true);}
 public void lI7a(EventHandler<zIkT> handler){cellValueChanged.Remove(handler);}
 private void OnCellValueChanged(zIkT args){cellValueChanged.Raise(this,args);}
 public void kI77(EventHandler handler){dataChanging.Add(handler,true);}public void rI7D(EventHandler handler){dataChanging.Remove(handler);}private void OnDataChanging(){dataChanging.Raise(this,EventArgs.Empty);}
 /// <summary>
 /// Both constructors start the table with one default-named column and no rows.
 /// </summary>
 public WIkm(GOad document):base(document){Reset();jIk4();}public WIkm(GOad document,Guid id):base(document,id){Reset();jIk4();}
 public bool BI7f(){return rows.Overridden;}
 /// <summary>
 /// Columns are always deep-copied for the state. Under override or enable, each row is updated
 /// before its list is shallow-copied into the wrapper; otherwise the wrapper gets no copier and
 /// the rows are updated afterwards.
 /// </summary>
 public void NIka(bVZ5 state){columns.TVSQ(state,delegate (List<wIaH> list){return list.Select(delegate (wIaH prop){return (wIaH)prop.Copy();}).ToList();});if(state.Override||state.Enable){foreach (var row in Rows){row.zIa6(state);}rows.TVSQ(state,delegate (List<YIa7> list){return new List<YIa7>(list);});}
 else{rows.TVSQ(state,null);foreach (var row in Rows){row.zIa6(state);}}}
 private void Reset(){Columns=new List<wIaH>();Rows=new List<YIa7>();}
 /// <summary>
 /// Refreshes every page-type cell with a fresh value built from the page looked up by its id.
 /// </summary>
 public void gIkk(){for(var row=0;row<pI7c();row++){for(var column=0;column<GIk7();column++){var value=II7T(row,column);if(value.Type!=DataType.Page){continue;}
 // A missing page ends the whole pass, leaving later cells unrefreshed.
 var page=FORD().rFrX().gODS(value.GetPageId());if(page==null){return;}
 pI7b(row,column,new CellValue(value.GetPageId(),page.SOlJ()));}}}
 public List<wIaH> Columns{get{return columns.Value;}private set{columns.Value=value;}}
 public int GIk7(){return Columns.Count;}
 public wIaH hIkD(Guid id){return AIkC(HIk5(id));}public wIaH AIkC(int index){if(index<0||index>=GIk7()){return null;}return Columns[index];}
 /// <summary>
 /// Matching is case-insensitive through ToLower on both sides.
 /// </summary>
 public wIaH nIkR(string name){var lowered=name.ToLower();return Columns.FirstOrDefault(delegate (wIaH column){return column.Name.ToLower().Equals(lowered);});}
 /// <summary>
 /// Only columns linked to a widget are checked against the path; the first match wins.
 /// </summary>
 public wIaH EIk6(AygU linkedWidgetPath){return Columns.FirstOrDefault(delegate (wIaH column){if(column.pIa3()){return column.YIai().wygs(linkedWidgetPath);}
 return false;});}
 public Guid HIkP(int index){if(index<0||index>=Columns.Count){return Guid.Empty;}return Columns[index].bLCT();}
 public int HIk5(Guid id){for(var i=0;i<Columns.Count;i++){if(Columns[i].bLCT()==id){return i;}}
 return -1;}
 /// <summary>
 /// Validates and normalises a proposed column name in place; errorMessage is empty on success.
 /// </summary>
 public static bool ColumnName(ref string name,IEnumerable<string> takenNames,out string errorMessage){if(StringExtensions.IsNullOrEmpty(name)){errorMessage=sIVi.UIVh(ELQe.ULf1(298878));return false;}
 if(!new Regex(ELQe.ULf1(298998)).Match(name).Success){errorMessage=sIVi.UIVh(ELQe.ULf1(299056));return false;}
 // Truncation to 50 characters happens before any suffix is added, so the final name can be longer
 // than 50.
 name=name.Replace(ELQe.ULf1(3272),ELQe.ULf1(67674));if(name.Length>50){name=name.Substring(0,50);}
 // Appends 1, 2, 3… until the name is not taken. For example, "Col" with "Col" and "Col1" already
 // taken becomes "Col2". Once validation passes, the result is always true.
 var candidate=name;errorMessage=sIVi.UIVh(ELQe.ULf1(299278));for(var suffix=1;true;suffix++){if(takenNames.All(delegate (string takenName){return takenName!=candidate;})){name=candidate;errorMessage="";return true;}
 candidate=name+suffix.ToString();}}
 public void jIk4(){pIk8(GIk7());}
 /// <summary>
 /// A null name gets the next free default name. Every existing row gets an empty cell for the new
 /// column.
 /// </summary>
 public void pIk8(int index,bool fireEvents=true,string name=null){if(fireEvents){OnDataChanging();}
 wIaH column=new wIaH(FORD(),name??NextColumnName());
 Columns.Insert(index,column);
 foreach(var row in Rows){row.Add(new XIaQ(column.bLCT(),"",FORD()));}}
 public IEnumerable<string> PIkJ(){return Columns.Select(delegate (wIaH column){return column.Name;});}
 public IEnumerable<string> wIk2(bool target){return Columns.Select(delegate (wIaH column){return tIkz(target)+column.Name;});}
 /// <summary>
 /// Returns the prefix that tIkz chooses for the flag, without its last character.
 /// </summary>
 public static string KIkp(bool target){string prefix=tIkz(target);return prefix.Substring(0,prefix.Length-1);}
 public static string tIkz(bool target){if(target){return ELQe.ULf1(299404);}return ELQe.ULf1(92072);}
 public void DeleteColumn(Guid id){DeleteColumn(HIk5(id),true);}
 public void DeleteColumn(int index,bool fireEvents=true){if(fireEvents){OnDataChanging();}
 wIaH column=Columns[index];
 Columns.RemoveAt(index);foreach(var row in Rows){row.Remove(column);}}
 /// <summary>
 /// Out-of-range indexes are ignored before any event fires. The target index applies after
 /// removal: with A B C, moving 0 to 2 gives B C A.
 /// </summary>
 public void PI7x(int from,int to,bool fireEvents=true){if(from<0||from>=GIk7()){return;}
 if(to<0||to>=GIk7()){return;}
 if(fireEvents){OnDataChanging();}
 wIaH column=AIkC(from);Columns.RemoveAt(from);Columns.Insert(to,column);}
 /// <summary>
 /// The owner widget is used as a Repeater. A column that is already linked has its old item-load
 /// actions removed before it is relinked and given a new one.
 /// </summary>
 public void FI7r(AygU linkedWidgetPath,int index,bool fireEvents=true){if(fireEvents){OnDataChanging();}
 wIaH column=AIkC(index);var repeater=uI7E() as Repeater;
 if(column.pIa3()){repeater.RemoveItemLoadActions(column);}
 column.BIaB(linkedWidgetPath);repeater.AddItemLoadAction(column);}
 private string NextColumnName(){return uI7N(1).First();}
 /// <summary>
 /// Yields the lowest unused positive numbers after the default prefix. With prefix+1 and prefix+3
 /// taken, a count of 2 yields prefix+2 and prefix+4. Names whose suffix is not an integer are
 /// ignored. The sequence is lazy, so used numbers are read when enumeration starts.
 /// </summary>
 public IEnumerable<string> uI7N(int count){var prefix=ELQe.ULf1(117324);var usedNumbers=new List<int>();foreach(var suffix in PIkJ().Where(delegate (string colName){return colName.StartsWith(prefix);}).Select(delegate (string colName){return colName.Substring(prefix.Length);})){if(int.TryParse(suffix,out var number)){usedNumbers.Add(number);}}
 var sortedNumbers=usedNumbers.OrderBy(delegate (int x){return x;});var produced=0;var candidate=1;while(produced<count){if(!sortedNumbers.Contains(candidate)){yield return prefix+candidate.ToString();produced++;}candidate++;}}
 /// <summary>
 /// Accepts only "scope.name" with exactly one dot and one of two scope words in any case, then
 /// looks the column up by name.
 /// </summary>
 public AqpD GetVarByName(string name){var parts=name.Split('.');if(parts.Length!=2){return null;}
 var scope=parts[0].ToLower();if(scope!=ELQe.ULf1(297300)&&scope!=ELQe.ULf1(299430)){return null;}
 return nIkR(parts[1]);}
 public List<YIa7> Rows{get{return rows.Value;}set{rows.Value=value;}}
 public int pI7c(){return Rows.Count;}
 public Guid wI7V(int index){return Rows[index].bORZ();}
 /// <summary>
 /// The id must belong to a row, because First throws when none matches.
 /// </summary>
 public int kI7I(Guid id){return Rows.IndexOf(Rows.First(delegate (YIa7 row){return row.bORZ()==id;}));}
 public void TI7y(bool fireEvents=true){fI71(pI7c(),fireEvents);}public void fI71(int index,bool fireEvents=true){if(fireEvents){OnDataChanging();}
 // The new row gets one empty cell per current column, in column order.
 var row=new YIa7(FORD());foreach(var cell in Columns.Select(CreateEmptyCell)){row.Add(cell);}
 Rows.Insert(index,row);}
 public void DeleteRow(int index,bool fireEvents=true){if(fireEvents){OnDataChanging();}
 Rows.RemoveAt(index);}
 public void uI7U(int from,int to,bool fireEvents=true){if(fireEvents){OnDataChanging();}
 YIa7 row=Rows[from];Rows.RemoveAt(from);Rows.Insert(to,row);}
 /// <summary>
 /// Sorting raises no data-changing event.
 /// </summary>
 public void fI7O(Comparison<YIa7> comparison){Rows.Sort(comparison);}
 /// <summary>
 /// These factories cast their object argument, so a value of the wrong type throws
 /// InvalidCastException.
 /// </summary>
 public static CellValue II7A(object text){return new CellValue((string)text);}
 public static CellValue BI7M(Guid id){return new CellValue(id);}
 public static CellValue zI7q(CacheableImageSource image,object text){return new CellValue(image,(string)text);}
 public static CellValue PI7L(object literal){return new CellValue((StringLiteral)literal);}
 /// <summary>
 /// An image box yields an image cell with localized text, or Empty if it has no image. Any other
 /// widget must be an FI6j and yields its text, or Empty when the text is empty.
 /// </summary>
 public static CellValue XI7F(object widget){var imageBox=widget as ImageBox;if(imageBox!=null){var image=imageBox.Image;if(image.IsEmpty()){return CellValue.Empty;}else{return zI7q(imageBox.Image,sIVi.UIVh(ELQe.ULf1(204774)));}}
 var text=((FI6j)widget).Text;if(StringExtensions.IsNullOrEmpty(text)){return CellValue.Empty;}
 return II7A(text);}
 /// <summary>
 /// Only a column index that is too large returns null; GetCell handles bad rows.
 /// </summary>
 public XIaQ SI7s(int rowIndex,int columnIndex){if(columnIndex>=Columns.Count){return null;}
 return GetCell(rowIndex,Columns[columnIndex]);}
 private XIaQ GetCell(int rowIndex,wIaH column){if(rowIndex<0||rowIndex>=Rows.Count){return null;}
 if(column==null){return null;}return Rows[rowIndex].NIaR(column.bLCT());}
 /// <summary>
 /// Walks the cells row by row, visiting every column within each row.
 /// </summary>
 private IEnumerable<XIaQ> AllCells(){for(var rowIndex=0;rowIndex<pI7c();rowIndex++){var row=Rows[rowIndex];for(var columnIndex=0;columnIndex<GIk7();columnIndex++){yield return row.aIaC(AIkC(columnIndex));}}}
 /// <summary>
 /// Row index -1 stands for the header row and returns the column name as a value; EI7j uses the
 /// same convention in its event args.
 /// </summary>
 public CellValue II7T(int rowIndex,int columnIndex){if(rowIndex==-1){wIaH column=AIkC(columnIndex);if(column!=null){return new CellValue(column.Name);}
 return CellValue.Empty;}
 XIaQ cell=SI7s(rowIndex,columnIndex);if(cell==null){return CellValue.Empty;}
 return cell.XIaX();}
 /// <summary>
 /// Raises the cell events with row -1 and the old and new names; the name is not validated here.
 /// </summary>
 public void EI7j(int index,string name,bool fireEvents=true){var column=AIkC(index);var args=new zIkT(new CellValue(column.Name),new CellValue(name),-1,index);if(fireEvents){OnCellValueChanging(args);}
 column.Name=name;
 if(fireEvents){OnCellValueChanged(args);}}
 /// <summary>
 /// Indexes Columns directly, so an invalid column index throws instead of being ignored as in
 /// lI7i.
 /// </summary>
 public void pI7b(int rowIndex,int columnIndex,CellValue value,bool fireEvents=true,bool fireCellEvents=true){
 lI7i(rowIndex,Columns[columnIndex],value,fireEvents,fireCellEvents);}
 /// <summary>
 /// Bad rows and a null column are ignored silently. fireEvents controls the data-changing event
 /// and fireCellEvents the changing and changed pair.
 /// </summary>
 public void lI7i(int rowIndex,wIaH column,CellValue value,bool fireEvents=true,bool fireCellEvents=true){if(rowIndex<0){return;}
 if(rowIndex>=Rows.Count){return;}
 if(column==null){return;}
 if(fireEvents){OnDataChanging();}
 // The args capture the old value before the assignment, so handlers see both values.
 XIaQ cell=Rows[rowIndex].NIaR(column.bLCT());var args=new zIkT(cell.XIaX(),value,rowIndex,Columns.IndexOf(column));if(fireCellEvents){OnCellValueChanging(args);}
 cell.Value=value.Value;
 if(fireCellEvents){OnCellValueChanged(args);}}
 /// <summary>
 /// Finds the row holding the given cell in the given column and returns (row, column), or (-1, -1)
 /// when no row matches.
 /// </summary>
 public ValueTypes.ValuePair<int,int> OI7B(Guid columnId,Guid cellId){ValueTypes.ValuePair<int,int> notFound=new ValueTypes.ValuePair<int,int>(-1,-1);var columnIndex=HIk5(columnId);for(var rowIndex=0;rowIndex<pI7c();rowIndex++){if(Rows[rowIndex].NIaR(columnId).bORZ()==cellId){return new ValueTypes.ValuePair<int,int>(rowIndex,columnIndex);}}return notFound;}
 public void NI7Y(){OnDataChanging();}
 /// <summary>
 /// dataUpdated is separate from dataChanging and is raised only when OI73 is called.
 /// </summary>
 public void EI7R(EventHandler handler){dataUpdated.Add(handler,true);}public void KI76(EventHandler handler){dataUpdated.Remove(handler);}public void OI73(){dataUpdated.Raise(this,EventArgs.Empty);}
 public override string TypeName{get{return ELQe.ULf1(299454);}}
 public IEnumerable<string> GI7X(){return Columns.Select(delegate (wIaH col){return col.Name;});}
 /// <summary>
 /// Registers the image of every image cell, deduplicated by hash, and adds one use per cell before
 /// the base step runs.
 /// </summary>
 protected override void yLCi(){foreach(var cell in AllCells()){var value=cell.XIaX();var image=value.GetImage();
 if(value.Type!=DataType.Image){continue;}
 if(image==CacheableImageSource.Empty){continue;}
 SIkf(image,value.GetText());kIk0(image);}
 base.yLCi();}
 private XIaQ CreateEmptyCell(wIaH column){return new XIaQ(column.bLCT(),"",FORD());}}
}
