/*
 * ROmR ties a repository (HIxT) to its main manifest and a shadow copy, each stored at a fixed
 * two-part path built in the constructor. LoadManifestShadows reads both through mOmp; the save
 * methods write them back through the static SaveManifest, main before shadow. Manifest must be
 * loaded or set before RepositoryId is read, since that property dereferences it directly.
 */
using System;
using System.Collections.Generic;
using JOtS;
using System.IO;
namespace xOm6
{	public 	partial class ROmR
	{
		private WIxj.HIxT repository;
		private readonly string[] manifestPath;
		private readonly string[] shadowPath;
		private JOtS.NOtZ.Manifest manifest;
		private JOtS.NOtZ.Manifest manifestShadow;
		private nOQI.NOQV adaptiveViewsSettings;
		private JOtS.NOtZ.Manifest resourcesManifest;
		private Dictionary<System.Guid, JOtS.NOtZ.LockInfo> locks;
		private System.DateTime? locksLastUpdated;
		public WIxj.HIxT Repository
		{
			get
			{
				return repository;
			}
			private set
			{
				repository = value;
			}
		}
		public JOtS.NOtZ.Manifest Manifest
		{
			get
			{
				return manifest;
			}
			set
			{
				manifest = value;
			}
		}
		public JOtS.NOtZ.Manifest Manifest_Shadow
		{
			get
			{
				return manifestShadow;
			}
			set
			{
				manifestShadow = value;
			}
		}
		public nOQI.NOQV AdaptiveViewsSettings
		{
			get
			{
				// Created on first read from Repository and reused afterwards.
				return adaptiveViewsSettings ?? (adaptiveViewsSettings=new nOQI.NOQV(Repository));
			}
		}
		public JOtS.NOtZ.Manifest ResourcesManifest
		{
			get
			{
				return resourcesManifest;
			}
			set
			{
				resourcesManifest = value;
			}
		}
		public Dictionary<Guid, JOtS.NOtZ.LockInfo> Locks
		{
			get
			{
				return locks;
			}
			set
			{
				locks = value;
			}
		}
		/// <summary>
		/// Stays null until a value is assigned.
		/// </summary>
		public DateTime? LocksLastUpdated
		{
			get
			{
				return locksLastUpdated;
			}
			set
			{
				locksLastUpdated = value;
			}
		}
		public System.Guid RepositoryId
		{
			get
			{
				return Manifest.RepositoryId;
			}
		}
		public ROmR(WIxj.HIxT repository)
		{
			dLvA.DLvO.MTTr();
			manifestPath = new string[] {lLQ0.ELQe.ULf1(411418), lLQ0.ELQe.ULf1(411154)};
			shadowPath = new string[] {lLQ0.ELQe.ULf1(369640), lLQ0.ELQe.ULf1(411154)};
			Repository = repository;
		}
		/// <summary>
		/// Leaves Repository null; SaveManifest would then throw NullReferenceException when
		/// calling nIxn.
		/// </summary>
		private ROmR()
		{
			dLvA.DLvO.MTTr();
			manifestPath = new string[] {lLQ0.ELQe.ULf1(411418), lLQ0.ELQe.ULf1(411154)};
			shadowPath = new string[] {lLQ0.ELQe.ULf1(369640), lLQ0.ELQe.ULf1(411154)};
		}
		public void SaveManifestShadow()
		{
			SaveManifests();
			Manifest_SaveAdaptiveViews_Shadow();
		}
		public void SaveManifests()
		{
			SaveManifest(Manifest, manifestPath, Repository);
		}
		public void Manifest_SaveAdaptiveViews_Shadow()
		{
			SaveManifest(Manifest_Shadow, shadowPath, Repository);
		}
		/// <summary>
		/// Takes object parameters and casts them, so path must be a string[] and repository an
		/// HIxT, or an InvalidCastException is thrown.
		/// </summary>
		public static void SaveManifest(object manifest, object path, object repository)
		{
			// The using block disposes the repository stream once saving finishes, even if Save
			// throws.
			using (System.IO.Stream stream= ((WIxj.HIxT)repository).nIxn((string[])path, default(System.DateTime?)))
			{
				fO0g.YO0r.Save(pOmJ(manifest), stream, xIFu.xIFS.rIFl());
			}
		}
		public void LoadManifestShadows()
		{
			Manifest=mOmp(manifestPath, Repository);
			Manifest_Shadow=mOmp(shadowPath, Repository);
		}
	}
}
