using LISSDataManager1V0.Utilities;
using Newtonsoft.Json;

namespace LISSDataManager1V0.JsonSerialisation
{
    /// <summary>
    /// JSON-RPC request envelope. The lowercase property names become the member names as written.
    /// </summary>
    public class Payload
    {
        /// <summary>
        /// JSON RPC equals 2.0 - more or less
        /// </summary>
        public string jsonrpc { get; set; }

        /// <summary>
        /// Method to execute on server
        /// </summary>
        public string method { get; set; }

        /// <summary>
        /// Parameters to pass on to implemenatation as an anonymous object
        /// </summary>
        [JsonProperty(PropertyName = "params")]
        public object _params { get; set; }       

        /// <summary>
        /// Check on always equal zero
        /// </summary>
        public int id { get { return 0; } }

        /// <summary>
        /// Create the JSON payload to send to the remote servier
        /// </summary>
        /// <param name="method">Name of the method that must be callewd remotely</param>
        /// <param name="parameters">Any required pararmeters</param>
        /// <returns></returns>
        public static string BuildPayLoad(string method, object parameters)
        {
            // "params" is a C# keyword, so the property is named _params and renamed by
            // JsonProperty. Every request carries id 0.
            var payLoad = new Payload() { jsonrpc = "2.0", method = method, _params = parameters };

            return JsonUtils.ToJson(payLoad);
        }
    }
}
