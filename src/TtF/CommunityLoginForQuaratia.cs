/*
 * Fetches a user's or teammate's single sign-on profile in the background and turns it into a
 * cache entry holding name, email, dates and a PNG avatar. GetLoginDetails checks the login object
 * and starts at most one task per id tracked in the shared static loginTasks dictionary. That task
 * sends the API request, may update the caller's login object, then hands the payload to
 * ProcessSsoLogin. ProcessSsoLogin builds the entry, downloads the avatar through LoadProfileImage
 * and ReadProfileImage, and passes the entry with the user id to Yv1.Jv1q. Errors inside the task
 * are swallowed, and the dictionary slot is freed whenever the task ends.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading.Tasks;
using Quaratia.Platform;
using Quaratia.Platform.Configuration;
using UxuM = global::Quaratia.SizeD;
using DvI;
using Ewx;
using Hvl;
using mw7;
using AppRuntime;
using ox7b;
using uUy = global::MelsaVan.StringExtensions;
using sPO;
using umj;
using wxDc;

namespace TtF
{
	public class CommunityLoginForQuaratia
	{
		static CommunityLoginForQuaratia()
		{
			// ReadProfileImage passes this 60 by 60 size along with each decoded avatar.
			MaxSize = new UxuM(60d, 60d);
			loginTasks = new ConcurrentDictionary<Guid, Task>();
		}

		private string name_field;

		private DateTime cachedDate_field;

		private DateTime? lastCheckedDate_field;

		private PmC png_field;

		private string email_field;

		public static readonly UxuM MaxSize;

		public string name
		{
			get
			{
				return this.name_field;
			}
			set
			{
				this.name_field = value;
			}
		}

		public DateTime cachedDate
		{
			get
			{
				return this.cachedDate_field;
			}
			set
			{
				this.cachedDate_field = value;
			}
		}

		public DateTime? lastCheckedDate
		{
			get
			{
				return this.lastCheckedDate_field;
			}
			set
			{
				this.lastCheckedDate_field = value;
			}
		}

		public PmC png
		{
			get
			{
				return this.png_field;
			}
			set
			{
				this.png_field = value;
			}
		}

		public string email
		{
			get
			{
				return this.email_field;
			}
			set
			{
				this.email_field = value;
			}
		}

		/// <summary>
		/// Keyed by the user id for own logins and by the teammate id otherwise; an entry means a
		/// fetch for that id is running or ended without being removed.
		/// </summary>
		private static readonly ConcurrentDictionary<Guid, Task> loginTasks;

		/// <summary>
		/// Returns at once, before any request finishes, so results appear only through the entry
		/// ProcessSsoLogin stores. lastCheckedDate goes into the query in its default string form,
		/// or as null.
		/// </summary>
		public static void GetLoginDetails(object login, bool forTeammate, DateTime? lastCheckedDate, Guid teammateId = default(Guid), 
			string shortcut = null)
		{
			var loginResponse = (kvr)login;
			var id = !forTeammate ? (loginResponse?.UserId ?? Guid.Empty) : teammateId;

			if (!(loginResponse?.HvQv() ?? false))
			{
				return;
			}

			//kick off task but only one per user
			if (!CommunityLoginForQuaratia.loginTasks.TryGetValue(id, out Task storedTask))
			{
				// While this task is stored, later calls for the same id start nothing until the
				// finally block removes it.
				CommunityLoginForQuaratia.loginTasks.TryAdd(id, Task.Factory.StartNew(() =>
				{
					try
					{
						LPv<string, string> queryStringCollection = new LPv<string, string>	{
							[FxDB.bJku(50964)] = loginResponse.Token,
							[FxDB.bJku(400514)] = lastCheckedDate?.ToString()
						};

						RpResponseObject<SsoResponse> result;
						if (forTeammate)
						{
							// A teammate fetch needs a real id; with Guid.Empty the task just ends
							// and the finally block frees the slot.
							if (id != Guid.Empty)
							{
								queryStringCollection[FxDB.bJku(50978)] = shortcut;
								queryStringCollection[FxDB.bJku(53662)] = id.ToString();
								result = Rws.SendApiRequest<SsoResponse>(FxDB.bJku(557378), queryStringCollection, loginResponse, FxDB.bJku(395946), false, false, true, null, false, null);
							}
							else
							{
								return;
							}
						}
						else
						{
							result = Rws.SendApiRequest<SsoResponse>(FxDB.bJku(557428), queryStringCollection, loginResponse, FxDB.bJku(395946), false, false, true, null, false, null);
						}

						var response = result?.Payload;
						// A missing payload or an unsuccessful result ends the task with no cache
						// entry.
						if (response == null || !result.success)
						{
							return;
						}

						// Teammate responses never change the caller's login object.
						if (!forTeammate)
						{
							// only override userId if it is empty
							if (loginResponse.UserId == Guid.Empty)
							{
								loginResponse.evKP(null, null, null, response.userId, null, null, null, null);
							}

							// only set it if we got a good name
							if (!uUy.IsEmpty(response.nickname))
							{
								loginResponse.evKP(null, null, null, null, null, null, response.nickname, null);
							}
						}

						CommunityLoginForQuaratia.ProcessSsoLogin(response);
					}
					catch (Exception)
					{
						// Ignore any occurring exception
					}
					finally
					{
						// Removing the id here lets a later call start a fresh fetch for the same
						// user.
						CommunityLoginForQuaratia.loginTasks.TryRemove(id, out Task t);
					}
				}));
			}
			else
			{
				// clean up faulted items for the future check
				if (storedTask.IsCanceled || storedTask.IsFaulted)
				{
					CommunityLoginForQuaratia.loginTasks.TryRemove(id, out Task t);
				}
			}
		}

		/// <summary>
		/// Process SSO Login by decoding the sso response and caching the response.
		/// </summary>
		public static void ProcessSsoLogin(object response)
		{
			var ssoResponse = (SsoResponse)response;
			// For example, a nickname of "Ann%20Lee" is stored as "Ann Lee", and an empty nickname
			// becomes an empty string.
			var cacheItem = new CommunityLoginForQuaratia
			{
				name = uUy.IsNotEmpty(ssoResponse.nickname) ? Uri.UnescapeDataString(ssoResponse.nickname) : "",
				email = ssoResponse.userEmail,
				lastCheckedDate = ssoResponse.modifiedOn,
				cachedDate = DateTime.UtcNow,
			};

			// fill in the image or nothing
			if (uUy.IsNotEmpty(ssoResponse.profileImageUrl))
			{
				// cache busting
				string imgUrl = string.Format(FxDB.bJku(392598), ssoResponse.profileImageUrl, DateTime.UtcNow.Ticks);
				// The URL carries the current UTC tick count so that each fetch differs. The
				// decoded image is disposed once its PNG stream is wrapped, and a failed load
				// leaves png null.
				using (var image = CommunityLoginForQuaratia.LoadProfileImage(imgUrl))
				{
					if (image != null)
					{
						cacheItem.png = new PmC(image.GetStream(AxImageFormat.Png, false));
					}
				}
			}

			Yv1.Jv1q(ssoResponse.userId, cacheItem);
		}

		private static IImage LoadProfileImage(object url)
		{
			IImage retVal = null;
			// retVal is set only inside the callback, so if Send never calls it, the method
			// returns null.
			WebRequestHelper.Send(url, (HttpWebRequest request) =>
				{
					retVal = CommunityLoginForQuaratia.ReadProfileImage(request);
				}, false);

			return retVal;
		}

		private static IImage ReadProfileImage(object hwr)
		{
			using (WebResponse response = ((WebRequest)hwr).GetResponse())

			using (var responseStream = response.GetResponseStream())

			{
				// A null stream gives no image, and the cache entry then keeps png null.
				if (responseStream == null)
				{
					return null;
				}

				// do a quick copy into memory so we can close the response, better efficiency
				using (var memory = new MemoryStream())
				{
					var bytes = new byte[1024];
					int count;
					// Reads 1024-byte chunks until Read returns 0; the last pass writes zero
					// bytes.
					do
					{
						count = responseStream.Read(bytes, 0,
												bytes.Length);
						memory.Write(bytes, 0, count);

					} while (count > 0);

					// The whole body is buffered before decoding so that the enclosing using
					// blocks can close the network response. The raw image is disposed after qCxm
					// returns its result for MaxSize.
					using (var rawImage = AppHost.DebugConsole.rCxk(memory, false, true))
					{
						// keep it within a reasonable size
						return AppHost.DebugConsole.qCxm(rawImage, MaxSize, true);
					}
				}
			}
		}
	}
}
