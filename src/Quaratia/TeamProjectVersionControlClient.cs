/*
 * Loads team packages from storage and attaches them to a document. RetrievePackage reads a stored
 * revision under a lock, deserializes it with the project's format version and applies the current
 * settings. It either rethrows load failures or collects them in XgKt. LoadPackage deserializes
 * with a fixed version and hands each package's content to the matching slot on the document,
 * chosen by its kind.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using Quaratia.Core;
using Quaratia.Parsing;
using Quaratia.DocumentModel;
using Quaratia.DocumentModel.Annotation;
using Quaratia.DocumentModel.Content;
using Quaratia.DocumentModel.Content.Templates;
using Quaratia.DocumentModel.Loading;
using Quaratia.DocumentModel.Saving;
using Quaratia.DocumentModel.TextRepresentation;
using Quaratia.DocumentModel.Type;
using Quaratia.DocumentModel.Variables;
using Quaratia.Text;

namespace Quaratia {
	public partial class TeamProjectVersionControlClient : VersionControlClient, IDisposable {

		/// <summary>
		/// A missing stream returns null. The stream is disposed before settings are applied. When
		/// errors are deferred, a failed load adds the exception to XgKt and returns null.
		/// </summary>
		public TeamPackage RetrievePackage( Guid packageId, Guid revisionId = default ) {
			lock( wgKT ) {
				TeamPackage package = null;
				using( var packageStream = RetrievePackageById( packageId, revisionId ) ) {
					if( packageStream == null )
						return null;

					try {
						package = (TeamPackage)PackageSerializer.Load( packageStream, GetProjectInfo().GetFormatVersion(), false );
					} catch( TeamProjectException ex ) {
						ex.PackageId = packageId;
						ex.SetPackageName( GetProjectInfo()?.FindPackage( packageId )?.GetName() );
						if( !IsDeferringExceptions() )
							throw;
						XgKt.Add( ex );
					}
				}
				if( package != null )
					package.ApplySettings( GetSettings().GetCurrent() );
				return package;
			}
		}

		/// <summary>
		/// Uses format version 96 regardless of the project. One kind is initialized and marked as
		/// root; every other kind is attached to the document.
		/// </summary>
		private static TeamPackage LoadPackage( object source, bool isReadOnly, object document, Guid rootId = default ) {
			var package = (TeamPackage)PackageSerializer.Load( source, 96d, false );
			if( package.GetKind() == EncodedStrings.Get( 291694 ) )
				package.Initialize();
			else
				package.Attach( (IDocument)document );
			TeamPackage.SetReadOnly( package, isReadOnly );

			var packageId = package.GetId();
			var kind = package.GetKind();
			if( kind == EncodedStrings.Get( 291694 ) ) {
				TeamPackage.MarkAsRoot( package );
			} else if( kind == EncodedStrings.Get( 296844 ) ) {
				// These branches cast document to wxsG.ixs8. Content is assigned only when that
				// document already contains the package id.
				if( ( (global::wxsG.ixs8)document ).ContainsPackage( packageId ) )
					( (global::wxsG.ixs8)document ).GlobalVariableSet = (GlobalVariableSet)package.GetContent();
			} else if( kind == EncodedStrings.Get( 296808 ) ) {
				if( ( (global::wxsG.ixs8)document ).ContainsPackage( packageId ) )
					( (global::wxsG.ixs8)document ).StyleSheet = (StyleSheet)package.GetContent();
			} else if( kind == EncodedStrings.Get( 301154 ) ) {
				if( ( (global::wxsG.ixs8)document ).ContainsPackage( packageId ) )
					( (global::wxsG.ixs8)document ).PageStyleSheet = (PageStyleSheet)package.GetContent();
			} else if( kind == EncodedStrings.Get( 296756 ) ) {
				if( ( (global::wxsG.ixs8)document ).ContainsPackage( packageId ) ) {
					// The package matching rootId, or a direct child of it, supplies the
					// page-fragment field set. Any other package of this kind supplies the
					// diagram-object field set.
					if( packageId == rootId || package.GetParentId() == rootId )
						( (global::wxsG.ixs8)document ).PageFragmentAnnotationFieldSet = (AnnotationFieldSet)package.GetContent();
					else
						( (global::wxsG.ixs8)document ).DiagramObjectAnnotationFieldSet = (AnnotationFieldSet)package.GetContent();
				}
			}

			package.Complete();
			package.Validate();
			return package;
		}

		private void OnPackageLoaded( TeamPackage package, IDocument document ) {
		}

		private void OnNodeLoaded( DocumentNode node, IDocument document ) {
		}

		private void ApplyDocument( IDocument document ) {
			ApplyDocument( document, null );
		}

		private void DisableCaching() {
			KgKB = false;
			ClearCache();
		}

		private void ClearDeferredAddedPackages() {
			SgKz = null;
		}

		/// <summary>
		/// The item comes from Team.FindPackageItem by the entry's package id. No check is made on
		/// the result before it is paired with the entry.
		/// </summary>
		private Mapping<KeyValuePair<PackageReference, object>, PackageItem> MapToPackageItem( KeyValuePair<PackageReference, object> entry ) {
			return new Mapping<KeyValuePair<PackageReference, object>, PackageItem>( entry, Team.FindPackageItem( entry.Key.GetPackageId() ) );
		}
	}
}
