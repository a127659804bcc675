/*
 * Mutable record for one repository: name, id, path, lock details (time, holder and lock type),
 * and whether it has changes or is read-only. IsLockedLocally and IsLockedExternally derive from
 * the stored RepositoryLockType; every other member only gets or sets a field.
 */
using System;
using Quaratia.Platform.Storage.RevisionTracking;

namespace jjX
{
   public class RepositoryInformation
   {
      private string name;

      /// <summary>
      /// Holds default(DateTime) until SetLockTime is called; nothing here keeps it consistent with
      /// the lock type.
      /// </summary>
      private DateTime lockTime;

      private string lockedBy;

      /// <summary>
      /// Starts at the RepositoryLockType zero value; the two lock helpers test only Local and
      /// External, so any other value makes both return false.
      /// </summary>
      private RepositoryLockType lockType;

      private bool hasChanges;

      private bool isReadOnly;

      private string path;

      /// <summary>
      /// Guid.Empty until SetId is called.
      /// </summary>
      private Guid id;

      public string GetName()
      {
         return this.name;
      }

      public void SetName(string value)
      {
         this.name = value;
      }

      public DateTime GetLockTime()
      {
         return this.lockTime;
      }

      public void SetLockTime(DateTime value)
      {
         this.lockTime = value;
      }

      public string GetLockedBy()
      {
         return this.lockedBy;
      }

      public void SetLockedBy(string value)
      {
         this.lockedBy = value;
      }

      public RepositoryLockType GetLockType()
      {
         return this.lockType;
      }

      public void SetLockType(RepositoryLockType value)
      {
         this.lockType = value;
      }

      public bool IsLockedLocally()
      {
         return this.GetLockType() == RepositoryLockType.Local;
      }

      public bool IsLockedExternally()
      {
         return this.GetLockType() == RepositoryLockType.External;
      }

      public bool GetHasChanges()
      {
         return this.hasChanges;
      }

      public void SetHasChanges(bool value)
      {
         this.hasChanges = value;
      }

      public bool GetIsReadOnly()
      {
         return this.isReadOnly;
      }

      public void SetIsReadOnly(bool value)
      {
         this.isReadOnly = value;
      }

      public string GetPath()
      {
         return this.path;
      }

      public void SetPath(string value)
      {
         this.path = value;
      }

      public Guid GetId()
      {
         return this.id;
      }

      public void SetId(Guid value)
      {
         this.id = value;
      }

      public RepositoryInformation()
      {
      }
   }
}
