namespace Quaratia.DocumentModel.Objects {
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// An object placed on a diagram that references a Page or Master.
	/// </summary>
	public class ReferenceDiagramObject : DiagramObject, IIsolates, tOlG.cOl3, IContainsReference
{

		private lzI.xz1 cacheService;
		private yFn.SFf referredPage;
		private Guid referredPackageId;

		/// <summary>
		/// Indicates that the reference chain has to be checked again for circular references and inner repeaters.
		/// </summary>
		private bool objectChainHasChanged;

		/// <summary>
		/// A record of all of the references that make up the circular chain.
		/// </summary>
		public List<Guid> CircularChainIds;

		private bool containsCircularChain;

		/// <summary>
		/// Determines whether there is a repeater located in any of the widgets contained within the referred diagram.
		/// </summary>
		private bool containsInnerRepeater;

		private bool isolateRadioGroups;
		private bool isolateSelectionGroups;
		private bool isBackground;

		/// <summary>
		/// The adaptive view that was last applied to the referred page.
		/// </summary>
		private Jm8.Pma appliedView;

		/// <summary>
		/// The adaptive view selected for this reference, if it is overridden.
		/// </summary>
		private global::Overrides.OverridableValue<Jm8.Pma> viewOverride = new global::Overrides.OverridableValue<Jm8.Pma>(Jm8.Pma.gsXz, true);

		public static readonly Dictionary<Guid, bool> MyPq;

		private readonly Dictionary<int, int> updateCounters = new Dictionary<int, int>();
		private static readonly global::Quaratia.SizeD defaultSize;
		private Guid trackedId;


		/// <summary>
		/// Mapping of masters to their overridden properties.
		/// </summary>
		public Dictionary<CF6.oFZ, MasterOverrides> ObjectOverrides = new Dictionary<CF6.oFZ, MasterOverrides>(CF6.oFZ.s0Jq());

	static ReferenceDiagramObject()
	{
		dLvA.DLvO.MTTr();
		MyPq = new Dictionary<System.Guid, bool>();
		defaultSize = new global::Quaratia.SizeD(300.0d, 170.0d);
	}

	public override Quaratia.Platform.Controls.Capabilities Capabilities {
		get {
			return Quaratia.Platform.Controls.Capabilities.Pin | Quaratia.Platform.Controls.Capabilities.Visible | Quaratia.Platform.Controls.Capabilities.MasterView;
		}
	}

	public override string TypeName {
		get {
			return lLQ0.ELQe.ULf1(17080);
		}
	}

	public override string FriendlyTypeName {
		get {
			if (this.ReferredPage != null && this.ReferredPage.VmMZ() != null)
				return this.ReferredPage.Name;

			return base.FriendlyTypeName;
		}
	}

	public override bool CanAlwaysEdit {
		get {
			return true;
		}
	}

	public override Quaratia.Platform.MovementFreedom SizingFreedoms {
		get {
			return Quaratia.Platform.MovementFreedom.None;
		}
	}

	/// <summary>Initializes a new instance of the ReferenceDiagramObject class for the specified Page.</summary>
	/// <param name="parent">The parent.</param>
	/// <param name="rp">The Page or Master which is referenced by this object.</param>
	public ReferenceDiagramObject(gzw.qzn parent, yFn.SFf rp)
			 : base(parent, Guid.NewGuid()) {
		dLvA.DLvO.MTTr();
		this.objectChainHasChanged = true;

		this.ReferredPage = rp;

		this.IsolateRadioGroups = true;
		this.IsolateSelectionGroups = true;

	}

	public ReferenceDiagramObject(gzw.qzn parent, Guid id)
			 : base(parent, id) {
		dLvA.DLvO.MTTr();
		this.objectChainHasChanged = true;
	}

	/// <summary>
	/// The cache service used to load referenced documents
	/// </summary>
	public lzI.xz1 CacheService {
		get {
			return this.cacheService;
		}

		set {
			cacheService = value;
		}
	}

	/// <summary>
	/// Loads from the specified cache service.
	/// </summary>
	/// <param name="cacheService">The cache service to load from.</param>
	public void iy60(lzI.xz1 cacheService) {
		this.CacheService = cacheService;
		// The cache lookup uses the stored package id. When the cache returns the same instance,
		// or nothing, the current page is still refreshed through OnReferredPageChanged.
		gzw.qzn cachedPage = this.CacheService[this.ReferredPackageId, Guid.Empty];

		if (cachedPage != null && !ReferenceEquals(cachedPage, this.ReferredPage)) {
			this.ReferredPage = (yFn.SFf)cachedPage;
		} else {
			OnReferredPageChanged();
		}

		// Nested references inside the referred diagram are loaded recursively. This is skipped
		// for bad masters because the walk would loop on a circular chain.
		if (!this.BadMaster && this.Diagram != null) {
			foreach (ReferenceDiagramObject referenceDiagramObject in this.Diagram.T0wv<ReferenceDiagramObject>(true, false, true)) {
				referenceDiagramObject.iy60(cacheService);
			}
		}
	}

