namespace v1
{
    //for annoymous clasess implementing the IJsonSerializable have only one metod ToJson()
    //used mainly for the IBackendHandler and serializable JSON testing
    public interface IJsonSerializable
    {
        /// <summary>
        /// Returns the object as a JSON string, as used for backend request bodies.
        /// </summary>
        string ToJson();
    }
}
