namespace Quaratia.RP
{
	/// <summary>
	/// A message handed to the authentication event handlers through
	/// Quaratia.Services.Authentication.EventArgsMessage, which only stores and returns it.
	/// </summary>
	public class Message
	{
	}
}
