// Stand-in for the product's document service: serves DMWebService/DocumentManagerWebService.asmx
// over SOAP and keeps what it receives on disk. Settings: Urls (address and port), DataFolder.
using DMWebService;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSingleton(new DocumentStore(builder.Configuration["DataFolder"]));
builder.Services.AddSingleton<DocumentManagerWebService>();
builder.Services.AddSoapCore();
var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<DocumentManagerWebService>("/DMWebService/DocumentManagerWebService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.Run();
