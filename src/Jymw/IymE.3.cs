/*
 * Loads, reads, copies, refreshes and closes packages for the document returned by gyor(), with
 * the storage object returned by GyhJ(), and serializes most public operations on the gyoK lock.
 * Load failures raised as PackageException are stamped with the package id and name, then rethrown
 * or, while collection started by tyhq is active, added to uyQc. FyhF later passes the collected
 * errors on and resets the list to null. A second scope, opened by yyhG, takes a snapshot of the
 * document's page and package ids in xyQV, and LyhE checks strings against it.
 */
using eVaz;
using uOlo;
using yHtx;
using yOlc;
using OOa2;
using xOEy;
using JjhY;
using grF6;
using IDqb;
using BODs;
using Team;
using cywb;
using KmhD;
using hPr4;
using OphA;
using CyeG;
using fO0g;
using jDfx;
using jhsc;
using pCaU;
using lIcW;
using zVPW;
using mbN1;
using SOn2;
using PackageStore.Keys;
using rVaK;
using vOfd;
using QOEi;
using YbhT;
using DebugTools;
using YVS5;
using bOe7;
using ilBQ;
using as0z;
using aEPE;
using wORE;
using khV0;
using Quaratia;
using jIR0;
using boMJ;
using VMyg;
using yVtu;
using PackageAggregates;
using OOap;
using l1pl;
using IVOG;
using cIIY;
using FmhR;
using xPD6;
using cJ4Q;
using dIDy;
using xOEz;
using zI0s;
using iyhs;
using eOKA;
using fcab;
using jymw;
using tV0a;
using mTIA;
using Wkbe;
using WIxj;
using PackageErrors;
using oPCK;
using Y8JX;
using pwQu;
using xIFu;
using YLBt;
using qUpB;
using CMWr;
using Newtonsoft.Json;
using System.Linq;
using tLSO;
using MV8j;
using lLQ0;
using mc2e;
using Reinforced.Typings.Attributes;
using Reinforced.Typings.Fluent;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Xml.Serialization;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel.Loading;
using Quaratia.DocumentModel.Server;
using Quaratia.Functional;
using Quaratia.Logging;
using Quaratia.Utilities;
using Quaratia.Util;
using Quaratia.Shared.Services;
using Quaratia.Shared.Services.Cache;
using Quaratia.Communication;
using Quaratia.Diagram;
using Quaratia.Diagram.AnnotationApi;
using Quaratia.Diagram.Variables;
using Quaratia.Globalization;
using Quaratia.Pages.Interactions;
using Quaratia.Memo;
using Quaratia.Service;
using Quaratia.ServiceInterfaces;
using Quaratia.Application;
using Quaratia.Application.Interactions;
using Quaratia.Application.Interactions.ActionImp;
using Quaratia.Application.Interactions.ConditionImp;
using Quaratia.Application.Logging;
using Quaratia.Application.DragServices;
using Quaratia.Resources;
using Quaratia.Widgets;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Quaratia.DocumentModel.Goldstar;
using Quaratia.DocumentModel.Saving.Proto.Model;
using Quaratia.Raptor.ProtoSource;
using Quaratia.DocumentModel.Comments;
using Quaratia.DocumentModel.DataStructs;
using Quaratia.Resources.Images;
using Quaratia.DocumentModel.Interfaces;

