/*
 * Fetches a user's or teammate's login profile from the server on a background task and stores the
 * result as a UserLoginInfo. SwitchTeammateAsync picks the id and starts at most one refresh per
 * id, tracked in _forceRefreshTasks. RefreshLoginInfo sends the request, copies the returned id
 * and nickname onto the login, and passes the response to UpdateUserLoginInfo. That method
 * downloads the profile image, resized to fit 60 by 60, and hands the finished record to u7H.
 */
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using B76;
using B7o;
using BrbP;
using Dwz;
using fraD;
using User = Quaratia.User;
using hdO;
using hUM;
using sjK;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using ulk;
using xrnm;
using Size = global::Geometry.Size2D;
using StringHelper = global::MelsaVan.StringExtensions;

namespace zOY
{
	public class UserLoginInfo
	{
		private string _userName;

		private DateTime _lastUpdated;

		private DateTime? _modifiedOn;

		private Image _profileImage;

		private string _email;

		/// <summary>
		/// Bounding size for downloaded profile images, set in the static constructor.
		/// </summary>
		public static readonly Size profileImageMaxSize;

		/// <summary>
		/// Pending refresh tasks keyed by the user or teammate id, shared by every caller so that
		/// one id has at most one refresh entry at a time.
		/// </summary>
		private static readonly ConcurrentDictionary<Guid, Task> _forceRefreshTasks;

		public string userName
		{
			get	{ return _userName; }
			set	{ _userName = value; }
		}

		public DateTime lastUpdated
		{
			get	{ return _lastUpdated; }
			set	{ _lastUpdated = value; }
		}

		public DateTime? modifiedOn
		{
			get	{ return _modifiedOn; }
			set	{ _modifiedOn = value; }
		}

		public Image profileImage
		{
			get	{ return _profileImage; }
			set	{ _profileImage = value; }
		}

		public string email
		{
			get	{ return _email; }
			set	{ _email = value; }
		}

		/// <summary>
		/// Returns at once if login is null or IsUser() is false. If no task exists for the id, it
		/// starts one. If the existing task was canceled or faulted, it only removes that task, so
		/// a later call can start a new one. A task that is still running is left alone.
		/// </summary>
		public static void SwitchTeammateAsync(object login, bool forTeammate, DateTime? lastCheckedDate, Guid uid = default(Guid), string shortcut = null)
		{
			UserData user = (UserData)login;
			Guid id;
			if (!forTeammate)
			{
				id = user == null ? Guid.Empty : user.UserId;
			}
			else
			{
				id = uid;
			}
			if (user == null || !user.IsUser())
			{
				return;
			}
			if (!_forceRefreshTasks.TryGetValue(id, out var value))
			{
				// TryAdd is not atomic with the TryGetValue above, so two racing callers can both
				// start a task, and only one of them is stored.
				_forceRefreshTasks.TryAdd(id, Task.Factory.StartNew(delegate
				{
					RefreshLoginInfo(user, forTeammate, lastCheckedDate, id, shortcut);
				}));
			}
			else if (value.IsCanceled || value.IsFaulted)
			{
				_forceRefreshTasks.TryRemove(id, out value);
			}
		}

