// Stand-in for the cloud API server: serves the routes of the library's ApiRoutes at the root of
// its base URL, with its state in memory (CloudStore), reading and writing JSON with Newtonsoft.
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Artifacts;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Newtonsoft.Json;

namespace CloudApi
{
  /// <summary>
  /// Answers the cloud API routes from one CloudStore that is loaded once from the embedded data
  /// when the app is built and never written back. Logins, tokens, uploaded logos, incidences and
  /// synced records therefore last only as long as the process. Routes that need a user look up the
  /// bearer token under a lock on the store. Tokens given at login are never removed, so here they
  /// never expire.
  /// </summary>
  public static class CloudApiServer
  {
    /// <summary>
    /// Builds the server, seeded from the data file; --urls sets its address.
    /// </summary>
    public static WebApplication Build(string[] args)
    {
      var builder = WebApplication.CreateBuilder(args);
      builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
      var store = CloudStore.Load();
      builder.Services.AddSingleton(store);
      var app = builder.Build();

      app.MapPost("/login", async (HttpRequest request) =>
      {
        var login = await Read<LoginDto>(request);

        lock (store)
        {
          var user = store.Users.FirstOrDefault(x => x.Username == login.Username && x.Password == login.Password);

          if (user == null)
            return Results.Unauthorized();

          var token = Guid.NewGuid().ToString("N");
          store.Tokens[token] = user;
          return Json(new UserDto() { Id = user.Id, Username = user.Username, CompanyGuid = user.CompanyGuid, Token = token });
        }
      });

      app.MapGet("/companies", (HttpRequest request) => WithUser(store, request, user =>
        store.Companies.Where(x => x.Id == user.CompanyGuid || x.ParentCompanyId == user.CompanyGuid).ToList()));
      app.MapGet("/operators", (HttpRequest request) => WithUser(store, request, user =>
        store.Operators.Where(x => x.CompanyGuid == user.CompanyGuid).ToList()));
      app.MapGet("/employees", (HttpRequest request) => WithUser(store, request, user =>
        store.Employees.Where(x => x.CompanyGuid == user.CompanyGuid).ToList()));

      app.MapPut("/companies/{id}/logo", async (Guid id, HttpRequest request) =>
      {
        var logo = await Read<AttachmentStorageDto>(request);
        return WithUser(store, request, user =>
        {
          store.Logos[id] = logo;
          return $"{request.Scheme}://{request.Host}{request.PathBase}/companies/{id}/logo";
        });
      });
      app.MapGet("/companies/{id}/logo", (Guid id) =>
      {
        lock (store)
        {
          return store.Logos.TryGetValue(id, out var logo)
            ? Results.File(logo.AttachmentBytes, "application/octet-stream", logo.FileName)
            : Results.NotFound();
        }
      });
      app.MapDelete("/companies/{id}/logo", (Guid id, HttpRequest request) => WithUser(store, request, user => store.Logos.Remove(id)));

      app.MapPut("/sync", async (HttpRequest request) =>
      {
        var sync = await Read<SyncRequestDto>(request);
        return WithUser(store, request, user => store.Sync(sync, user.CompanyGuid));
      });

      app.MapGet("/versions", () => Json(store.Versions));
      app.MapPost("/versions", async (HttpRequest request) =>
      {
        var versions = await Read<GetEARfitVersionDto>(request);
        Console.WriteLine($"Versions of the caller: installer {versions.InstallerVersion}, firmware {versions.FirmwareVersion}");
        return Json(store.Versions);
      });
      // Always an empty package.zip: this route serves no installer or firmware bytes.
      app.MapGet("/versions/download", () => Results.File(Array.Empty<byte>(), "application/octet-stream", "package.zip"));
      app.MapGet("/links", () => Json(store.Links));

      app.MapPost("/incidence", async (HttpRequest request) =>
      {
        var incidence = await Read<IncidenceModelDto>(request);
        lock (store)
          store.Incidences.Add(incidence);
        Console.WriteLine($"Incidence from {incidence.Email}: {incidence.Description}");
        return Results.Ok();
      });

      app.MapGet("/feeds/{feed}/xml", (string feed, HttpRequest request) =>
      {
        if (!store.Feeds.TryGetValue(feed, out var items))
          return Results.NotFound();

        var rss = new XElement("rss", new XAttribute("version", "2.0"),
          new XElement("channel",
            new XElement("title", feed),
            new XElement("link", $"{request.Scheme}://{request.Host}{request.PathBase}/"),
            new XElement("description", $"The {feed} feed"),
            items.Select(x => new XElement("item",
              new XElement("title", x.Title), new XElement("link", x.Link), new XElement("description", x.Description)))));
        return Results.Content(new XDocument(rss).ToString(), "application/rss+xml");
      });

      return app;
    }

    private static async Task<T> Read<T>(HttpRequest request)
    {
      using var reader = new StreamReader(request.Body);
      return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
    }

    private static IResult Json(object value)
    {
      return Results.Content(JsonConvert.SerializeObject(value), "application/json");
    }

    /// <summary>
    /// Answers for the user of the request's bearer token, or 401 for a token the server did not give.
    /// </summary>
    private static IResult WithUser(CloudStore store, HttpRequest request, Func<CloudUser, object> reply)
    {
      var token = request.Headers.Authorization.ToString().Replace("Bearer ", string.Empty);

      lock (store)
      {
        return store.Tokens.TryGetValue(token, out var user) ? Json(reply(user)) : Results.Unauthorized();
      }
    }
  }
}
