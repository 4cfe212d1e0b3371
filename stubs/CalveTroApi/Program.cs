// Replacement for the web API the app calls: an in-memory server bound to 127.0.0.1 (port 5080 by
// default). Start: dotnet run --project stubs/CalveTroApi [-- --urls http://127.0.0.1:PORT]
var url = args.SkipWhile(a => a != "--urls").Skip(1).FirstOrDefault() ?? "http://127.0.0.1:5080";
var app = CalveTroApi.ApiServer.Start(url);
Console.WriteLine($"CalveTro replacement API listening on {app.Urls.First()}");
await app.WaitForShutdownAsync();
