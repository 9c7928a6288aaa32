using LISSDataManager1V0.JsonSerialisation;

namespace LISSDataManager1V0.RequestHeaders
{
    /// <summary>
    /// Builds the JSON-RPC requests that have no payload of their own.
    /// </summary>
    public static class LissJsonRequestHeader
    {
        /// <summary>
        /// The liss.hello request, which carries no parameters.
        /// </summary>
        public static string BuildTestHeader()
        {
            return Payload.BuildPayLoad("liss.hello", new object[0]);
        }
    }
}