	/// <summary>
	/// Binds the reference again through the package cache of this object's owner.
	/// </summary>
	public void ResolveReference() {
		this.iy60(this.Vmsi().aCAs());
	}

	public xFg.gFU ReferredMaster {
		get {
			return this.ReferredPage as xFg.gFU;
		}
	}

	/// <summary>
	/// The Page or Master that is referenced by this object.
	/// </summary>
	public yFn.SFf ReferredPage {
		// This getter has side effects. Reading it can replace the field with a copy from the
		// cache, or clear it when the owner itself is disposed.
		get {
			// A disposed page is reloaded from the cache service, unless the owner itself was disposed.
			if (this.referredPage != null && this.referredPage.FmMK() && this.CacheService != null) {
				Guid packageId = this.referredPage.PackageId;

				if (this.Vmsi().FmMK()) {
					this.referredPage = null;
				} else {
					// The cached entry is used when present; otherwise zCY7 loads the page. Events
					// are relinked because the page instance has changed.
					this.referredPage = (yFn.SFf)(this.CacheService[packageId, Guid.Empty] ?? this.CacheService.zCY7(packageId, Guid.Empty, null));
					LinkRaisedEvents();
				}
			}

			return this.referredPage;
		}
		// Setting null clears every derived chain state so that no stale circular or repeater
		// flags remain. Setting a non-null value recomputes the package id and marks the chain for
		// recheck.
		set {
			this.referredPage = value;
			if (value != null) {
				OnReferredPageChanged();
			} else {
				this.CircularChainIds = null;
				this.ContainsCircularChain = false;
				this.ContainsInnerRepeater = false;
				this.ReferredPackageId = Guid.Empty;
			}
		}
	}

	/// <summary>
	/// Sets the ReferredPackageId based on the Page or Master field and refreshes the reference.
	/// </summary>
	private void OnReferredPageChanged() {
		// The package id comes from the field rather than the property, so the disposed-page
		// reload in the getter is not triggered here.
		this.ReferredPackageId = this.referredPage == null ? Guid.Empty : this.referredPage.PackageId;
		this.objectChainHasChanged = true;
		LinkRaisedEvents();
		this.u0hF(false, false);
	}

	/// <summary>
	/// Disposes the referred Page or Master if it has not been disposed yet and drops the reference to it.
	/// </summary>
	public void DisposeMaster() {
		if (this.referredPage != null && !this.referredPage.FmMK()) {
			this.referredPage.Dispose();
			this.referredPage = null;
		}
	}

	/// <summary>
	/// The id of the Page or Master referenced by this object.
	/// </summary>
	public Guid ReferredPackageId {
		get {
			return this.referredPackageId;
		}
		private set {
			this.referredPackageId = value;
		}
	}

	/// <summary>
	/// Returns the referenced Page's or Master's PageDiagram.
	/// </summary>
	public pJE.tJh Diagram {
		get {
			if (this.ReferredPage != null)
				return this.ReferredPage.Diagram;
			else
				return null;
		}
	}

	/// <summary>The Bounds of the content of the referred page.</summary>
	public gxqi.Qxqy Bounds {
		get {
			using (global::KeyScopes.KeyScope.Enter(this.EmsJ().ToString())) {
				return this.Diagram.Bounds;
			}
		}
	}

	/// <summary>An enumeration of the DiagramObjects within the referenced page.</summary>
	public nF8.qFa DiagramObjects {
		get {
			return this.Diagram.DiagramObjects;
		}
	}

	/// <summary>
	/// Gets the placed objects in the referenced page.
	/// </summary>
	public IEnumerable<YJv.oJ2> PlacedObjects {
		get {
			return this.Diagram.p0tW();
		}
	}


	/// <summary>
	/// Marks the object chain as changed in the reference diagram.
	/// </summary>
	public void EnsureBadReferenceCheck() {
		this.objectChainHasChanged = true;

	}

	/// <summary>
	/// Determines whether this <code>ReferenceDiagramObject</code> is part of a circular referential chain.
	/// </summary>
	/// <returns>True if this object is part of a circular referential chain.</returns>
	public bool ContainsCircularChain {
		get {
			return this.containsCircularChain;
		}
		private set {
			containsCircularChain = value;
		}
	}

	/// <summary>
	/// Determines whether the referenced diagram contains a repeater.
	/// </summary>
	public bool ContainsInnerRepeater {
		get {
			return this.containsInnerRepeater;
		}
		private set {
			containsInnerRepeater = value;
		}
	}

	/// <summary>
	/// Checks if this object is not a valid ReferenceDiagramObject.
	/// </summary>
	public bool BadMaster {
		get {
			 return this.IsBadMaster(this.Vmsi(), base.M0TD(), this.ReferredPage);
		}
	}

