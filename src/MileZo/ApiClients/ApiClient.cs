/*
 * Base class for typed JSON calls over HTTP to a remote server. Each verb helper funnels into
 * SendRequestToRemoteInternalAsync. That method takes a client from CreateHttpClient, applies the
 * optional header callback, serializes any body to UTF-8 JSON and logs a curl form of the request.
 * It then sends the request and returns the body text, or throws on a non-success status. The
 * typed overloads pass that text to DeserializeObject, and both directions share
 * JsonSerializerSetting.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using MileZo.ComponentModels;
using HttpClientToCurl;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace MileZo.ApiClients
{
    /// <summary>
    /// 远程调用其他服务器的Ajax的客户端基类.
    /// </summary>
    public abstract class ApiClient
    {
        private readonly ILogger _logger;

        /// <summary>
        /// 创建Http客户端，便于Mock
        /// </summary>
        protected abstract HttpClient CreateHttpClient();

        /// <summary>
        /// 序列化配置
        /// </summary>
        protected virtual JsonSerializerSettings JsonSerializerSetting { get; }

        protected ApiClient(ILogger logger)
        {
            _logger = logger;
        }

        /// <summary>
        /// POST请求其他服务器.
        /// </summary>
        /// <param name="headerDecreator">设置额外的头</param>
        protected virtual async Task<TDataModel?> PostAsync<TDataModel>(string actionName, object? data = null,
            Action<HttpRequestHeaders>? headerDecreator = null, CancellationToken cancellationToken = default)
        {
            // Goes through the string overload, so overriding that overload also changes this
            // typed path.
            var result = await PostAsync(actionName, data, headerDecreator, cancellationToken);

            return DeserializeObject<TDataModel?>(result);
        }
        
        protected virtual Task<string> PostAsync(string actionName, object? data = null,
            Action<HttpRequestHeaders>? headerDecreator = null, CancellationToken cancellationToken = default)
        {
            return SendRequestToRemoteInternalAsync(HttpMethod.Post, actionName, data, headerDecreator,
                cancellationToken);
        }

        /// <summary>
        /// GET请求其他服务器.
        /// </summary>
        /// <param name="headerDecreator">设置额外的头</param>
        protected virtual async Task<TDataModel?> GetAsync<TDataModel>(string actionName,
            Action<HttpRequestHeaders>? headerDecreator = null, CancellationToken cancellationToken = default)
        {
            var result = await GetAsync(actionName, headerDecreator, cancellationToken);

            return DeserializeObject<TDataModel?>(result);
        }

        protected virtual Task<string> GetAsync(string actionName,
            Action<HttpRequestHeaders>? headerDecreator = null, CancellationToken cancellationToken = default)
        {
            return SendRequestToRemoteInternalAsync(HttpMethod.Get, actionName, null, headerDecreator,
                cancellationToken);
        }


        protected virtual async Task<TDataModel?> PutAsync<TDataModel>(string actionName, object? data = null,
            Action<HttpRequestHeaders>? headerDecreator = null, CancellationToken cancellationToken = default)
        {
            // PUT and DELETE have no string overloads and call the shared sender directly, so
            // overrides of the string PostAsync or GetAsync do not affect them.
            var result =
                await SendRequestToRemoteInternalAsync(HttpMethod.Put, actionName, data, headerDecreator,
                    cancellationToken);

            return DeserializeObject<TDataModel?>(result);
        }

        protected virtual async Task<TDataModel?> DeleteAsync<TDataModel>(string actionName, object? data = null,
            Action<HttpRequestHeaders>? headerDecreator = null, CancellationToken cancellationToken = default)
        {
            var result =
                await SendRequestToRemoteInternalAsync(HttpMethod.Delete, actionName, data, headerDecreator,
                    cancellationToken);

            return DeserializeObject<TDataModel?>(result);
        }


        protected virtual async Task<string> SendRequestToRemoteInternalAsync(HttpMethod httpMethod,
            string actionName, object? data = null, Action<HttpRequestHeaders>? headerDecreator = null,
            CancellationToken cancellationToken = default)
        {
            // A client is requested on every call. The header callback edits its
            // DefaultRequestHeaders before the request is built, so the extra headers go out with
            // this send.
            var httpClient = CreateHttpClient();
            headerDecreator?.Invoke(httpClient.DefaultRequestHeaders);

            // actionName is used as the request URI, and a relative value is resolved against the
            // client's BaseAddress.
            var request = new HttpRequestMessage(httpMethod,
                actionName);

            // GetAsync passes null here, so a GET never carries a body.
            if (data != null)
            {
                var jsonData = JsonSerializeObject(data);
                _logger.LogDebug(jsonData);

                request.Content = new StringContent(jsonData,
                    Encoding.UTF8,
                    "application/json");
            }


            // Logged before sending, so the curl command and the timeout in seconds appear even
            // when the send throws.
            _logger.LogInformation($"CURL({httpClient.Timeout.TotalSeconds}):{httpClient.GenerateCurlInString(request)}");
            
            var responseMessage = await httpClient.SendAsync(request, cancellationToken);
            // The failure is logged first, with URL, method and body, because
            // EnsureSuccessStatusCode below throws HttpRequestException. A null body is logged as
            // an empty JSON object.
            if(!responseMessage.IsSuccessStatusCode)
            {
                _logger.LogError(
                    $"远程请求失败, HttpCode:{responseMessage.StatusCode} Url:{actionName} Method:{httpMethod.Method} PostBody:{JsonSerializeObject(data ?? new { })}");
            }
            responseMessage.EnsureSuccessStatusCode();

            return await responseMessage.Content.ReadAsStringAsync();
        }

        protected virtual string JsonSerializeObject(object data)
        {
            return JsonConvert.SerializeObject(data, JsonSerializerSetting);
        }

        /// <summary>
        /// Any parse error is logged along with the raw response text and then rethrown with a bare
        /// throw, so the original stack trace is kept.
        /// </summary>
        protected virtual T DeserializeObject<T>(string jsonContent)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(jsonContent, JsonSerializerSetting);
            }
            catch
            {
                _logger.LogWarning("返回的数据反序列化错误, 返回的原数据:" + jsonContent);
                throw;
            }
        }
    }
}
