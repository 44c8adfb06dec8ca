namespace PlayFab
{
	/// <summary>
	/// This interface defines the methods necessary to support JSON serialization for PlayFabApi requests and results
	/// </summary>
	public interface ISerializerPlugin : IPlayFabPlugin
	{
		/// <summary>
		/// The strategy is typed as object so each implementation can accept its own strategy type.
		/// </summary>
		T DeserializeObject<T>(string serialized);
		T DeserializeObject<T>(string serialized, object serializerStrategy);
		object DeserializeObject(string serialized);
		string SerializeObject(object obj);
        string SerializeObject(object obj, object serializerStrategy);
	}
}