	public bool IsBadMaster(gzw.qzn owner, pJE.tJh diagram, yFn.SFf page) {

		// A null page is not treated as a bad master here; IsNullOrBadMaster covers the null case.
		if (page == null) {
			return false;
		}

		// The circular-chain and inner-repeater checks are costly, so they run only once after the
		// chain is marked changed; the flag is cleared first, so a later call reuses the cached
		// results until EnsureBadReferenceCheck, fLC4 or a page change sets it again.
		if (this.objectChainHasChanged) {
			this.objectChainHasChanged = false;

			if (uCEn() != null) {
				this.ContainsCircularChain = uCEn().UmT6(owner.PackageId, page.PackageId, true, out CircularChainIds);
			} else {
				this.ContainsCircularChain = false;
			}

			// The inner-repeater check is skipped for a circular chain, since walking the referred
			// diagram could recurse without end. ContainsInnerRepeater then keeps its earlier
			// value, but the circular result returns true first anyway.
			if (!this.ContainsCircularChain) {
				if (vFm.MFw.AsDiagramObjectSet(diagram) != null) {
					this.ContainsInnerRepeater = System.Linq.Enumerable.Any(this.Diagram.T0wv<Repeater>(true, true, true));
				} else {
					this.ContainsInnerRepeater = false;
				}
			}
		}

		if (this.ContainsCircularChain) {
			return true;
		}

		return this.ContainsInnerRepeater;
	}

	/// <summary>
	/// Checks if this object is not a valid ReferenceDiagramObject or has a null Referred Reference.
	/// </summary>
	public bool IsNullOrBadMaster {
		get {
			if (!(this.ReferredPage == null)) {
				return this.BadMaster;
			} else {
				return true;
			}
		}
	}

	/// <summary>
	/// Marks whether the object chain needs to be checked again.
	/// </summary>
	protected override void OnParentChanged() {
		// The chain is rechecked only while both R0Tc() and the referred page are present.
		this.objectChainHasChanged = (this.R0Tc() != null) && this.ReferredPage != null;

		base.OnParentChanged();
	}

	/// <summary>
	/// True if this page's radio buttons and corresponding events and cases 
	/// should be isolated and have radio group names count as radio buttons 
	/// on the isolated page.
	/// </summary>
	public bool IsolateRadioGroups {
		get {
			return this.isolateRadioGroups;
		}
		set {
			if (this.isolateRadioGroups != value)
			{
				isolateRadioGroups = value;
			}
		}
	}

	/// <summary>
	/// True if this page's selection-groups and corresponding events and cases 
	/// should be isolated.
	/// </summary>
	public bool IsolateSelectionGroups {
		get {
			return this.isolateSelectionGroups;
		}
		set {
			if (this.isolateSelectionGroups != value) {
				this.isolateSelectionGroups = value;
			}
		}
	}


	/// <summary>Gets or sets a value indicating the Isbackground status for the object.
	/// This represents if the object is a background object. False by default.</summary>
	public override bool IsBackground {
		get {
			return this.isBackground;
		}
		set {
			if (this.isBackground != value)
			{
				// A background reference is also locked; the two flags change together.
				this.IsLocked = value;
				this.isBackground = value;
				u0hF(false, true);
				OnResized(EventArgs.Empty);
			}
		}
	}

	private void SetViewOverride(Jm8.Pma view) {
		if (this.viewOverride.Value == view) {
			return;
		}

		// When IsA0 is true for the view, null is stored instead of the view.
		this.viewOverride.Value = ((!WwO.Gw0.IsA0(view)) ? view : null);

		UpdateView();
		ResizeDiagramObjects();
	}

	public Jm8.Pma GetMasterViewForParentView(Jm8.Pma view) {
		gmu.Cmq masterViews = this.MasterViews;
		if (masterViews == null) {
			return null;
		}
		return masterViews.FspS(((yxda.Cxdq<Guid>)this.q0Ma(view)[Quaratia.Constants.PName.MASTER_VIEW]).Value, null);
	}

	/// <summary>Gets the current view, which may be overridden, subclasses should check 'Overridden' from the OverridableValue to know if 
	/// the value it is getting the view of is overridden or not</summary>
	public Jm8.Pma CurrentView {
		get {
			if (this.viewOverride.Overridden)
			{
				return this.viewOverride.Value;
			}
			if (this.MasterViews != null)
			{
				return this.MasterViews.FspS(this.r0vu(), null);
			}
			return Jm8.Pma.gsXz;
		}
	}

	public gmu.Cmq MasterViews {
		get {
			return this.ReferredPage.AdaptiveViewSet;
		}
	}

	public void UpdateView() {
		// When W0is is false, the page is forced to the null view. UpdateReferredPage runs only
		// when the target view differs from the page's current one, so repeated calls are cheap.
		Jm8.Pma currentView = this.ReferredPage.W0is() ? this.CurrentView : null;
		if (currentView != this.ReferredPage.CurrentAdaptiveView) {
			this.UpdateReferredPage(Qwt.awv.Normal(currentView, true, false, false, true));
			this.appliedView = currentView;
		}
	}

