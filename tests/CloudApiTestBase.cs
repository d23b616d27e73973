using System;
using System.Linq;
using System.Security;
using System.Threading.Tasks;
using CloudApi;
using EARfit.BusinessServices.Services;
using EARfit5.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

// The service keeps its user and the local database in statics, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace EARfit.BusinessServices.Tests
{
  /// <summary>
  /// Starts a fresh cloud API stand-in on a free loopback port for each test, and stops it after.
  /// </summary>
  public abstract class CloudApiTestBase : IAsyncLifetime
  {
    protected const string Username = "supervisor@example.com";
    protected const string Password = "Hearing-2026";
    protected static readonly Guid CompanyId = Guid.Parse("c0000000-0000-0000-0000-000000000001");

    private WebApplication _cloud;

    protected CloudStore Cloud => _cloud.Services.GetRequiredService<CloudStore>();

    protected WebApiService Service { get; private set; }

    public async Task InitializeAsync()
    {
      WebApiService.Logout();
      _cloud = CloudApiServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
      await _cloud.StartAsync();
      Service = WebApiService.GetInstance(_cloud.Urls.First() + "/");
    }

    public async Task DisposeAsync()
    {
      WebApiService.Logout();
      await _cloud.DisposeAsync();
    }

    protected static Login LoginWith(string password)
    {
      var securePassword = new SecureString();

      foreach (var character in password)
        securePassword.AppendChar(character);

      return new Login() { Username = Username, Password = securePassword };
    }

    protected static void NoProgress(int percent, string message)
    {
    }
  }
}
