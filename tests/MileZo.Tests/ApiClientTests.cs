/*
 * Exercises ApiClient through a subclass that sends requests to an in-memory handler instead of
 * the network and logs into a list. The handler records the last request and its body, and it
 * answers with a settable status and body. The logger keeps every formatted message with its
 * level. Each test sets the answer, calls through TestApiClient, then checks what the handler saw
 * and what was logged. xUnit builds a new instance for each test, so handler and logger start
 * fresh every time.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using MileZo.ApiClients;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Xunit;

namespace MileZo.Tests
{
    public class ApiClientTests
    {
        private readonly RecordingHandler _handler = new RecordingHandler();
        private readonly RecordingLogger _logger = new RecordingLogger();
        private readonly TestApiClient _client;

        public ApiClientTests()
        {
            _client = new TestApiClient(_handler, _logger);
        }

        [Fact]
        public async Task SendsRequestAndReadsTypedAnswer()
        {
            // The snake_case keys match Order's members only through the snake-case settings of
            // TestApiClient.
            _handler.Answer = "{\"order_id\":8,\"total_price\":2.5}";

            var answer = await _client.Post<Order>("orders", new Order { OrderId = 7, TotalPrice = 1.5m },
                headers => headers.Add("X-Token", "abc"));

            Assert.Equal(HttpMethod.Post, _handler.Request!.Method);
            // "orders" lands under /v1/ because the base address ends in a slash.
            Assert.Equal("http://api.test/v1/orders", _handler.Request.RequestUri!.AbsoluteUri);
            Assert.Equal("abc", Assert.Single(_handler.Request.Headers.GetValues("X-Token")));
            // StartsWith, because the body goes on with created_at, which the test leaves
            // unchecked.
            Assert.StartsWith("{\"order_id\":7,\"total_price\":1.5,", _handler.Body);
            Assert.Equal(8, answer!.OrderId);
            Assert.Equal(2.5m, answer.TotalPrice);
            // Expects an Information entry holding a curl command with the full request address.
            Assert.Contains(_logger.Entries, e => e.Level == LogLevel.Information
                && e.Message.StartsWith("CURL(") && e.Message.Contains("http://api.test/v1/orders"));

            await _client.Get<Order>("orders/8");

            Assert.Equal(HttpMethod.Get, _handler.Request.Method);
            // Checks that the handler now holds the GET, and that it was sent with no content.
            Assert.Null(_handler.Request.Content);
        }

        [Fact]
        public async Task ThrowsAndLogsErrorOnFailureStatus()
        {
            _handler.Status = HttpStatusCode.InternalServerError;

            // A 500 answer is expected to surface as HttpRequestException, with an Error entry
            // naming status, path and method.
            await Assert.ThrowsAsync<HttpRequestException>(() => _client.Get<Order>("orders/8"));

            Assert.Contains(_logger.Entries, e => e.Level == LogLevel.Error
                && e.Message.Contains("InternalServerError") && e.Message.Contains("orders/8") && e.Message.Contains("GET"));
        }

        [Fact]
        public async Task RethrowsAndLogsWarningOnAnswerThatIsNotJson()
        {
            _handler.Answer = "<html>busy</html>";

            // ThrowsAnyAsync also accepts subclasses such as Newtonsoft's JsonReaderException,
            // which a parse failure may raise.
            await Assert.ThrowsAnyAsync<JsonException>(() => _client.Get<Order>("orders/8"));

            Assert.Contains(_logger.Entries, e => e.Level == LogLevel.Warning && e.Message.Contains("<html>busy</html>"));
        }

        private class TestApiClient : ApiClient
        {
            private readonly HttpMessageHandler _handler;

            public TestApiClient(HttpMessageHandler handler, ILogger logger) : base(logger)
            {
                _handler = handler;
            }

            /// <summary>
            /// Snake-case naming makes OrderId travel as order_id in both directions.
            /// </summary>
            protected override JsonSerializerSettings JsonSerializerSetting { get; } = new JsonSerializerSettings
            {
                ContractResolver = new DefaultContractResolver { NamingStrategy = new SnakeCaseNamingStrategy() }
            };

            protected override HttpClient CreateHttpClient()
            {
                return new HttpClient(_handler) { BaseAddress = new Uri("http://api.test/v1/") };
            }

            /// <summary>
            /// Makes the inherited PostAsync and GetAsync callable from the tests, passing
            /// arguments unchanged.
            /// </summary>
            public Task<T?> Post<T>(string actionName, object data, Action<HttpRequestHeaders> headerDecreator)
            {
                return PostAsync<T>(actionName, data, headerDecreator);
            }

            public Task<T?> Get<T>(string actionName)
            {
                return GetAsync<T>(actionName);
            }
        }

        private class RecordingHandler : HttpMessageHandler
        {
            public HttpStatusCode Status = HttpStatusCode.OK;
            public string Answer = "{}";
            public HttpRequestMessage? Request;
            public string? Body;

            protected override async Task<HttpResponseMessage> SendAsync(HttpRequestMessage request,
                CancellationToken cancellationToken)
            {
                Request = request;
                // Reads the body as text during the send, so tests can check it afterwards without
                // reading the request content again.
                Body = request.Content == null ? null : await request.Content.ReadAsStringAsync(cancellationToken);
                // Every call answers with the current Status and Answer, which default to OK and
                // "{}".
                return new HttpResponseMessage(Status) { Content = new StringContent(Answer) };
            }
        }

        private class RecordingLogger : ILogger
        {
            public readonly List<(LogLevel Level, string Message)> Entries = new List<(LogLevel, string)>();

            public IDisposable? BeginScope<TState>(TState state) where TState : notnull => null;

            public bool IsEnabled(LogLevel logLevel) => true;

            public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception? exception,
                Func<TState, Exception?, string> formatter)
            {
                // The message is formatted at once, so Entries holds final text for the
                // assertions.
                Entries.Add((logLevel, formatter(state, exception)));
            }
        }
    }
}
