/*
 * Models a package placed on a panel as a folder whose diagram is a PackageWidget. CreateDiagram
 * builds that widget, and the name, parent panel, state index, notes and interactions all go
 * through it. Duplicate passes CopyDiagram to the base constructor as the deserialization
 * function. That fills an old-to-new id map during construction, and afterwards the same map is
 * handed to the fragment aggregator to build the copy tree. That order matters, because the tree
 * is built only after the map is complete.
 */
using System;
using System.Collections.Generic;

using Quaratia.DocumentModel.Objects;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.JsonConverters;
using Quaratia.DocumentModel.FragmentConversion.Aggregators;
using Saveable;
using Newtonsoft.Json;
using Quaratia.DocumentModel.Styles;
using Quaratia.DocumentModel.Exceptions;
using Quaratia.DocumentModel.FragmentConversion;
using BaseDiagram = global::pJE.tJh;

namespace Quaratia.DocumentModel.Objects
{
    using Document = global::wxsG.ixs8;
    public class PromotedSubpackageWidget : BaseFolder, IInteractiveNotes
    {
        public bool IsMarked;

        public Quaratia.DocumentModel.Objects.DynamicPanel GetParentPanel() { return this.GetPackageWidget().GetParentPanel(); }

        public void SetParentPanel(Quaratia.DocumentModel.Objects.DynamicPanel a)
        {
            this.GetPackageWidget().SetParentPanel(a);
            // Updates two places: the package widget's panel link and this folder's own parent
            // object id.
            this.SetParentObjectId(a.GetObjectId());
        }

        /// <summary>
        /// The cast throws InvalidCastException if Diagram is not a PackageWidget.
        /// </summary>
        public PackageWidget GetPackageWidget() { return (PackageWidget)this.Diagram; }
        public PromotedSubpackageWidget(Guid documentId, Guid pageFolderId) : base(documentId, pageFolderId)
        {
        }
        /// <summary>
        /// The parameters are reordered for the base call, with the deserialization function passed
        /// before the parent package id.
        /// </summary>
        public PromotedSubpackageWidget(Document a, Guid b, HigherOrderDeserializationFunction<BaseFolder, Dictionary<Guid, Guid>, BaseDiagram> c, Style d, System.Collections.Generic.Dictionary<Guid, Guid> e) : base(a, c, b, d, e, null)
        {
        }
        public override bool IsSubPackage { get => true; }
        protected override BaseDiagram CreateDiagram() { return new PackageWidget(this); }
        public override string TypeName { get => "PromotedSubpackageWidget"; }
        protected override WidgetStyle DefaultStyle { get => DefaultStyles.Package; }
        public PromotedSubpackageWidget Duplicate(Quaratia.DocumentModel.Document doc, Guid parentPkgId, out FragmentTree frag)
        {
            Dictionary<Guid, Guid> d = new Dictionary<Guid, Guid>();
            PromotedSubpackageWidget result = new PromotedSubpackageWidget(doc, parentPkgId, CopyDiagram, GetStyle(), d);
            // Copies the folder id from the newly built diagram so the new folder points at its
            // own diagram.
            result.SetFolderId(result.Diagram.GetFolderId());
            // The map d was filled by CopyDiagram inside the constructor call above, so it is
            // complete at this point.
            frag = this.GetPackageWidget().GetFragmentAggregator().ToCopyTree(d, null);
            return result;
        }
        public override string Name { get => this.GetPackageWidget().Name; set => this.GetPackageWidget().Name = value; }
        public void GetNotesAndInteractions(out List<Note> notes, out List<Interaction> interactions)
        {
            ((IInteractiveNotes)this.Diagram).GetNotesAndInteractions(out notes, out interactions);
        }
        /// <summary>
        /// Asks the parent panel for this widget's position, so a parent panel must be set.
        /// </summary>
        public int GetStateIndex() { return this.GetParentPanel().GetStateIndex(this); }
        /// <summary>
        /// Explicit interface implementation that exposes the inherited PackageId through
        /// IInteractiveNotes.
        /// </summary>
        Guid IInteractiveNotes.PackageId { get => PackageId; }
        /// <summary>
        /// Copy is called on this widget's own PackageWidget, with objectToCopy as the argument.
        /// The id pairs it reports are merged into the caller's dictionary, which Duplicate later
        /// hands to ToCopyTree.
        /// </summary>
        private BaseDiagram CopyDiagram(BaseFolder objectToCopy, Dictionary<Guid, Guid> objectCopyDictionary)
        {
            Dictionary<Guid, Guid> objectCopyDictionaryTemp_1;
            PackageWidget newObject = (PackageWidget)this.GetPackageWidget().Copy(objectToCopy, out objectCopyDictionaryTemp_1);
            DictionaryExtensions.AddRange(objectCopyDictionary, objectCopyDictionaryTemp_1);
            return newObject;
        }

    }
}
