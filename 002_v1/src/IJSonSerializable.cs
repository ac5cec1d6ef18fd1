/// <summary>
/// The same interface as v1.IJsonSerializable, which the callers use (request bodies of both
/// backend handlers); kept for code written against the global name.
/// </summary>
public interface IJsonSerializable
{
	string ToJson();
}
