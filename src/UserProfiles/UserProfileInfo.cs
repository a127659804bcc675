/*
 * Fetches a user's or teammate's profile from a cloud API on a background task, turns the response
 * into a UserProfileInfo, and adds it to Y1pD.T1p7 under the response's userId. RefreshUserProfile
 * records each running task by id in the shared PendingRequests dictionary, so a second call for
 * the same id starts no new request until the first task removes its entry. StoreUserProfile
 * builds the record and, when the response has an image URL, calls DownloadProfileImage. That
 * method runs the request through WebRequestRunner and ReadProfileImage, which buffers the body
 * before passing it to C123.D1px().
 */
using System;
using System.Net;
using System.Collections.Concurrent;
using System.Threading.Tasks;
using EAkj;
using vOe8;
using lLQ0;
using VVJB;
using Sitemap.CloudServices;
using Size2D = global::Geometry.Size2D;
using B12G;
using Accounts;
using EVXj;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using System.IO;

namespace UserProfiles
{
	public class UserProfileInfo
	{
		private string nickname;
		private DateTime lastChecked;
		private DateTime? modifiedOn;
		private LOe4 profileImage;
		private string email;
		public static readonly Size2D ProfileImageSize;
		
		/// <summary>
		/// Maps a user id to the task refreshing it; an entry lasts while its task runs, or, for a
		/// canceled or faulted task, until a later call clears it.
		/// </summary>
		private static readonly ConcurrentDictionary<Guid, Task> PendingRequests;
		
		public string Nickname
		{
			get { return nickname; }
			set { nickname = value; }
		}
		
		public DateTime LastChecked
		{
			get { return lastChecked; }
			set { lastChecked = value; }
		}
		
		public DateTime? ModifiedOn
		{
			get { return modifiedOn; }
			set { modifiedOn = value; }
		}
		
		public LOe4 ProfileImage
		{
			get { return profileImage; }
			set { profileImage = value; }
		}
		
		public string Email
		{
			get { return email; }
			set { email = value; }
		}
		
		/// <summary>
		/// Returns at once, because the work runs on a task from Task.Factory.StartNew. For the
		/// signed-in user the id argument is replaced by the login's UserId; for a teammate the
		/// caller's id and shortcut are sent. A null login or one without credentials does nothing.
		/// </summary>
		public static void RefreshUserProfile(object login, bool forTeammate, DateTime? lastCheckedDate, Guid id = default, string shortcut = null)
		{
			LoginAccount userLogin = (LoginAccount)login;
			if (!forTeammate && userLogin != null)
			{
				id = userLogin.UserId;
			}
			if (userLogin == null || !userLogin.HasCredentials())
			{
				return;
			}
			Task task;
			// Two calls for the same id close together give one API call, because the second finds
			// the first task recorded.
			if (!UserProfileInfo.PendingRequests.TryGetValue(id, out task))
			{
				UserProfileInfo.PendingRequests.TryAdd(id, Task.Factory.StartNew(new Action(() =>
				{
					try
					{
						cVJj<string, string> parameters = new cVJj<string, string>();
						parameters[ELQe.ULf1(50256)] = userLogin.Token;
						parameters[ELQe.ULf1(411550)] = lastCheckedDate?.ToString();
						string endPoint;
						if (forTeammate)
						{
							// An empty teammate id ends the task without a call; finally still
							// removes its entry.
							if (id == Guid.Empty)
							{
								return;
							}
							parameters[ELQe.ULf1(50270)] = shortcut;
							parameters[ELQe.ULf1(52506)] = id.ToString();
							endPoint = ELQe.ULf1(545690);
						}
						else
						{
							endPoint = ELQe.ULf1(545740);
						}
						RpResponseObject<SsoResponse> rpResponseObject = CloudServiceHttp.CallApi<SsoResponse>(endPoint, parameters, userLogin, ELQe.ULf1(407040), false, false, true, null, false, null);
						SsoResponse payload = rpResponseObject != null ? rpResponseObject.Payload : null;
						// A missing payload or failed response leaves both the login and the
						// stored profiles unchanged.
						if (payload == null || !rpResponseObject.success)
						{
							return;
						}
						if (!forTeammate)
						{
							// The login's UserId is set from the response only when it has none,
							// so an existing id is not overwritten.
							if (userLogin.UserId == Guid.Empty)
							{
								Guid? userId = new Guid?(payload.userId);
								bool? flag = default(bool?);
								userLogin.Update(null, null, null, userId, flag, null, null, null);
							}
							if (!EVXj.StringExtensions.IsNullOrEmpty(payload.nickname))
							{
								Guid? userId = default(Guid?);
								bool? flag = default(bool?);
								userLogin.Update(null, null, null, userId, flag, null, payload.nickname, null);
							}
						}
						UserProfileInfo.StoreUserProfile(payload);
					}
					catch (Exception)
					{
					}
					finally
					{
						// This runs on every exit, including the early returns and swallowed
						// exceptions, so the id can be refreshed again.
						Task removed;
						UserProfileInfo.PendingRequests.TryRemove(id, out removed);
					}
				})));
			}
			else if (task.IsCanceled || task.IsFaulted)
			{
				Task task2;
				// Only removes the stale entry; this call starts no task, and the next call for
				// the id does.
				UserProfileInfo.PendingRequests.TryRemove(id, out task2);
			}
		}
		