	/// <summary>
	/// Each contained object is resized from the content bounds size to this object's size.
	/// </summary>
	private void ResizeDiagramObjects() {
		global::Quaratia.SizeD contentSize = this.Bounds.QChL().ToSize();

		foreach (YJv.oJ2 diagramObject in this.DiagramObjects) {
			FollowPin(diagramObject, contentSize, this.Size);
		}
	}

	/// <summary>
	/// Moves or stretches an object after its diagram's size changed from oldSize to newSize, as
	/// its pin asks. Each axis is handled by one branch: a stretched edge grows by the change, a
	/// centred object moves by half of it and a right- or bottom-pinned one by all of it. For
	/// example, a width change from 100 to 140 moves a centred object by 20 and a right-pinned
	/// one by 40; any other pin leaves that axis as it is (build A's element eIPS).
	/// </summary>
	private static void FollowPin(YJv.oJ2 obj, global::Quaratia.SizeD oldSize, global::Quaratia.SizeD newSize) {
		gxqi.Qxqy bounds = new gxqi.Qxqy(obj.Location, obj.Size);
		Quaratia.Platform.Position horizontal = ((yxda.Cxdq<Quaratia.Platform.Position>)obj.r00O()[Quaratia.Constants.PName.PIN_HORIZONTAL]).Value;
		if (horizontal.HasFlag(Quaratia.Platform.Position.FillHorizontal)) {
			bounds.Width = bounds.Width + (newSize.Width - oldSize.Width);
		} else if (horizontal.HasFlag(Quaratia.Platform.Position.CenterHorizontal)) {
			bounds.X = bounds.X + (newSize.Width - oldSize.Width) / 2d;
		} else if (horizontal.HasFlag(Quaratia.Platform.Position.Right)) {
			bounds.X = bounds.X + (newSize.Width - oldSize.Width);
		}
		Quaratia.Platform.Position vertical = ((yxda.Cxdq<Quaratia.Platform.Position>)obj.r00O()[Quaratia.Constants.PName.PIN_VERTICAL]).Value;
		if (vertical.HasFlag(Quaratia.Platform.Position.FillVertical)) {
			bounds.Height = bounds.Height + (newSize.Height - oldSize.Height);
		} else if (vertical.HasFlag(Quaratia.Platform.Position.CenterVertical)) {
			bounds.Y = bounds.Y + (newSize.Height - oldSize.Height) / 2d;
		} else if (vertical.HasFlag(Quaratia.Platform.Position.Bottom)) {
			bounds.Y = bounds.Y + (newSize.Height - oldSize.Height);
		}
		obj.j0hZ(bounds, false);
	}


	/// <summary>
	/// Updates this object and the referred page with the specified info.
	/// </summary>
	/// <param name="info"></param>
	public override void Update(Qwt.awv info) {
		// When IsUpdatedFor reports the update as handled, nothing below runs, including the style
		// size assignment.
		if (this.IsUpdatedFor(info)) {
			return;
		}

		if (!this.BadMaster) {
			base.Update(info);

			using (info.PushView(this.CurrentView)) {
				this.UpdateReferredPage(info);
			}

			this.ResizeDiagramObjects();
		}

		// The style size is assigned even for bad masters, in which case it receives the default
		// size.
		MyStyle.Size = this.Size;
	}

	/// <summary>
	/// Updates the referred page with the specified info.
	/// </summary>
	/// <param name="info"></param>
	private void UpdateReferredPage(Qwt.awv info) {
		// Build C's page reads its style for the view on each read, so only its diagram needs
		// the update (build A's page also rebuilt its own style chain here).
		this.ReferredPage.Diagram.Update(info);

	}

	public override bool UpdateForCache(axxP.Gxxl a) {
		bool flag = false;

		if (!this.BadMaster) {
			flag = (flag | base.UpdateForCache(a));

			Guid guid = this.ReferredPage.PackageId;
			// MyPq is static, keyed by package id and shared by every instance, so the result of
			// G0xz is computed once per referred package. Instances after the first reuse that
			// stored value without calling G0xz again.
			if (ReferenceDiagramObject.MyPq.ContainsKey(guid)) {
				flag = (flag | ReferenceDiagramObject.MyPq[guid]);
			} else {
				bool value = this.ReferredPage.G0xz(false, a as axx3.dxxV);
				ReferenceDiagramObject.MyPq[guid] = value;
				flag |= value;
			}
		}

		// When a change is reported the object is refreshed one way; when it is not, u0hF runs
		// instead.
		if (flag) {
			this.k0hw(false, null);
		} else {
			this.u0hF(false, true);
		}

		return flag;
	}

