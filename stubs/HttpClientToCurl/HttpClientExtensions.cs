// Stands in for the HttpClientToCurl NuGet package, which is not served here:
// only the member that MileZo's ApiClient calls, writing a real curl command for the request.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;

namespace HttpClientToCurl
{
    public static class HttpClientExtensions
    {
        public static string GenerateCurlInString(this HttpClient httpClient, HttpRequestMessage request)
        {
            var uri = request.RequestUri;
            if (uri == null || !uri.IsAbsoluteUri || (uri.IsFile && uri.OriginalString.StartsWith('/')))
            {
                uri = new Uri(httpClient.BaseAddress!, uri?.OriginalString ?? "");
            }

            var curl = new StringBuilder($"curl -X {request.Method.Method} {Quote(uri.AbsoluteUri)}");

            var headers = httpClient.DefaultRequestHeaders.Concat(request.Headers)
                .Concat(request.Content?.Headers ?? Enumerable.Empty<KeyValuePair<string, IEnumerable<string>>>());
            foreach (var header in headers)
            {
                curl.Append($" -H {Quote($"{header.Key}: {string.Join(", ", header.Value)}")}");
            }

            if (request.Content != null)
            {
                curl.Append($" -d {Quote(request.Content.ReadAsStringAsync().GetAwaiter().GetResult())}");
            }

            return curl.ToString();
        }

        private static string Quote(string value)
        {
            return "'" + value.Replace("'", "'\\''") + "'";
        }
    }
}