		public static void StoreUserProfile(object userProfile)
		{
			UserProfileInfo profile = new UserProfileInfo();
			// A null or empty nickname becomes an empty string; any other value is URL-unescaped.
			profile.Nickname = !EVXj.StringExtensions.IsNotNullOrEmpty(((SsoResponse)userProfile).nickname) ? "" : Uri.UnescapeDataString(((SsoResponse)userProfile).nickname);
			profile.Email = ((SsoResponse)userProfile).userEmail;
			profile.ModifiedOn = new DateTime?(((SsoResponse)userProfile).modifiedOn);
			profile.LastChecked = DateTime.UtcNow;
			if (EVXj.StringExtensions.IsNotNullOrEmpty(((SsoResponse)userProfile).profileImageUrl))
			{
				string format = ELQe.ULf1(401028);
				string profileImageUrl = ((SsoResponse)userProfile).profileImageUrl;
				// The current UTC ticks are the second format argument, after the image URL.
				long ticks = DateTime.UtcNow.Ticks;
				xAkT image = UserProfileInfo.DownloadProfileImage(string.Format(format, profileImageUrl, ticks));
				try
				{
					// The profile is still stored if no image comes back, with ProfileImage left
					// null.
					if (image != null)
					{
						profile.ProfileImage = new LOe4(image.bFNq(AxImageFormat.Png, false));
					}
				}
				finally
				{
					if (image != null)
					{
						image.Dispose();
					}
				}
			}
			Y1pD.T1p7.Add(((SsoResponse)userProfile).userId, profile);
		}
		
		private static xAkT DownloadProfileImage(object url)
		{
			xAkT retVal = null;
			// retVal is set only inside the callback, so null is returned if Execute never invokes
			// it.
			Networking.WebRequestRunner.Execute(url, new Action<HttpWebRequest>(request =>
			{
				retVal = UserProfileInfo.ReadProfileImage(request);
			}), false);
			return retVal;
		}
		
		private static xAkT ReadProfileImage(object request)
		{
			using (WebResponse webResponse = ((WebRequest)request).GetResponse())
			{
				using (Stream responseStream = webResponse.GetResponseStream())
				{
					// A null stream yields null rather than an image.
					if (responseStream == null)
					{
						return null;
					}
					using (MemoryStream memoryStream = new MemoryStream())
					{
						byte[] buffer = new byte[1024];
						int count;
						// Reads 1024-byte chunks until Read returns 0; the final zero-length write
						// adds nothing.
						do
						{
							count = responseStream.Read(buffer, 0, buffer.Length);
							memoryStream.Write(buffer, 0, count);
						}
						while (count > 0);
						// The xAkT from zFNC is disposed after HFN7 returns, so only HFN7's result
						// leaves this method.
						using (xAkT xAkT = C123.D1px().zFNC(memoryStream, false, true))
						{
							return C123.D1px().HFN7(xAkT, UserProfileInfo.ProfileImageSize, true);
						}
					}
				}
			}
		}
		
		public UserProfileInfo()
		{
			dLvA.DLvO.MTTr();
		}
		
		static UserProfileInfo()
		{
			dLvA.DLvO.MTTr();
			// Every downloaded image goes to HFN7 with this 60 by 60 size.
			ProfileImageSize = new Size2D(60.0, 60.0);
			PendingRequests = new ConcurrentDictionary<Guid, Task>();
		}
	}
}
