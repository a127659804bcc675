/*
 * Turns names found in expressions into typed mLxb results: variables are looked up in a stack of
 * symbol tables, and function names are looked up either in a static table of type pairs or in a
 * fixed switch. Callers push a table with CLrP before resolving and pop it with oLr5 afterwards,
 * so zLr4 sees only the tables present at the time of the call. Once hLrJ has supplied a
 * collection, each variable that zLr4 finds is added to it. Names that don't resolve produce a
 * BLr7 with Type.Error and a code: "V107" for variables, "V106" from dLr2 and "V108" from KLrp.
 */
#pragma warning disable 163,219,162

using System;
using System.Collections.Generic;
using UqpC;
using wqp6;
using bLrD;
using nLx6;
using DLrI;
using eLxi;
#region user code

using Type = Quaratia.StringFunctionsParser.Type;

#endregion


namespace NLr6{
internal class nLrR {
  /// <summary>
  /// Keys are stored in lowercase. dLr2 lowercases the requested name before matching, so "ToDate"
  /// and "todate" reach the same entry.
  /// </summary>
  static readonly Dictionary<string, ValueTypes.ValuePair<Type, Type>> functionTypes;

  /// <summary>
  /// Used as a stack: CLrP appends and oLr5 removes the last element. The order in which zLr4
  /// visits the tables comes from vVRd.
  /// </summary>
  readonly List<OqpR> symbolTables;
  /// <summary>
  /// Stays null until hLrJ is called. While it is null, zLr4 records nothing.
  /// </summary>
  zVPW.PVPe<AqpD> usedVariables;