	public override void UpdateOverrides(global::Quaratia.PluggableStatefulAPI.Events.OverrideRequest a) {
		int key = a.Id;

		// The counter for each key is reference-counted. An Override or Enable only passes through
		// when the count goes from 0 to 1; later calls just raise the count and return early.
		if (a.Override) {
			if (!this.updateCounters.ContainsKey(key))
				this.updateCounters[key] = 0;

			int previous = this.updateCounters[key];
			this.updateCounters[key] = previous + 1;

			if (previous > 0)
				return;
		}

		// When IsForced is set, a Disable resets the count and always passes through. Otherwise it
		// decrements and passes through only when the count reaches 0 or below. For example, two
		// Enables followed by one Disable leave a count of 1, and the call returns early.
		if (a.Disable) {
			if (a.IsForced) {
				this.updateCounters[key] = 0;
			} else {
				if (!this.updateCounters.ContainsKey(key))
					return;

				int remaining = this.updateCounters[key] - 1;
				this.updateCounters[key] = remaining;

				if (remaining > 0)
					return;
			}
		}

		if (a.Enable) {
			if (!this.updateCounters.ContainsKey(key))
				this.updateCounters[key] = 0;

			int previous = this.updateCounters[key];
			this.updateCounters[key] = previous + 1;

			if (previous > 0)
				return;
		}

		// Build C's page keeps no overridable style chain of its own (build A's page overrode
		// it here too), so the action goes to the referred diagram's objects.
		if (this.ReferredPage != null)
			this.ReferredPage.Diagram.kTz5(a);


		base.UpdateOverrides(a);
	}

	/// <summary>
	/// The objects of the referred diagram.
	/// </summary>
	public override IEnumerable<Gxd9.MxdE> SubObjects {
		get {
			if (this.Diagram != null) {
				return LJz.DiagramObjectExtensions.TopLevelObjects(this.Diagram.DiagramObjects, null, false);
			} else {
				return new Gxd9.MxdE[0];
			}
		}
	}

	/// <summary>
	/// Determines whether this DiagramObject has a different view for the passed view id.
	/// </summary>
	/// <param name="view"></param>
	/// <returns></returns>
	public override bool IsViewAffectedFromParent(Jm8.Pma view) {
		if (this.BadMaster) {
			return false;
		}

		if (!base.IsViewAffectedFromParent(view)) {
			return System.Linq.Enumerable.Any(this.DiagramObjects, obj => obj.IsViewAffectedFromParent(view));
		}

		return true;
	}


	public void SetUpHtmlOffsets() {
		this.Diagram.S0tN = this.GetRectInOwner().Location;

	}

	/// <summary>
	/// Returns the Size of the Diagram.
	/// </summary>
	public override global::Quaratia.SizeD Size {
		get {
			return this.ComputeSize(false);
		}
	}


	/// <summary>
	/// respectLimits is not read here; the size comes only from the state checks below. A bad or
	/// missing diagram yields 300 by 170, and an empty diagram yields hMcv.
	/// </summary>
	private global::Quaratia.SizeD ComputeSize(bool respectLimits = false) {
		if (this.BadMaster)
			return ReferenceDiagramObject.defaultSize;

		if (this.Diagram == null)
			return ReferenceDiagramObject.defaultSize;

		if (!eVaz.mVap.IsEmpty(this.PlacedObjects)) {
			global::Geometry.Vector2D corner = this.Bounds.QChL();
			return new global::Quaratia.SizeD(corner.X, corner.Y);
		} else {
			return global::Quaratia.SizeD.Ten;
		}
	}

	/// <summary>
	/// True if the referred content cannot be drawn.
	/// </summary>
	public bool BadRectangle {
		get {
			if (this.BadMaster)
				return true;
			if (this.ReferredPage == null)
				return true;
			if (this.Diagram == null)
				return true;

			return eVaz.mVap.IsEmpty(this.PlacedObjects);
		}
	}

	/// <summary>
	/// This version doesn't limit the max width/height (this breaks border drawing bounds)
	/// </summary>
	protected override gxqi.Qxqy RectInDiagramInternal {
		// UpdateView must run before Size is read so that bounds reflect the current view. The page is
		// then updated with a null view after the rectangle has been captured.
		get {
			this.UpdateView();
			gxqi.Qxqy rect = new gxqi.Qxqy(this.LocationInDiagram, this.Size);
			this.UpdateReferredPage(Qwt.awv.Normal(null, true, false, false, true));
			return rect;
		}
	}


