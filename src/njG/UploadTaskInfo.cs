/*
 * Groups the storage, three repository objects, an item lookup by Guid and an optional timestamp
 * for an upload task, and saves and loads the primary and secondary repositories at fixed storage
 * paths. The public constructor chains to the private one, which builds the two path arrays, and
 * then stores the If0 storage. SaveRepositories and LoadRepositories handle primary first, then
 * secondary, both through that storage. The uploader is built lazily from the same storage. The
 * extra repository is held but never saved or loaded here.
 */
using System;
using System.Collections.Generic;
using Aj8;
using XjD;
using UfB;
using fraD;
using System.IO;
using vlv;
using xiV;

namespace njG
{
   public partial class UploadTaskInfo
   {
      private If0 storage;

      /// <summary>
      /// Path segments fixed in the constructor; the primary and secondary arrays differ only in
      /// their first segment.
      /// </summary>
      private readonly string[] primaryPath;

      private readonly string[] secondaryPath;

      private tja.Urh1 primaryRepository;

      private tja.Urh1 secondaryRepository;

      private MjI uploader;

      private tja.Urh1 extraRepository;

      private Dictionary<Guid, tja.GrhF> itemsById;

      private DateTime? timestamp;

      public If0 GetStorage()
      {
         return this.storage;
      }

      private void SetStorage(If0 value)
      {
         this.storage = value;
      }

      public tja.Urh1 GetPrimaryRepository()
      {
         return this.primaryRepository;
      }

      public void SetPrimaryRepository(tja.Urh1 value)
      {
         this.primaryRepository = value;
      }

      public tja.Urh1 GetSecondaryRepository()
      {
         return this.secondaryRepository;
      }

      public void SetSecondaryRepository(tja.Urh1 value)
      {
         this.secondaryRepository = value;
      }

      public MjI GetUploader()
      {
         // Built on the first call with the current storage; since SetStorage is private and only
         // the constructor calls it, the uploader and the task always share one storage.
         if (this.uploader == null)
         {
            this.uploader = new MjI(this.GetStorage());
         }
         return this.uploader;
      }

      public tja.Urh1 GetExtraRepository()
      {
         return this.extraRepository;
      }

      public void SetExtraRepository(tja.Urh1 value)
      {
         this.extraRepository = value;
      }

      public Dictionary<Guid, tja.GrhF> GetItemsById()
      {
         return this.itemsById;
      }

      public void SetItemsById(Dictionary<Guid, tja.GrhF> value)
      {
         this.itemsById = value;
      }

      public DateTime? GetTimestamp()
      {
         return this.timestamp;
      }

      public void SetTimestamp(DateTime? value)
      {
         this.timestamp = value;
      }

      public Guid RepositoryId
      {
         get
         {
            // Throws NullReferenceException if the primary repository was never set or loaded.
            return this.GetPrimaryRepository().RepositoryId;
         }
      }

      public UploadTaskInfo(If0 storage)
        : this()
      {
         this.SetStorage(storage);
      }

      private UploadTaskInfo()
      {
         this.primaryPath = new string[]
           {
                        xraI.qESJ(400304),
                        xraI.qESJ(400040)
           };
         this.secondaryPath = new string[]
           {
                        xraI.qESJ(361614),
                        xraI.qESJ(400040)
           };
      }

      public void SaveRepositories()
      {
         this.SavePrimaryRepository();
         this.SaveSecondaryRepository();
      }

      public void SavePrimaryRepository()
      {
         UploadTaskInfo.SaveRepository(this.GetPrimaryRepository(), this.primaryPath, this.GetStorage());
      }

      public void SaveSecondaryRepository()
      {
         UploadTaskInfo.SaveRepository(this.GetSecondaryRepository(), this.secondaryPath, this.GetStorage());
      }

      /// <summary>
      /// Gets a stream for the path from the storage's U2FR and writes the converted repository
      /// into it with Wlh.Save. The finally block disposes the stream even when saving throws.
      /// </summary>
      public static void SaveRepository(object repository, object path, object storage)
      {
         Stream stream = ((If0)storage).U2FR((string[])path, default(DateTime?));
         try
         {
            Wlh.Save(UploadTaskInfo.gYDO(repository), stream, HiK.V29b());
         }
         finally
         {
            if (stream != null)
            {
               ((IDisposable)stream).Dispose();
            }
         }
      }

      public void LoadRepositories()
      {
         // Replaces both repositories with whatever VYDg returns for each path, discarding any
         // previously set ones.
         this.SetPrimaryRepository(this.VYDg(this.primaryPath, this.GetStorage()));
         this.SetSecondaryRepository(this.VYDg(this.secondaryPath, this.GetStorage()));
      }
   }
}