  /// <summary>
  /// Runs once, before the first use of the class. Entries are set through the indexer, so
  /// repeating a key would replace the earlier pair rather than throw.
  /// </summary>
  static nLrR(){
    functionTypes = new Dictionary<string, ValueTypes.ValuePair<Type, Type>>();
    functionTypes["todate"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["date"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["format"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["formatdate"] = new ValueTypes.ValuePair<Type, Type>(Type.Date, Type.Date);
    functionTypes["today"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["datetoformattedstring"] = new ValueTypes.ValuePair<Type, Type>(Type.Date, Type.Date);
    functionTypes["str"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.String);
    functionTypes["inttofloatstring"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.String);
    functionTypes["floattofloatstring"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["inttostring"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.String);
    functionTypes["f"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Float);
    functionTypes["floatformat"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["stringtofloat"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Float);
    functionTypes["tofixed"] = new ValueTypes.ValuePair<Type, Type>(Type.Date, Type.Date);
    functionTypes["substr"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["substring"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["slice"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["length"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["visible"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    
    functionTypes["tolowercase"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["touppercase"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["text"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["gettext"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["getltext"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.String);
    functionTypes["getimagedimension"] = new ValueTypes.ValuePair<Type, Type>(Type.Date, Type.Date);
    functionTypes["getiup"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["getiover"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["getidown"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["getidisabled"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["getiselected"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["getiselecteddisabled"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["getimageobjectid"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["getiwireframe"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["getimageindex"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Class);
    functionTypes["getitemlinked"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Class);
    
    functionTypes["getsvg"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["gethtml"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["geticondata"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["getfocus"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["gettopmost"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["getloaded"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["getdata"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["getdisabled"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["getselected"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);

    functionTypes["getheight"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["getx"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["gety"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["getangle"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    
    // Every entry holds two Type values; their meaning comes from how dLr2 passes First and Second
    // into jLrV.
    functionTypes["array"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Unknown);

    functionTypes["currentdate"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["currenttime"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["fromcharcode"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["urlencode"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["urldecode"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["day"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["month"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["year"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["hour"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["minute"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);
    functionTypes["second"] = new ValueTypes.ValuePair<Type, Type>(Type.Int, Type.Date);

    functionTypes["stringtodate"] = new ValueTypes.ValuePair<Type, Type>(Type.Date, Type.Date);
    functionTypes["stringtodatetime"] = new ValueTypes.ValuePair<Type, Type>(Type.Date, Type.Date);
    functionTypes["replace"] = new ValueTypes.ValuePair<Type, Type>(Type.Date, Type.Date);

    functionTypes["height"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["x"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["getwidth"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["y"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["width"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);

    functionTypes["floattostring"] = new ValueTypes.ValuePair<Type, Type>(Type.Float, Type.Class);
    functionTypes["tonumber"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Float);

    functionTypes["totitle"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
    functionTypes["tocolor"] = new ValueTypes.ValuePair<Type, Type>(Type.String, Type.Date);
  }

  /// <summary>
  /// The stack starts empty, so a zLr4 call made before any CLrP falls through to the "V107" error.
  /// </summary>
  public nLrR() {
    symbolTables = new List<OqpR>();
  }

  /// <summary>
  /// Pushes must be matched by oLr5 calls in reverse order, because oLr5 can only remove the most
  /// recently added table.
  /// </summary>
  public void CLrP(OqpR a){
    symbolTables.Add(a);
  }

  /// <summary>
  /// If no table has been pushed, RemoveAt(-1) throws ArgumentOutOfRangeException.
  /// </summary>
  public void oLr5(){
    symbolTables.RemoveAt(symbolTables.Count - 1);
  }

  /// <summary>
  /// Visits the tables in the order vVRd yields and skips null entries. The first table that knows
  /// the name decides the result, and any later tables are not consulted.
  /// </summary>
  public mLxb zLr4(string name) {
    foreach (var symtab in eVaz.mVap.vVRd<OqpR>(symbolTables)) {
      if (symtab != null) {
        AqpD var = symtab.GetVarByName(name);
        if (var != null) {
          AddUsedVariable(var);
          // The variable is recorded as used before this check. A variable for which zLCj is true
          // therefore still appears in usedVariables, yet resolves to the same "V107" error as an
          // unknown name.
          if (var.zLCj())
            return new BLr7(name, Type.Error, "V107");
          else
            return new KLxR(name, Type.Unknown, name);
        }
      }
    }
    // Reached when the stack is empty, when every table in it is null, or when no table has the
    // name.
    return new BLr7(name, Type.Error, "V107");
  }

  /// <summary>
  /// Performs no duplicate check itself. Whether a variable found twice is stored twice depends on
  /// PVPe.Add.
  /// </summary>
  void AddUsedVariable(AqpD var) {
    var errList = usedVariables;
    if (errList == null)
      return;
    errList.Add(var);
  }

  /// <summary>
  /// Replaces any earlier collection, and passing null turns recording off. It must be called
  /// before zLr4 for that lookup to be recorded.
  /// </summary>
  public void hLrJ(zVPW.PVPe<AqpD> a) {
    usedVariables = a;
  }

  /// <summary>
  /// Argument a must be a string: a non-string throws InvalidCastException, and null throws
  /// NullReferenceException at ToLower. Example: "ToDate" becomes "todate", which matches the pair
  /// (String, Date) and yields jLrV("todate", String, "todate", Date).
  /// </summary>
  public static mLxb dLr2(object a){
    var funcName = (String)a;
    funcName = funcName.ToLower();

    // Each key is lowercased as well before comparison. Because the keys are already stored
    // lowercase, at most one entry can match.
    var check = eVaz.mVap.CVkx<KeyValuePair<string, ValueTypes.ValuePair<Type, Type>>>(functionTypes, func => funcName == func.Key.ToLower());
    // Returns inside the first iteration, so the loop acts as "take the first match if there is
    // one".
    foreach (var valuePair in check) {
      return new DLrI.jLrV(valuePair.Key, valuePair.Value.First, valuePair.Key, valuePair.Value.Second);
    }
    // The error carries the lowercased name, not the caller's spelling.
    return new BLr7(funcName, Type.Error, "V106");
  }
  
  /// <summary>
  /// Works from its own switch and never reads functionTypes, so the same name can get different
  /// types here than from dLr2. For example, "getheight" gives (Float, Widget) here but (Float,
  /// Class) through dLr2. Example: "Shift" becomes "shift", which gives (Boolean, Item).
  /// </summary>
  public static mLxb KLrp(object a){
    // Overwrites a with the lowercased string, so every branch below casts back to String and each
    // result is built from the lowercased name. A non-string argument throws InvalidCastException
    // here.
    a = ((String)a).ToLower();
    switch((String)a) {
      case "concat":
        return new DLrI.jLrV((String) a, Type.Int, (String)a, Type.String);
      // Float functions
      case "getheight":
      case "getwidth":
        return new DLrI.jLrV((String) a, Type.Float, (String) a, Type.Widget);

      // Number functions
      case "getimageobjectid":
      case "getiwireframe":
      case "getidown":
      case "getiover":
      case "getiselected":
      case "getiselecteddisabled":
      case "getdata":
      case "getdisabled":
      case "getselected":
      case "getwireframe":
      case "getmasterobjectid":
      case "getpanelfocus":
      case "getlinkfocus":
        // All thirteen names above share the pair (Int, Widget).
        return new DLrI.jLrV((String)a, Type.Int, (String)a, Type.Widget);
      case "today":
      case "date":
      case "format":
      case "stringtodate":
      case "day":
      case "month":
      case "year":
      case "hour":
        // These names all give Int paired with Unknown.
        return new DLrI.jLrV((String)a, Type.Int, (String)a, Type.Unknown);

      case "getwidgetnote_ll":
      case "selectedvalue":
      case "getwidgetvalue_ll":
        return new DLrI.jLrV((String)a, Type.String, (String)a, Type.Widget);

      case "this":
        return new DLrI.jLrV((String)a, Type.Widget, (String)a, Type.Unknown);

      case "shift":
      case "ctrl":
      case "alt":
      case "leftmouse":
      case "middlemouse":
      case "rightmouse":
        // The modifier keys and mouse buttons are paired with Type.Item, as is "rowcount" below.
        return new DLrI.jLrV((String)a, Type.Boolean, (String)a, Type.Item);

      case "rowcount":
        return new DLrI.jLrV((String)a, Type.Int, (String)a, Type.Item);

      case "row":
      case "column":
        // "row" and "column" pair String with Type.ItemProp.
        return new DLrI.jLrV((String)a, Type.String, (String)a, Type.ItemProp);
    }
    // Reached for any name that no case above matches, including names that do exist in
    // functionTypes.
    return new BLr7((String)a, Type.Error, "V108");
  }
}
}