	/// <summary>
	/// Generates all of the rects for the object, as it is drawn on the actual project canvas.
	/// </summary>
	/// <returns>An enumerator for the rects of this object.</returns>
	protected override IEnumerable<nxqb.IPointQuad> EnclosingRectsInternal(bool includeChildren, bool includeOuterShadow, bool includeStates, bool includeHidden, bool includeEvents) {
		// Bad content gives the base rects first, and then the embedded rects below still
		// follow.
		if (this.BadRectangle) {
			foreach (nxqb.IPointQuad command in base.EnclosingRectsInternal(includeChildren, includeOuterShadow, includeStates, includeHidden, includeEvents))
				yield return command;
		}

		this.UpdateView();
		global::Geometry.Vector2D location = this.LocationInDiagram;

		using (global::KeyScopes.KeyScope.Enter(EmsJ().ToString())) {
			bool hasCommands = false;

			// Background content is drawn at its own coordinates. Foreground rects are shifted
			// by this object's location, and a rectangle is added at that location after them.
			if (IsBackground) {
				foreach (nxqb.IPointQuad command in System.Linq.Enumerable.SelectMany(this.PlacedObjects, obj =>
					obj.GetEnclosingRects(includeChildren, includeOuterShadow, false, includeHidden, includeEvents))) {
					hasCommands = true;
					yield return command;
				}

				if (hasCommands)
					yield return gxqi.Qxqy.LWyF;
			} else {
				foreach (nxqb.IPointQuad command in System.Linq.Enumerable.SelectMany(this.PlacedObjects, obj =>
					obj.GetEnclosingRects(includeChildren, includeOuterShadow, false, includeHidden, includeEvents))) {
					hasCommands = true;
					yield return command.Translate(location);
				}

				if (hasCommands)
					yield return new gxqi.Qxqy(location, global::Quaratia.SizeD.One);
			}

			if (includeStates) {
				yield return GetStatesAndEventsRect();
			}
		}
	}

	/// <summary>
	/// Links the raised events of the referred master to the interaction tree and removes the tree entries
	/// that are no longer used.
	/// </summary>
	private void LinkRaisedEvents() {
		// Each failed precondition throws instead of returning, so callers such as the
		// ReferredPage getter and OnReferredPageChanged fail loudly when the interactions, the
		// master, or an event entry is missing or disposed.
		IFe.lFK interactions = this.jCaS();
		if (interactions == null) {
			throw new Exception(lLQ0.ELQe.ULf1(336828));
		}

		if (this.ReferredMaster == null) {
			throw new Exception(lLQ0.ELQe.ULf1(336860));
		}

		if (this.ReferredMaster.FmMK()) {
			throw new Exception(lLQ0.ELQe.ULf1(336906));
		}

		// count holds the number of raised events seen and is used below as how many tree children
		// to keep.
		int count = 0;
		if (this.ReferredMaster != null) {
			foreach (Interaction.IxRaisedEventInfo raisedEventInfo in this.ReferredMaster.GetRaisedEvents()) {
				count++;

				if (raisedEventInfo == null)
					throw new Exception(lLQ0.ELQe.ULf1(336960));

				iFk.TreeMapNode node = interactions.x0qr(this.ReferredMaster.PackageId, raisedEventInfo.RaisedEventInfoId);
				if (node == null)
					continue;

				Interaction.IxEvent ixEvent = (Interaction.IxEvent)interactions.J01S(node);
				if (ixEvent == null)
					throw new Exception(lLQ0.ELQe.ULf1(336990));

				ixEvent.MasterContainingRaisedEvent = this.ReferredMaster;
			}
		}
		// Removes interaction tree children from the end down to index count, so the later indices
		// stay valid while removing. count is the number of raised events the master exposes,
		// including those without a matching tree node.
		if (interactions.Tree.GetChildrenCount() > count) {
			for (int i = interactions.Tree.GetChildrenCount() - 1; i >= count; i--)
				interactions.Tree.Children[i].RemoveFromParent();
		}
		if (!System.Linq.Enumerable.Any(interactions.T0qF())) {
			this.RemoveTrackedEvent(Quaratia.Constants.IxEventType.Raised);
		}
	}

	/// <summary>
	/// Masks the hidden objects of the referred diagram.
	/// </summary>
	/// <param name="renderer">
	/// The renderer to mask with.
	/// </param>
	public override void RenderInvisible(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext renderer) {
		if (renderer.MaskHiddenObjects) {
			using (exQj.dxQC.km68(renderer.U0uJ(), LocationInDiagram, double.NaN, double.NaN))
			{
				foreach (YJv.oJ2 diagramObject in LJz.DiagramObjectExtensions.FlattenContainers(DiagramObjects)) {
					diagramObject.RenderInvisible(renderer);
				}
			}
		}
	}


	public void qy6C(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext renderer, gxqi.Qxqy rect) {
		if (this.Y0yS() || this.IsForcedVisible(renderer))
		{
			if (renderer.l0uO())
			{
				renderer.U0uJ().JCyH(norratra.HtN.avcn().MasterColor.lm7n(1.0), rect);
			}
		}
	}