namespace Jymw {
public partial class IymE : jODF, IDisposable {

/// <summary>
/// Starts collecting load errors instead of throwing them. Returns null, leaving any current list
/// untouched, when collection is already active or when DebugTools.DebugSettings.Switch9 holds; the caller's using
/// block then disposes nothing.
/// </summary>
public IDisposable tyhq(bool throwErrors = true) {
	// The state object captures this instance and the throwErrors flag for the delegate state.izv,
	// which the returned disposable wraps. It is built before either early return, but only the
	// last path uses it.
	ape state = new ape();
	state.izu = this;
	state.throwEx = throwErrors;
	if(kyoi()) {
		return null;
	}
	if(DebugTools.DebugSettings.Switch9) {
		return null;
	}
	// A fresh list replaces any earlier value, so each collection scope starts empty.
	uyQc = new List<PackageException>();
	return new YVS5.dVSP(new rVaK.dVau(state.izv), null);
}

/// <summary>
/// Returns the live list rather than a copy, and null once FyhF has reset it.
/// </summary>
public IReadOnlyList<PackageException> DyhL() {
	return uyQc;
}

private void FyhF(bool throwErrors) {
	// With exactly one collected error, that exception itself goes to x1pa. Two or more are
	// wrapped together in one PackageAggregateException.
	if(throwErrors && eVaz.mVap.jV7v(uyQc)) {
		if(eVaz.mVap.Count(uyQc) != 1) {
			l1pl.H1pK.x1pa(new PackageAggregateException(uyQc));
		} else {
			l1pl.H1pK.x1pa(eVaz.mVap.First(uyQc));
		}
	}
	// Reset in every case, even when throwErrors is false, so errors not passed on are dropped.
	uyQc = null;
}

public cOam.GOad Lyhs(Guid packageId, bool option = true, eOKA.DOKO context = null, Guid relatedId = default(Guid), cOam.GOad existing = null) {
	lock(gyoK)
	{
		try {
			return LoadPackage(packageId, relatedId, option, context, existing);
		} catch(PackageException ex) {
			ex.PackageId = packageId;
			// The null-conditional lookups leave the name null when there is no document or the
			// package is not found.
			ex.SetPackageName(gyor()?.gODS(packageId)?.SOlJ());
			if(!kyoi()) {
				throw;
			}
			// While collecting, the error is recorded and the caller gets null instead of an
			// exception, so callers must handle a null package.
			uyQc.Add(ex);
			return null;
		}
	}
}

public cOam.GOad jyh9(Guid packageId, string name) {
	return Lyhs(packageId, true, null, default(Guid), null);
}

public RORG kyhH(Stream stream, cOam.GOad package, bool flag, eOKA.DOKO context = null) {
	return ReadPackage(stream, package, flag, context, null);
}

public void QyhT() {
	lock(gyoK)
	{
		// The state from FyoH and the document name are saved before the Refresh change action and
		// put back afterwards, the state first, so both keep the values they had before the
		// refresh.
		bool state = FyoH();
		string name = gyor().Name;
		Eyh1(Quaratia.DocumentModel.Saving.DocumentChangeAction.Refresh, false, false);
		zyoT(state);
		gyor().Name = name;
	}
}

public void Close() {
	lock(gyoK)
	{
		// Runs the FileLoad change action with a null argument before the storage is closed, then
		// FileName is cleared.
		xyml(null, Quaratia.DocumentModel.Saving.DocumentChangeAction.FileLoad, false, false);
		Xyhx();
		GyhJ().Close();
		FileName = "";
	}
}

public void Uyhj(IEnumerable<Guid> ids) {
	lock(gyoK)
	{
		foreach(Guid id in ids) {
			Hyok.Remove(id);
		}
	}
}

public void jyhb(IymE source, ICollection packages, IDictionary<Guid, Guid> idMap, Dictionary<Guid, Guid> subIdMap) {
	lock(gyoK)
	{
		// Collection is opened around the whole copy, so a bad package document is skipped rather
		// than aborting every package. When a scope is already active, tyhq returns null and
		// errors join the outer list.
		using(tyhq())
		{
			foreach(mOlh package in packages) {
				foreach(AOEI entry in eVaz.mVap.lVD1(source.GyhJ().tOEm(package.PackageId, default(Guid), null)))
				{
					AOEI target = entry;
					if(idMap.ContainsKey(package.PackageId)) {
						// A package present in idMap has its entries written under the mapped id,
						// while the source entries keep their own.
						target = entry.Copy(idMap[package.PackageId]);
					}
					using(Stream input = source.GyhJ().FOEE(entry))
					{
						// Only entries with this one file name that pass FymZ are decoded and
						// rewritten. Every other entry is copied byte for byte below.
						if(entry.FileName == lLQ0.ELQe.ULf1(220468) && FymZ(input)) {
							using(Stream reader = lIcW.StreamExtensions.CreateGZipInput(input))
							using(Stream writer = lIcW.StreamExtensions.CreateGZipOutput(GyhJ().Create(target)))
							{
								OOa2.PackageContext document;
								try {
									document = (OOa2.PackageContext)fO0g.YO0r.Load(reader, 96d, false);
								} catch(PackageException ex) {
									ex.PackageId = package.PackageId;
									ex.SetPackageName(package.SOlJ());
									if(kyoi()) {
										uyQc.Add(ex);
										// The continue leaves the using blocks, so both GZip
										// streams and the input are disposed before the next
										// entry.
										continue;
									}
									throw;
								}
								// The owner id is remapped only when the document's own
								// OwnerPackageId is in idMap, and then subIdMap is applied through
								// HOkB.
								if(idMap.ContainsKey(document.OwnerPackageId)) {
									document.YOkK(idMap[document.OwnerPackageId]);
									OOa2.PackageContext.HOkB(document, subIdMap);
								}
								fO0g.YO0r.Save(document, writer);
							}
							continue;
						}
						using(Stream output = GyhJ().Create(target))
						{
							input.CopyTo(output);
						}
					}
				}
			}
		}
	}
}

private IEnumerable<ValueTypes.ValuePair<Guid, WIxj.HIxT>> myhi(Guid packageId) {
	// Iterator: the storage is queried only as the caller enumerates. The second pair, keyed by
	// the same id, is yielded only when HOEl reports true.
	yield return new ValueTypes.ValuePair<Guid, WIxj.HIxT>(packageId, new idRT(GyhJ().FOEk(packageId), lLQ0.ELQe.ULf1(36244)));
	if(!GyhJ().HOEl(packageId)) {
	yield break;
	}
	yield return new ValueTypes.ValuePair<Guid, WIxj.HIxT>(packageId, new idRT(GyhJ().IOEm(packageId), lLQ0.ELQe.ULf1(46484)));
}

private static void SyhB(object source, object destination) {
	// Copies in 4096-byte chunks until Read returns zero or less. Neither stream is disposed, and
	// an argument that is not a Stream throws InvalidCastException at the cast.
	byte[] buffer = new byte[4096];
	while(true) {
		int read = ((Stream)source).Read(buffer, 0, buffer.Length);
		if(read <= 0) {
		break;
		}
		((Stream)destination).Write(buffer, 0, read);
	}
}

public void UyhY() {
	IEnumerable<Guid> excluded = Vyh3();
	// Package ids are taken from GetPackageInfos with a delegate cached in apb.iyq on first use,
	// combined with the excluded ids through wVks, and each resulting id is passed to WODl.
	foreach(Guid id in eVaz.mVap.lVD1(eVaz.mVap.wVks(eVaz.mVap.Select(gyor().GetPackageInfos(), apb.iyq ?? (apb.iyq = new LVaf.gVah<mOlh, Guid>(apb.iyn.iza))), excluded)))
	{
		gyor().WODl(id);
	}
}

/// <summary>
/// Without a document the set is empty rather than null.
/// </summary>
private IEnumerable<Guid> Vyh3() {
	if(gyor() != null) {
		PVPe<Guid> ids = new PVPe<Guid>();
		ids.Add(gyor().GetPageIds());
		ids.Add(gyor().GetPackageTreeIds());
		ids.Add(gyor().GetPackageIds());
		return ids;
	}
	return new PVPe<Guid>();
}

private YVS5.dVSP yyhG() {
	// The snapshot lives until the returned scope is disposed, which calls ClearPendingPackageIds.
	xyQV = Vyh3();
	return new YVS5.dVSP(new rVaK.dVau(ClearPendingPackageIds), null);
}

private bool LyhE(string value) {
	Guid id = default(Guid);
	// With no snapshot, or a value such as "abc" that does not parse as a Guid, the answer is
	// true.
	if(xyQV is null) {
		return true;
	}
	if(System.Guid.TryParse(value, out id) == false) {
		return true;
	}
	return eVaz.mVap.IVRU(xyQV, id);
}

public bool Vyhd(Guid packageId) {
	// False for the document's own package and for the fixed id cywb.aywj.Oyt5, true for any other
	// id.
	if(packageId == cywb.aywj.Oyt5) {
		return false;
	}
	return packageId != gyor().PackageId;
}

private void Oyhm(bool removeOrphans = false) {
	if(removeOrphans) {
		foreach(Guid id in eVaz.mVap.lVD1(GyhJ().MOEd()))
		{
			// Stored packages that the document cannot find through gODS are deleted, but only
			// when removeOrphans is set.
			if(gyor().gODS(id) == null) {
				GyhJ().Delete(id, null);
			}
		}
	}
	if(Fyo1() == null) {
		return;
	}
	// The cleanup below runs only when Fyo1() is not null and is below xIFu.xIFS.gIsG.
	if(!(Fyo1() < xIFu.xIFS.gIsG)) {
		return;
	}
	zVPW.PVPe<string> obsoleteTypes = new zVPW.PVPe<string>(bOe7.NOek.tOe5);
	obsoleteTypes.Add(lLQ0.ELQe.ULf1(321398));
	foreach(xOEy.AOEI entry in eVaz.mVap.lVD1(GyhJ().tOEQ()))
	{
		if(obsoleteTypes.Contains(entry.FileName))
		{
			// Deleting by entry.PackageId removes the whole package that holds a matching entry,
			// not just the entry.
			GyhJ().Delete(entry.PackageId, null);
		}
	}
}

private void Nyhh() {
	lock(gyoK)
	{
		Hashtable visited = new Hashtable();
		// The root package is serialized through SavePackages only to collect its dependencies in
		// items. The root is put in visited before the collection walk starts.
		jyhv(gyor(), out Dictionary<yOlc.Dependency, object> items);
		visited.Add(gyor(), new object());
		if(Team.O1XW()) {
			// When Team.O1XW() holds, each dependency is paired with its GetReferenceStatus
			// result, filtered by the cached izb delegate and mapped back to the pair. Otherwise
			// every dependency is walked.
			System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<yOlc.Dependency, object>> filtered = eVaz.mVap.Select(eVaz.mVap.CVkx(eVaz.mVap.Select(items, new LVaf.gVah<System.Collections.Generic.KeyValuePair<yOlc.Dependency, object>, agr<System.Collections.Generic.KeyValuePair<yOlc.Dependency, object>, CyeG.Rye3>>(GetReferenceStatus)), apb.iyr ?? (apb.iyr = new LVaf.gVah<agr<System.Collections.Generic.KeyValuePair<yOlc.Dependency, object>, CyeG.Rye3>, bool>(apb.iyn.izb))), apb.iys ?? (apb.iys = new LVaf.gVah<agr<System.Collections.Generic.KeyValuePair<yOlc.Dependency, object>, CyeG.Rye3>, System.Collections.Generic.KeyValuePair<yOlc.Dependency, object>>(apb.iyn.izc)));
			CollectReferencedPackages(filtered, visited);
		} else {
			CollectReferencedPackages(items, visited);
		}
	}
}

private bool tyho(string value) {
	if(value == lLQ0.ELQe.ULf1(12554)) {
		return true;
	}
	return value == lLQ0.ELQe.ULf1(2338);
}

public void iyhQ(OOa2.PackageContext document, Stream stream) {
	lock(gyoK)
	{
		fO0g.YO0r.Save(document, stream);
	}
}

public bool dyhf(cOam.GOad package) {
	lock(gyoK)
	{
		if(!package.IsSubPackage) {
			return false;
		} else {
			// Only subpackages can return true: the result is the negation of xOEY for the parent
			// from kFra() and the SubPackageId.
			return !GyhJ().xOEY(package.kFra(), package.SubPackageId);
		}
	}
}

private void jyhv(cOam.GOad package, out Dictionary<yOlc.Dependency, object> items, Stream stream = null) {
	// The stream defaults to null and is passed through to SavePackages.
	SavePackages(new cOam.GOad[]{package}, out items, stream);
}
}

}
