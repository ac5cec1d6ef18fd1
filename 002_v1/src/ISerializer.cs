/// <summary>
/// Contract that turns an object into a string and decodes a string back into a requested type T.
/// </summary>
public interface ISerializer
{
	string Encode(object obj);
	T Decode<T>(string serializedData);
}