	/// <summary>
	/// Renders this object on the specified canvas.
	/// </summary>
	/// <param name="renderer">The canvas to render upon</param>
	public override void Render(global::Quaratia.TypeDictionaryAutogen.Wrappers.RenderContext renderer)
	{
		this.UpdateView();

		// The renderer's background and foreground flags are saved here and restored at the end,
		// so any early exit added between these points would leave them changed.
		bool savedBackgroundFlag = renderer.I0uQ();
		bool savedForegroundFlag = renderer.R0uZ();

		if (this.IsBackground)
			renderer.u0ud(true);
		else
			renderer.v0uX(true);

		Ix7j.jx7C canvas = renderer.U0uJ();
		gxqi.Qxqy rect = this.Rect;

		if (this.ContainsCircularChain)
		{
			canvas.tCym(norratra.HtN.avcn().WarningColor.Pm7S(), rect);

			// The chain description joins one entry per package id in CircularChainIds. TrimEnd removes the
			// trailing separator characters '=', '>', newline and space that the join leaves
			// behind.
			string text = eVaz.mVap.QVCY<Guid>(this.CircularChainIds, AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(337024)), DescribeChainLink).TrimEnd(new char[]
			{
				'=',
				'>',
				'\n',
				' '
			});
			canvas.fCxL(text, norratra.HtN.Current.BvNx(), norratra.HtN.avcn().PrimaryTextColor.Pm7S(), rect, new bxAt.VxAv(Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringAlignment.Near, Quaratia.Platform.AxStringTrimming.None));
		}
		else if (this.ContainsInnerRepeater)
		{
			canvas.tCym(norratra.HtN.avcn().WarningColor.Pm7S(), rect);
			canvas.fCxL(AIVB.sIVi.UIVh(lLQ0.ELQe.ULf1(337084)), norratra.HtN.Current.BvNx(), norratra.HtN.avcn().PrimaryTextColor.Pm7S(), rect);
		}
		else if (!System.Linq.Enumerable.Any(this.PlacedObjects) && this.IsBackground)
		{
			canvas.tCym(YJv.oJ2.c0sG, rect);
		}
		else if (this.ReferredPage != null)
		{
			// These scopes nest in this order and are disposed in reverse. EnterRepeaterScope can
			// return null, which a using statement accepts.
			using (exQj.dxQC.km68(canvas, rect.Location, double.NaN, double.NaN))
			using (this.ReferredPage.Diagram.z0wM(this.M0TD().X0tv()))
			using (renderer.Evaluator.u1Vw(this, null))
			using (renderer.PushReference(this))
			using (this.EnterRepeaterScope(renderer.Evaluator))
			{
				this.ReferredPage.Diagram.t0wi(renderer, false);
			}
		}

		this.qy6C(renderer, this.Rect);

		if (a3j.f3C.kTEF)
		{
			canvas.JCyH(new global::Strokes.StrokePen(nxAg.NxAU.Black, 5.0), rect);
			this.PaintBoxModel(canvas);
		}

		renderer.u0ud(savedBackgroundFlag);
		renderer.v0uX(savedForegroundFlag);
	}

	/// <summary>
	/// The rect that should be seen in the designer. This can be bigger than Bounds
	/// when overridden text does not fit into its text area.
	/// </summary>
	public override gxqi.Qxqy InvalidRect(bool includeState = true) {
		gxqi.Qxqy val = base.InvalidRect(includeState);
		return this.IncludeOverriddenText(val, this, this.W0Tq());
	}

	/// <summary>
	/// Recurses into nested references and adds each one's location to the offset, so that text
	/// overrides deep in the chain are placed in this object's coordinates. The top level adds no
	/// location of its own.
	/// </summary>
	private gxqi.Qxqy IncludeOverriddenText(gxqi.Qxqy val, ReferenceDiagramObject refObj, global::Geometry.Vector2D offset) {
		foreach (KeyValuePair<CF6.oFZ, MasterOverrides> current in refObj.ObjectOverrides) {
			CF6.oFZ key = current.Key;
			MasterOverrides value = current.Value;

			// Entries without override text are skipped; image and view overrides do not widen the
			// rectangle.
			if (global::MelsaVan.StringExtensions.IsEmpty(value.Text))
				continue;

			string text = value.Text;
			TextRectObject textRectObject = key.j0JW(refObj.Diagram) as TextRectObject;

			if (textRectObject != null) {
				gxqi.Qxqy textRect = textRectObject.RichTextPanel.MeasureTextRect(text, null) + textRectObject.LocationInDiagram;
				global::Geometry.Vector2D location = refObj != this ? refObj.LocationInDiagram : global::Geometry.Vector2D.Zero;

				val = exQj.dxQC.Em6r(val, textRect + location + offset, true);
			}
		}


		foreach (ReferenceDiagramObject refObj2 in System.Linq.Enumerable.OfType<ReferenceDiagramObject>(refObj.DiagramObjects)) {
			global::Geometry.Vector2D location = refObj != this ? refObj.LocationInDiagram : global::Geometry.Vector2D.Zero;

			val = this.IncludeOverriddenText(val, refObj2, offset + location);
		}

		return val;
	}

