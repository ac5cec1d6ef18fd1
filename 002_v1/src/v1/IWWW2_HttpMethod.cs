/*
 * HTTP method choices, valued 0 (GET) to 5 (AUTO).
 */
namespace v1
{
    public enum IWWW2_HttpMethod
    {
        GET,
        POST,
        PUT,
        UPDATE,
        DELETE,
        AUTO
    }
}
