/*
 * Runs the sync of the local database with the cloud end to end and reads the cloud's stored lists
 * back through Cloud. The constructor empties the shared ResultsDB singleton and marks its row
 * version as synced, so each sync sends only the rows its test writes. Each test then calls
 * SyncAsync and checks the counts in WebApiService.LastSyncResult, the cloud lists, the local rows
 * and the progress reported. The tests cover logos, batching, a sync that fails, fit tests with
 * empty SKUs, devices the cloud holds under other ids, externally changed fit tests and the need
 * to log in first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using CloudApi;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using EARfit.BusinessServices.Services;
using EARfit5.Database;
using EARfit5.Models;
using Microsoft.AspNetCore.Builder;
using Xunit;

namespace EARfit.BusinessServices.Tests
{
  public class SyncTests : CloudApiTestBase, IDisposable
  {
    /// <summary>
    /// Ids under which the cloud is expected to hold the microphone, speaker and fit test that the
    /// tests below create locally.
    /// </summary>
    private static readonly Guid CloudMicrophoneId = Guid.Parse("a0000000-0000-0000-0000-000000000001");
    private static readonly Guid CloudSpeakerId = Guid.Parse("b0000000-0000-0000-0000-000000000001");
    private static readonly Guid CloudFitTestId = Guid.Parse("f0000000-0000-0000-0000-000000000001");

    /// <summary>
    /// A singleton that every test shares, hence the clearing in the constructor.
    /// </summary>
    private readonly ResultsDB _db = ResultsDB.Instance;
    /// <summary>
    /// A fresh temporary folder for each test instance. SyncAsync looks here for a logo file named
    /// after the company id, and Dispose deletes the folder with its contents.
    /// </summary>
    private readonly string _logoPath = Directory.CreateTempSubdirectory().FullName;
    /// <summary>
    /// Every progress callback in order, so tests can check the highest percent and the block
    /// messages.
    /// </summary>
    private readonly List<(int Percent, string Message)> _progress = new List<(int, string)>();

    /// <summary>
    /// Starts each test with an empty local database whose earlier rows count as synced.
    /// </summary>
    public SyncTests()
    {
      // xUnit makes a new instance for each test, so this clearing runs before every test and
      // Dispose runs after it.
      Clear<Company>();
      Clear<Operator>();
      Clear<Employee>();
      Clear<Session>();
      Clear<FitTest>();
      Clear<Speaker>();
      Clear<Microphone>();
      // Set after the clears, so everything up to the current row version, the clears included,
      // counts as synced.
      SynchronizationDALManager.Instance.SetMaxSyncedRowVersion(SynchronizationDALManager.Instance.ActiveRowVersion, CompanyId);
    }

    public void Dispose()
    {
      Directory.Delete(_logoPath, true);
    }

    private void Clear<T>() where T : BaseTypedModel<Guid>
    {
      // Removes every row of T, read with the same call the fit-test test uses to read its row
      // back.
      _db.BatchModelsRemove(_db.GetDataForSync<T>(ulong.MaxValue, 0));
    }

    private void Progress(int percent, string message)
    {
      _progress.Add((percent, message));
    }

    /// <summary>
    /// Each call gets a new id; the SKU and product id of each ear are what the empty-SKU check and
    /// its messages use.
    /// </summary>
    private static FitTest NewFitTest(string leftSku, long leftProductId, string rightSku, long rightProductId)
    {
      return new FitTest()
      {
        Id = Guid.NewGuid(), CompanyGuid = CompanyId, LeftProductSKU = leftSku, LeftProductID = leftProductId,
        RightProductSKU = rightSku, RightProductID = rightProductId
      };
    }

    /// <summary>
    /// Logs in and puts the user's company, as the cloud lists it, into the local database.
    /// </summary>
    private async Task<Company> LogInWithCompany()
    {
      await Service.LoginAsync(LoginWith(Password));
      // Single fails the test unless the cloud lists the company exactly once. Storing it locally
      // gives the sync a company row whose logo url it can set.
      var company = (await Service.GetCurrentUserCompaniesAsync(NoProgress)).Single(x => x.Id == CompanyId);
      _db.CompanyRowUpdate(company);
      return company;
    }

    [Fact]
    public async Task ChangedRecordsAndTheLogoAreSyncedOnceAndTheUploadedLogoCanBeDeleted()
    {
      var company = await LogInWithCompany();
      // SyncAsync picks the logo up by the company id used as the file name.
      File.WriteAllBytes(Path.Combine(_logoPath, $"{CompanyId}.png"), new byte[] { 1, 2, 3 });
      var newOperator = new Operator() { Id = Guid.NewGuid(), CompanyGuid = CompanyId, LastName = "Olsen" };
      _db.BatchModelsUpdate(new List<Operator>() { newOperator });
      _db.BatchModelsUpdate(new List<Employee>() { new Employee() { Id = Guid.NewGuid(), CompanyGuid = CompanyId } });
      _db.SessionListUpdate(new List<Session>() { new Session() { Id = Guid.NewGuid(), CompanyGuid = CompanyId } });
      _db.BatchModelsUpdate(new List<FitTest>() { NewFitTest("FP-100", 1, "FP-100", 1), NewFitTest("TF-300", 3, "FP-100", 1) });

      await Service.SyncAsync(_logoPath, Progress);

      // The operator, employee, session and two fit tests written here make five, and the company
      // row that LogInWithCompany stored after the constructor's mark is the sixth changed row.
      // Both fit tests carry a SKU on each ear, so neither is held back.
      Assert.Equal(6, WebApiService.LastSyncResult.SucceededCount);
      Assert.Equal(new byte[] { 1, 2, 3 }, Cloud.Logos[CompanyId].AttachmentBytes);
      Assert.EndsWith($"/companies/{CompanyId}/logo", _db.CompanyRowGet(CompanyId).LogoUrl);
      Assert.Equal(company.LogoUrl, Cloud.Companies.Single(x => x.Id == CompanyId).LogoUrl);
      // The etag is read off the instance handed to BatchModelsUpdate, so the sync updates that
      // same object with the cloud's etag.
      Assert.Equal(Cloud.Operators.Single(x => x.Id == newOperator.Id).Etag, newOperator.Etag);
      Assert.Equal(80, _progress.Max(x => x.Percent));

      _progress.Clear();
      // Nothing has changed since the first sync, so no result is recorded and progress stops at
      // 30 instead of 80.
      await Service.SyncAsync(_logoPath, Progress);

      Assert.Null(WebApiService.LastSyncResult);
      Assert.Equal(30, _progress.Max(x => x.Percent));
      // True here because the first sync uploaded a logo; WebApiServiceTests shows false when
      // there is none.
      Assert.True(await Service.DeleteCompanyLogoAsync(CompanyId));
    }

    [Fact]
    public async Task SixHundredOperatorsGoInTwoBatches()
    {
      await Service.LoginAsync(LoginWith(Password));
      // This test has no LogInWithCompany call, so these 600 rows are the only changed ones.
      _db.BatchModelsUpdate(Enumerable.Range(0, 600).Select(x => new Operator() { Id = Guid.NewGuid(), CompanyGuid = CompanyId }).ToList());

      await Service.SyncAsync(_logoPath, (percent, message) =>
      {
        // Fails as soon as a third block is announced.
        Assert.DoesNotContain("block 3", message);
        Progress(percent, message);
      });

      // Two blocks for 600 rows means a block holds at least 300 rows and fewer than 600.
      Assert.Contains(_progress, x => x.Message == "Synchronization block 2 of 2.");
      // The two extra operators are ones the cloud already held for the company.
      Assert.Equal(602, Cloud.Operators.Count(x => x.CompanyGuid == CompanyId));
      Assert.Equal(600, WebApiService.LastSyncResult.SucceededCount);
    }

    [Fact]
    public async Task ASyncThatGetsNoResultFailsAndSendsItsRowsNextTime()
    {
      // A second server on a port the system picks; await using stops and disposes it when the
      // test ends.
      await using var silentCloud = CloudApiServer.Build(new[] { "--urls", "http://127.0.0.1:0", "--Logging:LogLevel:Default=Warning" });
      // Added before start: this ends /sync requests without calling next, so they get an empty
      // response instead of a sync result.
      silentCloud.Use((context, next) => context.Request.Path == "/sync" ? Task.CompletedTask : next());
      await silentCloud.StartAsync();
      // Urls is read after StartAsync, so it holds the actual port.
      var silentService = WebApiService.GetInstance(silentCloud.Urls.First() + "/");
      await silentService.LoginAsync(LoginWith(Password));
      var newOperator = new Operator() { Id = Guid.NewGuid(), CompanyGuid = CompanyId };
      _db.BatchModelsUpdate(new List<Operator>() { newOperator });

      // The failed sync must leave the operator unsynced. CurrentUser is static, so the login
      // through silentService replaced the user, and Service logs in again before the second sync.
      await Assert.ThrowsAsync<InvalidOperationException>(() => silentService.SyncAsync(_logoPath, NoProgress));
      await Service.LoginAsync(LoginWith(Password));
      await Service.SyncAsync(_logoPath, NoProgress);

      Assert.Contains(Cloud.Operators, x => x.Id == newOperator.Id);
    }

    [Fact]
    public async Task FitTestsWithAnEmptySkuAreNotSentAndNameTheirProducts()
    {
      await Service.LoginAsync(LoginWith(Password));
      // Null and empty SKUs count alike. The first three fit tests each have at least one such
      // ear; the fourth has SKUs on both ears and is the only one sent.
      var fitTests = new List<FitTest>()
      {
        NewFitTest(null, 1, "CF-200", 2), NewFitTest("FP-100", 1, "", 3), NewFitTest("", 4, null, 5), NewFitTest("FP-100", 1, "FP-100", 1)
      };
      _db.BatchModelsUpdate(fitTests);

      await Service.SyncAsync(_logoPath, NoProgress);

      var result = WebApiService.LastSyncResult;
      Assert.Equal(3, result.ErrorsCount);
      // Each error names the products of the empty ears by product id, left before right: ids 1
      // and 3 give one name each, and 4 with 5 give two. One empty ear reads has an empty product
      // SKU, two read have empty product SKUs.
      Assert.Equal(new[]
      {
        "Fit test wasn't synced due to Foam earplug has an empty product SKU",
        "Fit test wasn't synced due to Triple-flange earplug has an empty product SKU",
        "Fit test wasn't synced due to Banded hearing protector and Custom-molded earplug have empty product SKUs"
      }, fitTests.Take(3).Select(x => result.FitTestResults.Single(r => r.Id == x.Id && r.Status == SyncStatus.BadPayload).Error));
      // Of this test's fit tests, the cloud holds only the fourth.
      Assert.Equal(new[] { fitTests[3].Id }, Cloud.FitTests.Select(x => x.Id).Where(x => fitTests.Any(f => f.Id == x)));
    }

    [Fact]
    public async Task DevicesThatTheCloudHoldsUnderOtherIdsReplaceTheLocalDuplicates()
    {
      await Service.LoginAsync(LoginWith(Password));
      // The cloud holds a microphone with this serial under CloudMicrophoneId and a speaker with
      // the speaker's serial under CloudSpeakerId.
      var microphone = new Microphone() { Id = Guid.NewGuid(), MicrophoneSN = "MIC-1001" };
      var speaker = new Speaker() { Id = Guid.NewGuid(), SpeakerSN = "SPK-2001" };
      // The left microphone id matches no stored row and is the reference that must not be
      // rewritten.
      var session = new Session()
      {
        Id = Guid.NewGuid(), CompanyGuid = CompanyId, SpeakerID = speaker.Id, LeftMicrophoneID = Guid.NewGuid(),
        LeftMicrophoneSerialNumber = "MIC-3003", RightMicrophoneID = microphone.Id, RightMicrophoneSerialNumber = "MIC-1001"
      };
      _db.BatchModelsUpdate(new List<Microphone>() { microphone });
      _db.BatchModelsUpdate(new List<Speaker>() { speaker });
      _db.SessionListUpdate(new List<Session>() { session });

      await Service.SyncAsync(_logoPath, NoProgress);

      // The session object itself is checked, so the sync rewrites the references on that
      // instance. The local duplicates are removed and rows under the cloud ids take their place.
      Assert.Equal(CloudMicrophoneId, session.RightMicrophoneID);
      Assert.NotEqual(CloudMicrophoneId, session.LeftMicrophoneID);
      Assert.Equal(CloudSpeakerId, session.SpeakerID);
      Assert.Null(_db.GetMicrophoneRow(microphone.Id));
      Assert.Null(_db.SpeakerRowGetByID(speaker.Id));
      Assert.Equal("MIC-1001", _db.GetMicrophoneRow(CloudMicrophoneId).MicrophoneSN);
    }

    [Fact]
    public async Task AFitTestChangedByAnotherApplicationTakesTheCloudCopyAndIsAnnounced()
    {
      await Service.LoginAsync(LoginWith(Password));
      var announced = new List<Guid>();
      Service.ExternallyModifiedFitTestsEvent += (sender, e) => announced.AddRange(e.ModifiedDataIds);
      var stale = NewFitTest("FP-100", 1, "FP-100", 1);
      // The cloud's copy of this fit test was changed elsewhere, so this etag no longer matches
      // it.
      stale.Id = CloudFitTestId;
      stale.Etag = "f1-1";
      _db.BatchModelsUpdate(new List<FitTest>() { stale });

      await Service.SyncAsync(_logoPath, NoProgress);

      // The event carries the ids the sync overwrote with the cloud copy, and the cloud's visit
      // notes replace the local ones.
      Assert.Equal(new[] { CloudFitTestId }, announced);
      Assert.Equal(1, WebApiService.LastSyncResult.ExternalCount);
      Assert.Equal("Refitted at the other station", _db.GetDataForSync<FitTest>(ulong.MaxValue, 0).Single().VisitNotes);
    }

    [Fact]
    public async Task ALogoDeletedLocallyIsDeletedInTheCloud()
    {
      var company = await LogInWithCompany();
      Cloud.Logos[CompanyId] = new AttachmentStorageDto() { FileName = "logo.png", AttachmentBytes = new byte[] { 1 } };
      // This LogoUrl value marks a logo deleted locally; the sync deletes the cloud logo and then
      // sets the local url to null.
      company.LogoUrl = "Logo_Deleted";
      _db.CompanyRowUpdate(company);

      await Service.SyncAsync(_logoPath, NoProgress);

      Assert.Empty(Cloud.Logos);
      Assert.Null(_db.CompanyRowGet(CompanyId).LogoUrl);
    }

    [Fact]
    public async Task ASyncBeforeLoginIsRefused()
    {
      await Assert.ThrowsAsync<InvalidOperationException>(() => Service.SyncAsync(_logoPath, NoProgress));
    }
  }
}