	/// <summary>
	/// Gets the master overrides for the specified property.
	/// </summary>
	/// <param name="id">The identifier.</param>
	/// <returns></returns>
	public MasterOverrides GetMasterOverrides(CF6.oFZ id) {
		if (this.ObjectOverrides.ContainsKey(id)) {
			return this.ObjectOverrides[id];
		} else
			return null;
	}

	public string GetTextOverride(CF6.oFZ id) {
		MasterOverrides masterOverrides = this.GetMasterOverrides(id);

		if (masterOverrides == null)
			return null;

		return masterOverrides.Text;
	}

	/// <summary>
	/// Sets the text override for the specified id
	/// </summary>
	/// <param name="id">The identifier.</param>
	/// <param name="text">The text.</param>
	/// <returns>The new MasterOverrides</returns>
	public MasterOverrides GetNewOverrideForText(CF6.oFZ id, string text) {

		MasterOverrides masterOverrides = this.GetMasterOverrides(id);

		//If nothing to override, then don't
		if (masterOverrides == null) {
			if (global::MelsaVan.StringExtensions.IsEmpty(text))
				return null;

			BmV.ImageAsset image = default(BmV.ImageAsset);
			Guid? viewId = default(Guid?);
			return new MasterOverrides(text, image, viewId);
		}

		if (global::MelsaVan.StringExtensions.IsEmpty(text) && masterOverrides.Image.IsEmpty())
			return null;

		MasterOverrides newMasterOverrides = masterOverrides.Copy();
		newMasterOverrides.Text = text;
		return newMasterOverrides;
	}

	/// <summary>
	/// Gets the image override for the specified id
	/// </summary>
	/// <param name="id">The identifier.</param>
	/// <returns></returns>
	public BmV.ImageAsset? GetImageOverride(CF6.oFZ id) {

		MasterOverrides masterOverrides = GetMasterOverrides(id);

		if (masterOverrides == null) {
			return default(BmV.ImageAsset?);
		}

		return masterOverrides.Image;
	}

	/// <summary>
	/// Sets the image override for the specified id
	/// </summary>
	/// <param name="id">The identifier.</param>
	/// <param name="img">The img.</param>
	/// <returns>The new MasterOverrides</returns>
	public MasterOverrides GetNewOverrideForImage(CF6.oFZ id, BmV.ImageAsset img) {

		//If nothing to override, then don't
		MasterOverrides masterOverrides = this.GetMasterOverrides(id);

		if (masterOverrides == null) {
			if (img.IsEmpty())
				return null;

			string text = "";
			BmV.ImageAsset image = img;
			Guid? viewId = default(Guid?);
			return new MasterOverrides(text, image, viewId);
		}

		if (img.IsEmpty() && global::MelsaVan.StringExtensions.IsEmpty(masterOverrides.Text))
			return null;

		MasterOverrides newMasterOverrides = masterOverrides.Copy();
		newMasterOverrides.Image = img;
		return newMasterOverrides;
	}

	/// <summary>
	/// Gets the view overrides for the specified id
	/// </summary>
	/// <param name="id">The identifier.</param>
	/// <returns></returns>
	public Guid? GetViewOverride(CF6.oFZ id) {
		MasterOverrides masterOverrides = this.GetMasterOverrides(id);
		if (masterOverrides == null)
			return default(Guid?);
		return masterOverrides.ViewId;
	}

	/// <summary>
	/// Sets the view overrides for the specified id
	/// </summary>
	/// <param name="id">The identifier.</param>
	/// <param name="viewId">The view id.</param>
	/// <returns>The new MasterOverrides</returns>
	public MasterOverrides GeNewOverrideForView(CF6.oFZ id, Guid viewId) {


		MasterOverrides masterOverrides = this.GetMasterOverrides(id);

		//If nothing to override, then don't
		if (masterOverrides == null) {
			if (viewId == Guid.Empty)
				return null;

		} else {
			if (viewId == Guid.Empty)
				return null;

			MasterOverrides newMasterOverrides = masterOverrides.Copy();
			newMasterOverrides.ViewId = viewId;
			return newMasterOverrides;
		}

		return new MasterOverrides("", default(BmV.ImageAsset), viewId);
	}

	private System.IDisposable EnterRepeaterScope(Interaction.IxEvaluator evaluator) {
		zYA.yYH item = this.v0TC();
		Repeater repeater = item != null ? item.Repeater : null;

		if (repeater == null)
			return null;

		// The repeater scope is entered only for repeaters whose id, as a string, appears in MVSA;
		// all other cases return null.
		if (!global::KeyScopes.KeyScope.CurrentKey.Contains(repeater.EmsJ().ToString()))

			return null;

		return evaluator.v1g5(Diagram);
	}

	private string DescribeChainLink(Guid packageId) {
		return AIVB.sIVi.CIVm(lLQ0.ELQe.ULf1(268272), new object[] { uCEn().Wm04(packageId).rmhH() });
	}
}
}
