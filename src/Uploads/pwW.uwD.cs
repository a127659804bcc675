/*
 * Tracks one upload entry: a hex string, an uploaded flag, a creation time, a processing flag and
 * the Task doing the work. The fields are plain values with no checks, and IsExpired depends on
 * CreateTime alone.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Uploads
{
	public class UploadRecord
    {
        private string hexValue;
        public string HexValue
        {
            get
            {
                return hexValue;
            }
            set
            {
                hexValue = value;
            }
        }

        private bool uploaded;
        public bool Uploaded
        {
            get
            {
                return uploaded;
            }
            set
            {
			uploaded = value;
            }
        }

        private DateTime createTime;
        public DateTime CreateTime
        {
            get
            {
                return createTime;
            }
            set
            {
                createTime = value;
            }
        }

        private bool isProcessing;
        [SpecialName]
        public bool GetIsProcessing()
        {
            return isProcessing;
        }

        [SpecialName]
        public void SetIsProcessing(bool value)
        {
            isProcessing = value;
        }

        private Task uploadTask;
        [SpecialName]
        public Task GetUploadTask()
        {
            return uploadTask;
        }

        [SpecialName]
        public void SetUploadTask(Task value)
        {
            uploadTask = value;
        }

        [SpecialName]
        public bool IsExpired()
        {
            // The cutoff is 13 days, 23 hours and 50 minutes after CreateTime. For a CreateTime of
            // 00:00 on day 1, the cutoff is 23:50 on day 14, and the result turns true once UtcNow
            // passes that moment.
            DateTime dateTime3 = CreateTime;
            dateTime3 = dateTime3.Add(new TimeSpan(13, 23, 50, 0));
            // CompareTo ignores DateTimeKind, so CreateTime must already be UTC. An unset
            // CreateTime (DateTime.MinValue) always reports expired.
            return dateTime3.CompareTo(DateTime.UtcNow) < 0;
        }
    }
}
