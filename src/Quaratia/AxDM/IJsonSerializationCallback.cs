namespace Quaratia.AxDM {
	/// <summary>An object that finishes its own set-up once it has been read from JSON.</summary>
	public interface IJsonSerializationCallback {
		void AfterJsonDeserialization();
	}
}
