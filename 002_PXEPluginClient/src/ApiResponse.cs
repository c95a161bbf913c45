using System.Net;

namespace PXEPluginClient {
    /// <summary>
    /// the envelope of every answer of the pxemain server
    /// </summary>
    public class ApiResponse {
        public HttpStatusCode StatusCode { get; set; }

        public object Result { get; set; }
    }
}
