/*
 * Checks the service's calls to the cloud one at a time against the shared Service, reading stored
 * data back through Cloud. Login and logout set and clear the static WebApiService.CurrentUser.
 * The company, operator and employee lists need a user and renew a stale token by logging in
 * again. Versions, the download url, links and incidence reports work without a user, and deleting
 * a logo gives false where there is nothing to delete.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Artifacts;
using ConnectedSafety.Services.Sdk.Exceptions;
using EARfit.BusinessServices.Services;
using Xunit;

namespace EARfit.BusinessServices.Tests
{
  public class WebApiServiceTests : CloudApiTestBase
  {
    [Fact]
    public async Task LoginKeepsTokenAndCompanyAndAWrongPasswordLeavesNoUser()
    {
      await Service.LoginAsync(LoginWith(Password));

      Assert.False(string.IsNullOrEmpty(WebApiService.CurrentUser.Token));
      Assert.Equal(CompanyId, WebApiService.CurrentUser.CompanyGuid);

      // A failed login clears the user that the previous login left, so no earlier token stays in
      // use.
      await Assert.ThrowsAsync<UnauthorizedCommunicationException>(() => Service.LoginAsync(LoginWith("wrong")));
      Assert.Null(WebApiService.CurrentUser);
    }

    [Fact]
    public async Task LogoutDropsTheUser()
    {
      await Service.LoginAsync(LoginWith(Password));

      WebApiService.Logout();

      Assert.Null(WebApiService.CurrentUser);
    }

    [Fact]
    public async Task ListsHoldTheUsersCompaniesOperatorsAndEmployees()
    {
      await Service.LoginAsync(LoginWith(Password));

      var companies = await Service.GetCurrentUserCompaniesAsync(NoProgress);
      var operators = await Service.GetAllOperatorsAsync(NoProgress);
      var employees = await Service.GetAllEmployeesAsync(NoProgress);

      // The order is asserted as well. The third company's country maps to 276, the same pair as
      // DE in MappingTests.
      Assert.Equal(new[] { "Northwind Metalworks", "Northwind Casting", "Northwind Presswerk" }, companies.Select(x => x.Name));
      Assert.Equal(276, companies[2].CountryID);
      Assert.Equal(new[] { "Hale", "Irving" }, operators.Select(x => x.LastName));
      Assert.Equal(new[] { "Kerr", "Lund", "Moss" }, employees.Select(x => x.LastName));
    }

    [Fact]
    public async Task AListBeforeLoginIsRefused()
    {
      // Without a logged-in user the list calls throw InvalidOperationException.
      await Assert.ThrowsAsync<InvalidOperationException>(() => Service.GetAllEmployeesAsync(NoProgress));
    }

    [Fact]
    public async Task AStaleTokenIsRenewedThroughANewLogin()
    {
      await Service.LoginAsync(LoginWith(Password));
      // The cloud will not accept this token, so the list call logs in again with the kept
      // credentials and retries; the operators still arrive and the token changes.
      WebApiService.CurrentUser.Token = "stale";

      var operators = await Service.GetAllOperatorsAsync(NoProgress);

      Assert.Equal(2, operators.Count);
      Assert.NotEqual("stale", WebApiService.CurrentUser.Token);
    }

    [Fact]
    public async Task VersionsAreReadWithAndWithoutTheCallersVersions()
    {
      // The versions call needs no user and works with or without the caller's installer and
      // firmware versions.
      var versions = await Service.GetVersions();
      var versionsForCaller = await Service.GetVersions(new GetEARfitVersionDto() { InstallerVersion = "5.0.0", FirmwareVersion = "3.0.0" });

      Assert.Equal("5.4.2", versions.Installer.Value);
      Assert.Equal("2026.12", versionsForCaller.Products.Value);
    }

    [Fact]
    public async Task TheDownloadUrlServesThePackage()
    {
      // A plain HttpClient with no token fetches the download url directly, and the response must
      // name the package file in its Content-Disposition header.
      using var client = new HttpClient();

      var response = await client.GetAsync(Service.GetDownloadUrl());

      Assert.True(response.IsSuccessStatusCode);
      Assert.Equal("package.zip", response.Content.Headers.ContentDisposition.FileName);
    }

    [Fact]
    public async Task LinksAreRead()
    {
      // Links come back in the cloud's order.
      var links = await Service.GetLinks();

      Assert.Equal(new[] { "User guide", "Support" }, links.Links.Select(x => x.Name));
    }

    [Fact]
    public async Task AnIncidenceReachesTheCloud()
    {
      // Sent without logging in; the cloud stores the description as it was sent.
      await Service.ReportIncidence(new IncidenceModelDto() { Email = "ada.hale@example.com", Description = "The speaker does not start" });

      Assert.Equal("The speaker does not start", Cloud.Incidences.Single().Description);
    }

    [Fact]
    public async Task DeletingAMissingLogoOrWithoutAUserGivesFalse()
    {
      // Without a user, and then with a user but no stored logo, the call gives false instead of
      // throwing, unlike the list calls.
      Assert.False(await Service.DeleteCompanyLogoAsync(CompanyId));

      await Service.LoginAsync(LoginWith(Password));

      Assert.False(await Service.DeleteCompanyLogoAsync(CompanyId));
    }
  }
}
