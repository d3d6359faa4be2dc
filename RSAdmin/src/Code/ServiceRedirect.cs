using System;
using System.Net;

namespace RS.Admin.Code
{
    /// <summary>
    /// Sends the requests made to the service's hosts to another address (the setting
    /// ServiceAddress, e.g. a stand-in of the service), keeping path and query, so the URLs the
    /// logic builds stay as they are.
    /// </summary>
    public class ServiceRedirect : IWebRequestCreate
    {
        private static readonly string[] serviceHosts = { "https://ssl.rapidshare.com/", "http://rapidshare.com/" };
        private static string address;

        /// <summary>
        /// An empty address leaves the requests to the service's own hosts.
        /// </summary>
        public static void Register(string serviceAddress)
        {
            if (Util.IsNullOrEmpty(serviceAddress))
                return;
            if (address == null)
            {
                ServiceRedirect creator = new ServiceRedirect();
                foreach (string host in serviceHosts)
                    WebRequest.RegisterPrefix(host, creator);
            }
            address = serviceAddress.TrimEnd('/');
        }

        public WebRequest Create(Uri uri)
        {
            return WebRequest.CreateHttp(address + uri.PathAndQuery);
        }
    }
}
