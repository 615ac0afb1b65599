// Stand-in for the outside address-information service: GET /{address} answers the address's
// country, city, countryCode and org from the table it is given (setting Table, a JSON file of
// address -> information); an address that is not in the table is 404.
using System.Text.Json;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var table = JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(builder.Configuration["Table"]));
app.MapGet("/{address}", (string address) => table.TryGetValue(address, out JsonElement info) ? Results.Json(info) : Results.NotFound());
app.Run();
