/*
 * Fetches a page of trips from the URL given as the first command-line argument, maps it to
 * Page<Trip> and prints it as indented JSON. TripApiClient gives its base class an HttpClient
 * whose base address is that URL, and GetTripsAsync requests "trips.json" relative to it.
 * TripProfile only declares the TripRecord-to-Trip map. The page wrapper and the long-to-DateTime
 * step rely on the whole configuration.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using AutoMapper;
using Microsoft.Extensions.Logging;
using MileZo.ApiClients;
using MileZo.AutoMapper;
using MileZo.ComponentModels;
using Newtonsoft.Json;

// dotnet run --project example -- http://127.0.0.1:8000/
using var loggerFactory = LoggerFactory.Create(builder => builder.AddConsole());
// args[0] must exist and be an absolute URI, or this line throws. The address should end in a
// slash, so that "trips.json" resolves beneath it rather than replacing its last segment.
var client = new TripApiClient(new Uri(args[0]), loggerFactory.CreateLogger<TripApiClient>());
var page = await client.GetTripsAsync();

var mapper = new MapperConfiguration(cfg =>
{
    cfg.AddProfile<MileZoProfile>();
    cfg.AddProfile<TripProfile>();
}).CreateMapper();
Console.WriteLine(JsonConvert.SerializeObject(mapper.Map<Page<Trip>>(page), Formatting.Indented));

public class TripApiClient : ApiClient
{
    private readonly Uri _baseAddress;

    public TripApiClient(Uri baseAddress, ILogger logger) : base(logger)
    {
        _baseAddress = baseAddress;
    }

    protected override HttpClient CreateHttpClient()
    {
        return new HttpClient { BaseAddress = _baseAddress };
    }

    public Task<Page<TripRecord>?> GetTripsAsync()
    {
        return GetAsync<Page<TripRecord>>("trips.json");
    }
}

public class TripRecord
{
    public int trip_id { get; set; }
    public string? start_city { get; set; }
    public long started_at { get; set; }
}

public class Trip
{
    public int TripId { get; set; }
    public string? StartCity { get; set; }
    public DateTime StartedAt { get; set; }
}

public class TripProfile : LowerUnderscoreToPascalCaseProfile
{
    public TripProfile()
    {
        // trip_id, start_city and started_at match TripId, StartCity and StartedAt only through
        // the lower-underscore base profile. The mapping tests show a long turned into DateTime as
        // Unix seconds.
        CreateMap<TripRecord, Trip>();
    }
}
