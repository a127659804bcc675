/*
 * Stores specification settings: an output folder name, a project label, and which annotation
 * field columns are shown for diagram objects and page fragments, with each column's selected
 * flag. SaveFieldColumns writes both column lists into the Lmsk() store, along with an id-to-name
 * snapshot of each annotation field set. ReadSavedColumns reads those back into the saved* fields
 * and the name lists. FillFieldColumns then rebuilds column objects from them, so ReadSavedColumns
 * must run first. UpdateFieldColumns separately brings a live column list in line with the current
 * fields.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Quaratia.DocumentModel.SpecGen;

namespace Icq {
public class SpecSettings : gzw.qzn {
    /// <summary>
    /// Maps a field's PropertyNameId (Guid) to its name as it was when saved; RestoreFieldColumns
    /// uses it to find fields whose id no longer resolves.
    /// </summary>
    private SortedList objectFieldNames;
    private SortedList fragmentFieldNames;
    /// <summary>
    /// Set only by ReadSavedColumns; FillFieldColumns iterates it, so it must not be null at that
    /// point.
    /// </summary>
    private yz5.Azg savedObjectColumns;
    private yz5.Azg savedFragmentColumns;
    private string outputFolderName;

    public SpecSettings(Guid id, Guid parentId) : base(id, parentId) {
        // The default folder name comes from passing a stored string through hVv.VV2.DT1g.
        OutputFolderName = hVv.VV2.DT1g(wxDc.FxDB.bJku(8460)); }

    /// <summary>New settings of the document, in a package of their own.</summary>
    public SpecSettings(wxsG.ixs8 document) : this(Guid.NewGuid(), Guid.NewGuid()) {
        SmMg(document); }

    public string OutputFolderName {
        get { return outputFolderName; }
        set { outputFolderName = value; } }

    /// <summary>
    /// Path.Combine throws if OutputFolderName is null, and returns OutputFolderName alone if it is
    /// a rooted path.
    /// </summary>
    public string OutputFolderPath => Path.Combine(DvI.Yv1.DefaultPrototypePath, OutputFolderName);

    /// <summary>
    /// The project label: the name of the project file the settings were last used with (every
    /// kind of settings has one: cZR sets it on any configuration, ExportPage on dc4, MxZJ on fcu).
    /// </summary>
    private string projectLabel;

    public string M0Yw() { return projectLabel; }

    public void T0Yt(string a) { projectLabel = a; }

    public override string TypeName => wxDc.FxDB.bJku(351796);

    protected override void OnLoadComplete() {
        vzf.wzO package = default;
        base.OnLoadComplete();
        // The package's Mmhd is only called with TypeName when LmsG() is at least iNq.lN7.KTb3 and
        // a package exists for PackageId.
        if (this.LmsG() >= iNq.lN7.KTb3) {
            package = this.uCEn().Wm04(this.PackageId);
            if (package != null) {
                package.Mmhd(this.TypeName); } } }

    public void UpdateFieldColumns(List<Bxsc.sxsB> columns, AxHn.NamespaceManager fieldSet, IEnumerable<AnnotationTableSpecialField> leadingFields, IEnumerable<AnnotationTableSpecialField> trailingFields) {
        // Uses Vmsi() as the owner of any new columns.
        UpdateFieldColumns(columns, fieldSet, leadingFields, trailingFields, Vmsi()); }

    public static void UpdateFieldColumns(List<Bxsc.sxsB> columns, object fieldSet, IEnumerable<AnnotationTableSpecialField> leadingFields, IEnumerable<AnnotationTableSpecialField> trailingFields, object owner) {
        // Leading and trailing names are the localized strings of the special fields, the same
        // strings used as column names below.
        List<string> leadingNames = Wgh.zgc.ITqD<string>(Wgh.zgc.Select<AnnotationTableSpecialField, string>(leadingFields, new YgM.igb<AnnotationTableSpecialField, string>(Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString)));
        List<string> trailingNames;
        if (trailingFields != null) {
            trailingNames = Wgh.zgc.ITqD<string>(Wgh.zgc.Select<AnnotationTableSpecialField, string>(trailingFields, new YgM.igb<AnnotationTableSpecialField, string>(Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString))); }
        else {
            trailingNames = new List<string>(); }
        // Throws InvalidCastException if fieldSet or, later, owner is not of the expected type.
        AxHn.NamespaceManager fields = (AxHn.NamespaceManager)fieldSet;
        List<string> allNames = new List<string>();
        allNames.AddRange(leadingNames);
        allNames.AddRange(fields.umlo());
        allNames.AddRange(trailingNames);
        Wgh.zgc.bTqc<Bxsc.sxsB>(columns, new Jg4.VgC<Bxsc.sxsB, Bxsc.sxsB>(object.Equals));
        // Drops columns whose name is not among the leading names, the field set's names or the
        // trailing names.
        columns.RemoveAll(column => !allNames.Contains(column.lmmb()));
        // Counted once before the loop, so new field columns go just before the trailing block
        // that was already present.
        int trailingCount = Wgh.zgc.Count<Bxsc.sxsB>(columns, new YgM.igb<Bxsc.sxsB, bool>(column => trailingNames.Contains(column.lmmb())));
        for (int index = 0; index < allNames.Count; index++) {
            string keyName = allNames[index];
            // Example: leading [A], fields [F1, F2], trailing [T] and columns [A, F1, T] give
            // trailingCount 1. F2 is missing, so it is inserted at 3 - 1 = 2, giving [A, F1, F2,
            // T].
            if (!Wgh.zgc.WTqi<Bxsc.sxsB>(columns, new YgM.igb<Bxsc.sxsB, bool>(column => column.lmmb() == keyName))) {
                if (Wgh.zgc.zT4Q<string>(fields.umlo(), keyName)) {
                    columns.Insert(columns.Count - trailingCount, new Bxsc.sxsB((gzw.qzn)owner, fields.Jmlk(keyName), true)); }
                else {
                    // A missing special column goes at its position in allNames. It starts
                    // selected only if it is a leading field.
                    columns.Insert(index, new Bxsc.sxsB((gzw.qzn)owner, keyName, leadingNames.Contains(keyName))); } } } }

    public void SaveFieldColumns(IEnumerable<Bxsc.sxsB> objectColumns, IEnumerable<Bxsc.sxsB> fragmentColumns) {
        yz5.Azg objectArray = new yz5.Azg();
        Lmsk().CszB(wxDc.FxDB.bJku(351856), objectArray);
        foreach (Bxsc.sxsB column in objectColumns) {
            CmB.kmo entry = new CmB.kmo();
            objectArray.kmt0(entry);
            // A column whose jmmE() holds a field is saved by its PropertyNameId. Any other column
            // is treated as a special-field name and saved as its invariant string, so that it
            // does not depend on the display language.
            global::DocumentNames.DocumentNameProperty field = column.jmmE() as global::DocumentNames.DocumentNameProperty;
            if (field != null) {
                // The kind written here is what RestoreFieldColumns compares against to choose
                // between the id path and the special-field path.
                entry.CszB(wxDc.FxDB.bJku(305318), (QxsL.kxsj)wxDc.FxDB.bJku(305346));
                entry.CszB(wxDc.FxDB.bJku(305378), (QxsL.kxsj)field.PropertyNameId.ToString()); }
            else {
                entry.CszB(wxDc.FxDB.bJku(305318), (QxsL.kxsj)wxDc.FxDB.bJku(80488));
                entry.CszB(wxDc.FxDB.bJku(305414), (QxsL.kxsj)Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToInvariantString(Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToAnnotationTableSpecialField((string)column.jmmE()))); }
            // Selected is written as text and read back in RestoreFieldColumns with a bool cast.
            entry.CszB(wxDc.FxDB.bJku(283804), (QxsL.kxsj)column.Selected.ToString()); }

        yz5.Azg fragmentArray = new yz5.Azg();
        Lmsk().CszB(wxDc.FxDB.bJku(351910), fragmentArray);
        foreach (Bxsc.sxsB column in fragmentColumns) {
            CmB.kmo entry = new CmB.kmo();
            fragmentArray.kmt0(entry);
            global::DocumentNames.DocumentNameProperty field = column.jmmE() as global::DocumentNames.DocumentNameProperty;
            if (field != null) {
                entry.CszB(wxDc.FxDB.bJku(305318), (QxsL.kxsj)wxDc.FxDB.bJku(305346));
                entry.CszB(wxDc.FxDB.bJku(305378), (QxsL.kxsj)field.PropertyNameId.ToString()); }
            else {
                entry.CszB(wxDc.FxDB.bJku(305318), (QxsL.kxsj)wxDc.FxDB.bJku(80488));
                entry.CszB(wxDc.FxDB.bJku(305414), (QxsL.kxsj)Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToInvariantString(Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToAnnotationTableSpecialField((string)column.jmmE()))); }
            entry.CszB(wxDc.FxDB.bJku(283804), (QxsL.kxsj)column.Selected.ToString()); }

        // Both name snapshots are rebuilt from the current field sets on every save, so they
        // describe the fields that existed when the columns were written.
        objectFieldNames = new SortedList();
        fragmentFieldNames = new SortedList();
        foreach (global::DocumentNames.DocumentNameProperty field in uCEn().DiagramObjectAnnotationFieldSet.jmIH().cmld()) {
            objectFieldNames[field.PropertyNameId] = field.Name; }
        CmB.kmo names = new CmB.kmo();
        Lmsk().CszB(wxDc.FxDB.bJku(310650), names);
        foreach (Guid id in objectFieldNames.Keys) {
            // Keys are written as Guid strings; ReadSavedColumns casts each key back to Guid.
            names.CszB(id.ToString(), (QxsL.kxsj)objectFieldNames[id].ToString()); }

        foreach (global::DocumentNames.DocumentNameProperty field in uCEn().PageFragmentAnnotationFieldSet.jmIH().cmld()) {
            fragmentFieldNames[field.PropertyNameId] = field.Name; }
        names = new CmB.kmo();
        Lmsk().CszB(wxDc.FxDB.bJku(310734), names);
        foreach (Guid id in fragmentFieldNames.Keys) {
            names.CszB(id.ToString(), (QxsL.kxsj)fragmentFieldNames[id].ToString()); } }

    public void ReadSavedColumns() {
        // The casts throw if the stored values have other types.
        savedObjectColumns = (yz5.Azg)Lmsk().Vszu(wxDc.FxDB.bJku(351856));
        savedFragmentColumns = (yz5.Azg)Lmsk().Vszu(wxDc.FxDB.bJku(351910));

        objectFieldNames = new SortedList();
        CmB.kmo objectNames = (CmB.kmo)Lmsk().Vszu(wxDc.FxDB.bJku(310650));
        foreach (uxsR.yxs6 key in objectNames.dsz8()) {
            objectFieldNames[(Guid)key] = (string)objectNames.aszJ(key); }

        fragmentFieldNames = new SortedList();
        CmB.kmo fragmentNames = (CmB.kmo)Lmsk().Vszu(wxDc.FxDB.bJku(310734));
        foreach (uxsR.yxs6 key in fragmentNames.dsz8()) {
            fragmentFieldNames[(Guid)key] = (string)fragmentNames.aszJ(key); } }

    public void RestoreFieldColumns(List<Bxsc.sxsB> columns, yz5.Azg saved, AxHn.NamespaceManager fieldSet, SortedList fieldNames) {
        foreach (QxsL.kxsj token in saved) {
            CmB.kmo entry = (CmB.kmo)token;
            // Each saved entry yields at most one column, added at the end of the list; the
            // existing contents of the list are kept.
            bool selected = (bool)entry.Vszu(wxDc.FxDB.bJku(283804));
            if (((string)entry.Vszu(wxDc.FxDB.bJku(305318))).Equals(wxDc.FxDB.bJku(305346))) {
                Guid id = (Guid)entry.Vszu(wxDc.FxDB.bJku(305378));
                // Lookup by id first; if the id is gone, the name saved in the snapshot is tried
                // instead. If both fail, the column is skipped.
                global::DocumentNames.DocumentNameProperty field = fieldSet.smlQ(id);
                if (field != null) {
                    columns.Add(new Bxsc.sxsB(Vmsi(), field, selected)); }
                else if (fieldNames.ContainsKey(id)) {
                    string name = fieldNames[id].ToString();
                    if (fieldSet.omli(name)) {
                        field = fieldSet.Jmlk(name);
                        columns.Add(new Bxsc.sxsB(Vmsi(), field, selected)); } } }
            else {
                // The saved invariant string is parsed back to a special field and then localized,
                // matching the names that UpdateFieldColumns uses.
                string name = Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToLocalizedString(Quaratia.DocumentModel.SpecGen.AnnotationSectionExtensions.ToAnnotationTableSpecialField_FastButBrittle((string)entry.Vszu(wxDc.FxDB.bJku(305414))));
                columns.Add(new Bxsc.sxsB(Vmsi(), name, selected)); } } }

    public void FillFieldColumns(List<Bxsc.sxsB> objectColumns, List<Bxsc.sxsB> fragmentColumns) {
        // Object and fragment columns are restored from their own saved arrays, field sets and
        // name snapshots.
        RestoreFieldColumns(objectColumns, savedObjectColumns, uCEn().DiagramObjectAnnotationFieldSet.jmIH(), objectFieldNames);
        RestoreFieldColumns(fragmentColumns, savedFragmentColumns, uCEn().PageFragmentAnnotationFieldSet.jmIH(), fragmentFieldNames); }
}
}