		private static void RefreshLoginInfo(UserData login, bool forTeammate, DateTime? lastCheckedDate, Guid id, string shortcut)
		{
			try
			{
				ParameterMap<string, string> parameters = new ParameterMap<string, string>();
				parameters[EncodedStrings.Get(50600)] = login.Token;
				parameters[EncodedStrings.Get(400436)] = lastCheckedDate.HasValue ? lastCheckedDate.GetValueOrDefault().ToString() : null;
				string path;
				if (forTeammate)
				{
					// A teammate refresh needs an explicit uid. The finally block still removes
					// the entry for Guid.Empty.
					if (id == Guid.Empty)
					{
						return;
					}
					parameters[EncodedStrings.Get(50614)] = shortcut;
					parameters[EncodedStrings.Get(53298)] = id.ToString();
					path = EncodedStrings.Get(557300);
				}
				else
				{
					path = EncodedStrings.Get(557350);
				}
				RpResponseObject<SsoResponse> response = ApiClient.Request<SsoResponse>(path, parameters, login, EncodedStrings.Get(395868), false, false, true, null, false, null);
				SsoResponse sso = response == null ? null : response.Payload;
				if (sso != null && response.success)
				{
					if (!forTeammate)
					{
						// Only an empty UserId is filled from the server. A known id is never
						// overwritten.
						if (login.UserId == Guid.Empty)
						{
							login.Update(null, null, null, (Guid?)sso.userId, (bool?)null, null, null, null);
						}
						if (!StringHelper.IsEmpty(sso.nickname))
						{
							login.Update(null, null, null, (Guid?)null, (bool?)null, null, sso.nickname, null);
						}
					}
					UpdateUserLoginInfo(sso);
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				// Runs on every exit, including the early return and swallowed exceptions, so the
				// next SwitchTeammateAsync call for this id starts a fresh task.
				_forceRefreshTasks.TryRemove(id, out _);
			}
		}

		public static void UpdateUserLoginInfo(object remoteSso)
		{
			UserLoginInfo userLoginInfo = new UserLoginInfo();
			// A missing nickname becomes "". Otherwise the percent-encoding is removed, so
			// "Ann%20Lee" becomes "Ann Lee".
			userLoginInfo.userName = !StringHelper.HasValue(((SsoResponse)remoteSso).nickname) ? "" : Uri.UnescapeDataString(((SsoResponse)remoteSso).nickname);
			userLoginInfo.email = ((SsoResponse)remoteSso).userEmail;
			userLoginInfo.modifiedOn = ((SsoResponse)remoteSso).modifiedOn;
			userLoginInfo.lastUpdated = DateTime.UtcNow;
			UserLoginInfo userLoginInfo2 = userLoginInfo;
			if (StringHelper.HasValue(((SsoResponse)remoteSso).profileImageUrl))
			{
				// The current tick count is passed into the URL format along with the image
				// address.
				Bitmap image = GetImageFromUrl(string.Format(EncodedStrings.Get(392520), ((SsoResponse)remoteSso).profileImageUrl, DateTime.UtcNow.Ticks));
				try
				{
					if (image != null)
					{
						// The bitmap is copied into a PNG stream before the finally block disposes
						// it.
						Stream stream = image.InnerGetBytes(AxImageFormat.Png, false);
						userLoginInfo2.profileImage = new Image(stream);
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
			u7H.Add(((SsoResponse)remoteSso).userId, userLoginInfo2);
		}

		private static Bitmap GetImageFromUrl(object uri)
		{
			Bitmap retVal = null;
			// retVal stays null if the callback is never invoked.
			HttpHandler.TryGetResponse(uri, delegate(HttpWebRequest request)
			{
				retVal = GetImageFromResponse(request);
			}, false);
			return retVal;
		}

		private static Bitmap GetImageFromResponse(object request)
		{
			using (WebResponse webResponse = ((WebRequest)request).GetResponse())
			using (Stream stream = webResponse.GetResponseStream())
			{
				if (stream == null)
				{
					return null;
				}
				using (MemoryStream memoryStream = new MemoryStream())
				{
					byte[] buffer = new byte[1024];
					int count;
					do
					{
						// Reads 1024-byte chunks until Read returns 0. The final zero-length write
						// adds nothing.
						count = stream.Read(buffer, 0, buffer.Length);
						memoryStream.Write(buffer, 0, count);
					}
					while (count > 0);
					using (Bitmap image = ImageFactory.GetInstance().Load(memoryStream, false, true))
					{
						// The resized bitmap is returned, and the using block disposes the
						// full-size original.
						return ImageFactory.GetInstance().Resize(image, profileImageMaxSize, true);
					}
				}
			}
		}

		static UserLoginInfo()
		{
			profileImageMaxSize = new Size(60.0, 60.0);
			_forceRefreshTasks = new ConcurrentDictionary<Guid, Task>();
		}
	}
}
