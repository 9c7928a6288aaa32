/*
 * String extensions that turn objects into JSON text and back with Newtonsoft.Json. A failure is
 * written to Logger twice, first as a context entry and then as the original exception. The result
 * is then replaced by an empty string or default(T), so no exception reaches the caller.
 */
using Newtonsoft.Json;
using System;

namespace LISSDataManager1V0.Utilities
{
    public static class JsonUtils
    {
        public static string ToJson(this object jsonObj)
        {
            try
            {
                return JsonConvert.SerializeObject(jsonObj);
            }
            catch(Exception err)
            {
                Logger.LogException(new Exception("Json Serialisation Error - " + jsonObj.ToString()));
                Logger.LogException(err);
                return "";
            }
        }

        /// <summary>
        /// Removes every double and single quote anywhere in the string, not only at the ends, and
        /// then trims whitespace.
        /// </summary>
        public static string RemoveQuotes(this string jsonStr)
        {
            return jsonStr.Replace("\"", "").Replace("'", "").Trim();
        }

        public static T FromJson<T>(this string jsonData)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(jsonData);
            }
            catch(Exception err)
            {
                Logger.LogException(new Exception("Json Deserialisation Error - " + jsonData));
                Logger.LogException(err);
                return default(T);
            }
        }
    }
}
