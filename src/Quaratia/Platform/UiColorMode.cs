namespace Quaratia.Platform
{
	public enum UiColorMode
	{
		//These values correspond to GDE enum: app.preferenceElements["uiColorMode"]
		Light = 0,
		Dark = 1,
		Auto = 2
	}
}
