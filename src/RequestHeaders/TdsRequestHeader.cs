using System;
using System.Text;
using LISSDataManager1V0.Models;
using LISSDataManager1V0.Utilities;

namespace LISSDataManager1V0.RequestHeaders
{
    /// <summary>
    /// Builds the Authorization values and the sign-in body of the TDS requests. Sign-in is
    /// authorised by the system token and shared secret; the data calls after it by the system
    /// token and the session the sign-in returned.
    /// </summary>
    public static class TdsRequestHeader
    {
        /// <summary>
        /// The Authorization value of the sign-in request.
        /// </summary>
        public static string BuildPrelimBasicAuthentication(TdsConnectionSettings settings)
        {
            return Basic(settings.systemToken, settings.systemSharedSecret);
        }

        /// <summary>
        /// The JSON body of the sign-in request, with the user's name and password.
        /// </summary>
        public static string BuildAuthenticationPayload(TdsConnectionSettings settings)
        {
            return JsonUtils.ToJson(new { UserName = settings.UserName, Password = settings.Password });
        }

        /// <summary>
        /// The Authorization value of the data requests, carrying the signed-in session.
        /// </summary>
        public static string BuildBasicAuthentication(TdsConnectionSettings settings)
        {
            return Basic(settings.systemToken, settings.AuthenticationDetails?.SessionIdentifier);
        }

        private static string Basic(string name, string secret)
        {
            return "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(name + ":" + secret));
        }
    }
}
