/*
 * Tracks one hex code with its upload state, the Task doing the upload and its creation time,
 * which IsExpired compares against the current UTC clock to decide whether the code has aged out.
 */
using System;
using System.Threading.Tasks;

namespace ejZ
{
   public class AutoIncrementVersionUploadCode
   {
      private string hexValue;

      private bool uploaded;

      /// <summary>
      /// Compared against DateTime.UtcNow in IsExpired, so it should hold a UTC time; CompareTo
      /// compares ticks and ignores DateTime.Kind.
      /// </summary>
      private DateTime createTime;

      private bool uploading;

      private Task uploadTask;

      public string HexValue
      {
         get
         {
            return this.hexValue;
         }
         set
         {
            this.hexValue = value;
         }
      }

      public bool Uploaded
      {
         get
         {
            return this.uploaded;
         }
         set
         {
            this.uploaded = value;
         }
      }

      public DateTime CreateTime
      {
         get
         {
            return this.createTime;
         }
         set
         {
            this.createTime = value;
         }
      }

      public bool GetUploading()
      {
         return this.uploading;
      }

      public void SetUploading(bool value)
      {
         this.uploading = value;
      }

      public Task GetUploadTask()
      {
         return this.uploadTask;
      }

      public void SetUploadTask(Task value)
      {
         this.uploadTask = value;
      }

      public bool IsExpired()
      {
         DateTime created = this.CreateTime;
         // True only when the current UTC time is strictly later than CreateTime plus 13 days 23
         // hours 50 minutes; e.g. created 00:00 on day 1, it turns true after 23:50 on day 14 and
         // is still false at exactly 23:50.
         return created.Add(new TimeSpan(13, 23, 50, 0)).CompareTo(DateTime.UtcNow) < 0;
      }
   }
}
