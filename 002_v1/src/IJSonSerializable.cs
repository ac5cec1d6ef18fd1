/// <summary>
/// One MakeBackendRequest overload accepts this as the request body.
/// </summary>
public interface IJsonSerializable
{
	string ToJson();
}
