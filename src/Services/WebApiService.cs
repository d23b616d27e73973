/*
 * Talks to the remote API through shared instances, one per base URL. The logged-in user, with
 * password and token, is static state that every request method reads. SyncAsync is the main path.
 * It sends the company logo upload or deletion first. It then gathers local rows changed between
 * the last synced row version and the active one and splits them into requests of at most 500
 * records. Each block is sent with automatic re-login on an unauthorized reply and applied to the
 * local database before the next block goes out. Fit tests missing a left or right product SKU are
 * held back and reported afterwards as failed results. LoginAsync must succeed before SyncAsync or
 * the list methods, which throw while no user is set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Artifacts;
using ConnectedSafety.Services.Sdk.Exceptions;
using ConnectedSafety.Services.Sdk.Services;
using EARfit.BusinessServices.Constants;
using EARfit.BusinessServices.EventArgs;
using EARfit.BusinessServices.Extensions;
using EARfit5.Database;
using EARfit5.Models;
using EnerLinxDotCom.Diagnostics;
using Newtonsoft.Json;

namespace EARfit.BusinessServices.Services
{
  /// <summary>
  /// Web API service provides all the methods needed to interact with remote API.
  /// </summary>
  public sealed class WebApiService : ServiceBase
  {
    #region Properties
    /// <summary>
    /// CurrentUser
    /// </summary>
    public static User CurrentUser { get; set; }

    /// <summary>
    /// Last synchronization results.
    /// </summary>
    public static SyncResult LastSyncResult { get; private set; }

    /// <summary>
    /// Collection of fit tests that are not synced to EARfit 360 due to absence of products by SKU.
    /// </summary>
    private static List<FitTest> FitTestsExcludedFromSync { get; set; }

    /// <summary>
    /// Names of the products with an empty SKU, keyed by product id.
    /// </summary>
    private static Dictionary<long, string> EmptySkuProductsDictionary { get; set; }

    #endregion

    #region Construction
    /// <summary>
    /// Gets a single instance.
    /// </summary>
    /// <param name="baseUrl">The base URL.</param>
    /// <returns>The instance for the URL, or null in case of an empty URL.</returns>
    public static WebApiService GetInstance(string baseUrl)
    {
      // A null or empty URL yields null instead of an instance, so callers must check the result.
      if (string.IsNullOrEmpty(baseUrl))
      {
        return null;
      }

      // Keys are upper-cased, so URLs differing only in letter case share one instance. The lock
      // makes the lookup and the insert one step, so two threads asking for the same new URL get
      // the same object.
      var key = baseUrl.ToUpper();
      lock (Locker)
      {
        if (Instances.TryGetValue(key, out WebApiService instance))
          return instance;

        instance = new WebApiService(baseUrl);
        Instances.Add(key, instance);
        return instance;
      }
    }

    /// <summary>
    /// Log in via provided login information.
    /// </summary>
    /// <param name="login">The login information.</param>
    public async Task LoginAsync(Login login)
    {
      // The previous user's password is cleared before the reference is dropped. A login that then
      // fails leaves no user set, and later calls fail CheckCurrentUser.
      if (CurrentUser != null)
      {
        CurrentUser.Password?.Clear();
        CurrentUser = null;
      }
      ExTrace.WriteLineIf(true, $"Login attempt as {login.Username}");
      var requestData = ModelToDtoMapping.ToLoginDto(login);
      // The login request itself carries no token; any error from it propagates and CurrentUser
      // stays null.
      var loginResult = await SendRequestAsync<UserDto>(ApiRoutes.Login, HttpMethod.Post, null, requestData);
      ExTrace.WriteLineIf(true, "Login successful");
      CurrentUser = ModelToDtoMapping.ToUser(loginResult);
      // The password is kept on the user so RenewToken can log in again when a token is refused;
      // the mapped user carries the token used by later requests.
      CurrentUser.Password = login.Password;
    }

    /// <summary>
    /// Performs a logout.
    /// </summary>
    public static void Logout()
    {
      // Static, so it ends the session for every instance at once; the cached instances themselves
      // are kept.
      if (CurrentUser != null)
      {
        CurrentUser.Password?.Clear();
        CurrentUser = null;
      }

      LastSyncResult = null;
    }

    /// <summary>
    /// Synchronize all the data with the remote API.
    /// </summary>
    public async Task SyncAsync(string logoPath, Action<int, string> changeProgressCallback)
    {
      // Throws InvalidOperationException when no user is logged in, before any progress is
      // reported.
      CheckCurrentUser();
      LastSyncResult = null;
      var companyId = CurrentUser.CompanyGuid;
      changeProgressCallback(10, "Updating logo images");
      // Logo upload or deletion goes through its own requests, outside the block count used for
      // progress below.
      await UpdateLogoIfNeeded(companyId, logoPath);
      changeProgressCallback(20, "Preparing sync data");
      // The active row version is read once. It is used both to select the rows to send and, after
      // all blocks succeed, as the new synced mark, so both steps share the same upper bound.
      var activeRowVersion = _synchronizationDalManager.ActiveRowVersion;
      var requestDto = GenerateSyncRequestDto(activeRowVersion, companyId);
      // Uses the same version range with the opposite SKU test, so each fit test of the company in
      // that range lands either in the request or in the excluded list.
      FilterNotSyncedEntities(activeRowVersion, companyId);
      ExTrace.WriteLineIf(true, "Sending sync request");
      ExTrace.WriteLineNoPreambleIf(true, JsonConvert.SerializeObject(requestDto, Formatting.Indented));
      changeProgressCallback(30, "Requesting the service");

      // When nothing is pending the method returns here, before any request, leaving
      // LastSyncResult null.
      var remainingItems = SyncRequestObjectCount(requestDto);

      if (remainingItems == 0)
        return;

      // Progress runs from 30 to 70 in proportion to records sent. For example, 1000 records give
      // a delta of 0.04, so after the first 500-record block progress is 50.
      var delta = 40f / remainingItems;
      var start = 0;
      float progress = 30;
      // The block count is the ceiling of records over 500; for example, 1234 records give 2 here,
      // then 3 after the remainder check.
      int syncBlocks = remainingItems / 500;

      if (syncBlocks * 500 != remainingItems)
        syncBlocks++;

      SyncResult syncResult = null;
      var block = 1;

      while (remainingItems > 0)
      {
        // Advances start by the number of records copied, so the next call continues where this
        // one stopped.
        var transferRec = CreateTransferRecords(requestDto, ref start, 500);
        var storedCount = SyncRequestObjectCount(transferRec);
        progress += storedCount * delta;
        changeProgressCallback((int)progress, $"Synchronization block {block} of {syncBlocks}.");
        // Each block is a separate PUT; a refused token triggers a re-login and a resend of the
        // same block.
        var result = await SendRequestWithTokenRenewal<SyncResponseDto>(ApiRoutes.Sync, HttpMethod.Put, CurrentUser.Token, transferRec);
        changeProgressCallback((int)progress, $"Updating local data.  Block {block} of {syncBlocks}.");
        block++;

        if (result != null)
        {
          var tempSyncResult = result.ToSyncResult();
          // The block's results are written locally before the next block is sent, so an exception
          // in a later block leaves earlier blocks applied.
          await UpdateLocalDatabaseAsync(tempSyncResult);
          // Fit tests the service marks as External are reported to listeners block by block, not
          // once at the end.
          var externalFitTestIds = tempSyncResult.FitTestResults.Where(x => x.Status == SyncStatus.External).Select(x => x.Id).ToList();

          if (externalFitTestIds.Count > 0)
            OnExternallyModifiedFitTestsEvent(new ExternallyModifiedDataEventArgs(externalFitTestIds));

          // The first block's result becomes the accumulator and later blocks are merged into it
          // through UpdateSyncResult.
          if (syncResult == null)
            syncResult = tempSyncResult;
          else
            syncResult.UpdateSyncResult(tempSyncResult);
        }
        else
          throw new InvalidOperationException($"The service returned no sync result for block {block - 1} of {syncBlocks}");

        // Subtracting the records actually copied keeps the loop count in step with start.
        remainingItems -= storedCount;
      }

      // The synced mark moves only after every block returned a result. An exception in any block
      // skips this line, so the same rows are selected again on the next sync.
      _synchronizationDalManager.SetMaxSyncedRowVersion(activeRowVersion, companyId);
      changeProgressCallback(80, "Postprocessing");
      // Adds the held-back fit tests as failures to the merged result before it is published.
      LastSyncResult = PostProcessing(syncResult);
    }

    /// <summary>
    /// Runs the database updates on a thread-pool thread; the caller awaits it, so blocks are still
    /// applied one at a time.
    /// </summary>
    private Task UpdateLocalDatabaseAsync(SyncResult tempSyncResult)
    {
      return Task.Run(() =>
      {
        _resultDb.SyncResultsProcessing(tempSyncResult.CompanyResults);
        _resultDb.SyncResultsProcessing(tempSyncResult.OperatorResults);
        _resultDb.SyncResultsProcessing(tempSyncResult.EmployeeResults);
        _resultDb.SyncResultsProcessing(tempSyncResult.FitTestResults);
        _resultDb.SyncResultsProcessing(tempSyncResult.SessionResults);
        // Runs before the speaker and microphone results are applied. It looks up local rows by
        // the service's Id and by serial number as they stand before those results are written.
        HandleMicsAndSpeakers(tempSyncResult);
        _resultDb.SyncResultsProcessing(tempSyncResult.SpeakerResults);
        _resultDb.SyncResultsProcessing(tempSyncResult.MicrophoneResults);
      });
    }

    /// <summary>
    /// Copies the next slice of at most maxRecords records out of the request. Its seven arrays are
    /// treated as one sequence in the order companies, operators, employees, sessions, fit tests,
    /// speakers, microphones, with start as the offset into it. pos is the offset still to skip; an
    /// array shorter than pos is skipped whole and its length subtracted. The request's arrays must
    /// be non-null, and every array in the result is non-null, possibly empty.
    /// </summary>
    private SyncRequestDto CreateTransferRecords(SyncRequestDto request, ref int start, int maxRecords)
    {
      var recs = new SyncRequestDto() { ApplicationId = _synchronizationDalManager.ApplicationId };
      var totalCovered = 0;
      int arrCount;
      int pos = start;
      int take;

      //Companies
      arrCount = request.Companies.Length;

      // Strictly less, so an array whose length equals pos takes the else branch with a take of
      // zero.
      if (arrCount < pos)
      {
        pos -= arrCount;
        recs.Companies = new CompanyDto[0];
      }
      else
      {
        // The room left is maxRecords minus what this batch already holds, as for every array.
        // For example, with start 500 and 1200 companies, this takes min(700, 500 - 0) = 500
        // companies.
        take = Math.Min(arrCount - pos, maxRecords - totalCovered);
        take = Math.Max(0, take);
        recs.Companies = new CompanyDto[take];

        for (var lp = 0; lp < take; lp++)
          recs.Companies[lp] = request.Companies[pos + lp];

        // After copying, pos is always zero. Either the slice reached the end of the array, giving
        // pos minus pos, or the room ran out first, giving a negative value clamped to zero. Later
        // arrays are therefore read from their first element.
        pos = Math.Max(0, pos - (arrCount - take));
        // Once totalCovered reaches maxRecords, every later array gets a take of zero.
        totalCovered += take;
      }

      //Operators
      arrCount = request.Operators.Length;

      if (arrCount < pos)
      {
        pos -= arrCount;
        recs.Operators = new OperatorDto[0];
      }
      else
      {
        take = Math.Min(arrCount - pos, maxRecords - totalCovered);
        take = Math.Max(0, take);
        recs.Operators = new OperatorDto[take];

        for (var lp = 0; lp < take; lp++)
          recs.Operators[lp] = request.Operators[pos + lp];

        pos = Math.Max(0, pos - (arrCount - take));
        totalCovered += take;
      }

      arrCount = request.Employees.Length;

      if (arrCount < pos)
      {
        pos -= arrCount;
        recs.Employees = new EmployeeDto[0];
      }
      else
      {
        // For example, with 300 employees and 250 sessions, the first call takes 300 + 200 and the
        // second takes the remaining 50 sessions.
        take = Math.Min(arrCount - pos, maxRecords - totalCovered);
        take = Math.Max(0, take);

        recs.Employees = new EmployeeDto[take];

        for (var lp = 0; lp < take; lp++)
          recs.Employees[lp] = request.Employees[pos + lp];

        pos = Math.Max(0, pos - (arrCount - take));
        totalCovered += take;
      }

      //Sessions
      arrCount = request.Sessions.Length;

      if (arrCount < pos)
      {
        pos -= arrCount;
        recs.Sessions = new SessionDto[0];
      }
      else
      {
        take = Math.Min(arrCount - pos, maxRecords - totalCovered);
        take = Math.Max(0, take);
        recs.Sessions = new SessionDto[take];

        for (var lp = 0; lp < take; lp++)
          recs.Sessions[lp] = request.Sessions[pos + lp];

        pos = Math.Max(0, pos - (arrCount - take));
        totalCovered += take;
      }

      //FitTests
      arrCount = request.FitTests.Length;

      if (arrCount < pos)
      {
        pos -= arrCount;
        recs.FitTests = new FitTestDto[0];
      }
      else
      {
        take = Math.Min(arrCount - pos, maxRecords - totalCovered);
        take = Math.Max(0, take);
        recs.FitTests = new FitTestDto[take];

        for (var lp = 0; lp < take; lp++)
          recs.FitTests[lp] = request.FitTests[pos + lp];

        pos = Math.Max(0, pos - (arrCount - take));
        totalCovered += take;
      }

      //Speakers
      arrCount = request.Speakers.Length;

      if (arrCount < pos)
      {
        pos -= arrCount;
        recs.Speakers = new SpeakerDto[0];
      }
      else
      {
        take = Math.Min(arrCount - pos, maxRecords - totalCovered);
        take = Math.Max(0, take);
        recs.Speakers = new SpeakerDto[take];

        for (var lp = 0; lp < take; lp++)
          recs.Speakers[lp] = request.Speakers[pos + lp];

        pos = Math.Max(0, pos - (arrCount - take));
        totalCovered += take;
      }

      //Microphones
      arrCount = request.Microphones.Length;

      // The last array needs no pos update because no array follows it.
      if (arrCount < pos)
      {
        recs.Microphones = new MicrophoneDto[0];
      }
      else
      {
        take = Math.Min(arrCount - pos, maxRecords - totalCovered);
        take = Math.Max(0, take);
        recs.Microphones = new MicrophoneDto[take];

        for (var lp = 0; lp < take; lp++)
          recs.Microphones[lp] = request.Microphones[pos + lp];

        totalCovered += take;
      }

      // start moves forward by what was copied, so repeated calls walk the whole request.
      start += totalCovered;
      return recs;
    }

    /// <summary>
    /// Null arrays count as zero; the total sizes the sync loop and each block's progress step.
    /// </summary>
    private int SyncRequestObjectCount(SyncRequestDto request)
    {
      return (request.Companies != null ? request.Companies.Length : 0)
        + (request.Employees != null ? request.Employees.Length : 0)
        + (request.Operators != null ? request.Operators.Length : 0)
        + (request.FitTests != null ? request.FitTests.Length : 0)
        + (request.Sessions != null ? request.Sessions.Length : 0)
        + (request.Speakers != null ? request.Speakers.Length : 0)
        + (request.Microphones != null ? request.Microphones.Length : 0);
    }

    /// <summary>
    /// Get a list of companies for the currently logged in user.
    /// </summary>
    /// <returns>List of <see cref="Company"/> items.</returns>
    public async Task<List<Company>> GetCurrentUserCompaniesAsync(Action<int, string> progressChangedCallback)
    {
      // Progress is reported at 30 before the request and at 60 before mapping, leaving the rest
      // of the range to the caller.
      CheckCurrentUser();
      progressChangedCallback(30, "Requesting the service");
      var result = await SendRequestWithTokenRenewal<List<CompanyDto>>(ApiRoutes.Company, HttpMethod.Get, CurrentUser.Token);
      progressChangedCallback(60, "Interpreting the results");
      return result.Select(x => x.ToCompany()).ToList();
    }

    /// <summary>
    /// Get a list of all operators for the currently logged in user.
    /// </summary>
    /// <returns>List of <see cref="Operator"/> items.</returns>
    public async Task<List<Operator>> GetAllOperatorsAsync(Action<int, string> progressChangedCallback)
    {
      CheckCurrentUser();
      progressChangedCallback(30, "Requesting the service");
      // Same pattern as the company list, on the operator route, with automatic re-login.
      var result = await SendRequestWithTokenRenewal<List<OperatorDto>>(ApiRoutes.Operator, HttpMethod.Get, CurrentUser.Token);
      progressChangedCallback(60, "Interpreting the results");
      return result.Select(x => x.ToOperator()).ToList();
    }

    /// <summary>
    /// Get a list of all employees for the currently logged in user.
    /// </summary>
    /// <returns>List of <see cref="Employee"/> items.</returns>
    public async Task<List<Employee>> GetAllEmployeesAsync(Action<int, string> progressChangedCallback)
    {
      CheckCurrentUser();
      progressChangedCallback(30, "Requesting the service");
      // Same pattern as the company list, on the employee route, with automatic re-login.
      var result = await SendRequestWithTokenRenewal<List<EmployeeDto>>(ApiRoutes.Employee, HttpMethod.Get, CurrentUser.Token);
      progressChangedCallback(60, "Interpreting the results");
      return result.Select(x => x.ToEmployee()).ToList();
    }

    /// <summary>
    /// Sends the logo bytes with a fixed "image" media type to the company's logo route. It returns
    /// the string the service sends back, which UpdateLogoIfNeeded stores as the company's LogoUrl.
    /// </summary>
    private async Task<string> UpdateCompanyLogoAsync(Guid companyId, byte[] logoBytes, string fileName)
    {
      var attachmentStorageDto = new AttachmentStorageDto()
      {
        FileName = fileName,
        MediaType = "image",
        AttachmentBytes = logoBytes
      };

      return await SendRequestWithTokenRenewal<string>($"{ApiRoutes.Company}/{companyId}/logo", HttpMethod.Put, CurrentUser.Token, attachmentStorageDto);
    }

    /// <summary>
    /// Deletes the company logo on cloud.
    /// </summary>
    /// <param name="companyId">The company unique identifier.</param>
    /// <returns>true if deletion was successful, otherwise false.</returns>
    public async Task<bool> DeleteCompanyLogoAsync(Guid companyId)
    {
      // Any exception from the request is logged and turned into false; no token renewal is tried
      // here.
      bool ret = false;

      try
      {
        var url = $"{ApiRoutes.Company}/{companyId}/logo";
        // With no user logged in, a null token is passed.
        ret = await SendRequestAsync<bool>(url, HttpMethod.Delete, CurrentUser?.Token);
      }
      catch (Exception exc)
      {
        ExTrace.WriteLineIf(true, $"Error deleting cloud company logo. {exc.Message}");
      }

      return ret;
    }

    /// <summary>
    /// Gets the available artifact versions.
    /// </summary>
    /// <param name="versionInfo">Installer and firmware versions.</param>
    /// <returns>Versions summary object.</returns>
    public async Task<VersionSummaryDto> GetVersions(GetEARfitVersionDto versionInfo = null)
    {
      ExTrace.WriteLineIf(true, "Get versions: sending request");
      VersionSummaryDto result = null;

      // Without version details the summary is fetched by GET; with them the details are POSTed as
      // the body.
      if (versionInfo == null)
      {
        result = await SendRequestAsync<VersionSummaryDto>(ApiRoutes.Versions, HttpMethod.Get, CurrentUser?.Token);
      }
      else
      {
        result = await SendRequestAsync<VersionSummaryDto>(ApiRoutes.Versions, HttpMethod.Post, CurrentUser?.Token, versionInfo);
      }

      // Logs all four available versions, reading each from the returned summary.
      ExTrace.WriteLineIf(true, $"Installer v.{result.Installer.Value}, Firmware v.{result.Firmware.Value}, Languages v.{result.Languages.Value} and Products v.{result.Products.Value} are available.");
      return result;
    }

    /// <summary>
    /// Gets the URL used to download the EARfit360 package.
    /// </summary>
    /// <returns></returns>
    public string GetDownloadUrl()
    {
      // The download route is resolved against the base URL given to GetInstance; no request is
      // sent.
      Uri uri = new Uri(new Uri(_baseUrl), ApiRoutes.Download);
      return uri.AbsoluteUri;
    }

    /// <summary>
    /// Gets the links summary.
    /// </summary>
    /// <returns>LinksSummaryDto object.</returns>
    public async Task<LinksSummaryDto> GetLinks()
    {
      ExTrace.WriteLineIf(true, "Get links: sending request");
      // Sends the current token only if a user is logged in, with no renewal on an unauthorized
      // reply.
      return await SendRequestAsync<LinksSummaryDto>(ApiRoutes.Links, HttpMethod.Get, CurrentUser?.Token);
    }

    /// <summary>
    /// Reports the incidence.
    /// </summary>
    /// <param name="incidence">The incidence.</param>
    public async Task ReportIncidence(IncidenceModelDto incidence)
    {
      // Sent with the current token when one exists; the reply body is not read.
      await SendRequestAsync(ApiRoutes.Incidence, HttpMethod.Post, CurrentUser?.Token, incidence);
    }
    #endregion

    /// <summary>
    /// Each list comes from GetDataForSync with the active row version and the last synced one for
    /// this company. Companies are narrowed to the logged-in company, and operators, employees,
    /// sessions and fit tests to rows of that company. Speakers and microphones are not filtered by
    /// company. Fit tests need both SKUs set.
    /// </summary>
    private SyncRequestDto GenerateSyncRequestDto(ulong activeRowVersion, Guid companyId)
    {
      var maxSyncedRowVersion = _synchronizationDalManager.GetMaxSyncedRowVersion(companyId);

      return new SyncRequestDto()
      {
        ApplicationId = _synchronizationDalManager.ApplicationId,
        Companies = _resultDb.GetDataForSync<Company>(activeRowVersion, maxSyncedRowVersion).Where(x => x.Id == companyId).Select(x => x.ToCompanyDto()).ToArray(),
        Operators = _resultDb.GetDataForSync<Operator>(activeRowVersion, maxSyncedRowVersion).Where(x => x.CompanyGuid == companyId).Select(x => x.ToOperatorDto()).ToArray(),
        Employees = _resultDb.GetDataForSync<Employee>(activeRowVersion, maxSyncedRowVersion).Where(x => x.CompanyGuid == companyId).Select(x => x.ToEmployeeDto()).ToArray(),
        Speakers = _resultDb.GetDataForSync<Speaker>(activeRowVersion, maxSyncedRowVersion).Select(x => x.ToSpeakerDto()).ToArray(),
        Microphones = _resultDb.GetDataForSync<Microphone>(activeRowVersion, maxSyncedRowVersion).Select(x => x.ToMicrophoneDto()).ToArray(),
        Sessions = _resultDb.GetDataForSync<Session>(activeRowVersion, maxSyncedRowVersion).Where(x => x.CompanyGuid == companyId).Select(x => x.ToSessionDto()).ToArray(),
        FitTests = _resultDb.GetDataForSync<FitTest>(activeRowVersion, maxSyncedRowVersion).Where(x => (x.CompanyGuid == companyId) && (!string.IsNullOrEmpty(x.LeftProductSKU) && !string.IsNullOrEmpty(x.RightProductSKU))).Select(x => x.ToFitTestDto()).ToArray()
      };
    }

    /// <summary>
    /// Picks the fit tests left out by GenerateSyncRequestDto, those with a left or right SKU
    /// missing, and replaces the shared excluded list with them.
    /// </summary>
    private void FilterNotSyncedEntities(ulong activeRowVersion, Guid companyId)
    {
      var maxSyncedRowVersion = _synchronizationDalManager.GetMaxSyncedRowVersion(companyId);

      var ftExcludedFromSync = _resultDb.GetDataForSync<FitTest>(activeRowVersion, maxSyncedRowVersion).Where(x => (x.CompanyGuid == companyId) &&
        (string.IsNullOrEmpty(x.LeftProductSKU) || string.IsNullOrEmpty(x.RightProductSKU))).ToList();

      FitTestsExcludedFromSync.Clear();
      FitTestsExcludedFromSync.AddRange(ftExcludedFromSync);
      // Product names are read now so PostProcessing can build its messages from the dictionary
      // alone.
      FillEmptySkuProducts();
    }

    /// <summary>
    /// Rebuilt on every sync. The left product is always added and the right one only when it is a
    /// different product, so both ids of each excluded fit test end up as keys.
    /// </summary>
    private void FillEmptySkuProducts()
    {
      EmptySkuProductsDictionary.Clear();

      foreach (var fitTest in FitTestsExcludedFromSync)
      {
        AddEmptySkuProduct(fitTest.LeftProductID);

        if (fitTest.LeftProductID != fitTest.RightProductID)
        {
          AddEmptySkuProduct(fitTest.RightProductID);
        }
      }
    }

    private void AddEmptySkuProduct(long productId)
    {
      // Several fit tests can share a product, and Dictionary.Add throws on a duplicate key, so
      // known ids return early.
      if (EmptySkuProductsDictionary.ContainsKey(productId))
        return;

      var productName = ProductsDB.Instance.ProductRowGet(productId).ProductName;
      EmptySkuProductsDictionary.Add(productId, productName);
    }

    /// <summary>
    /// Reconciles microphones and speakers the service holds under a different Id than the local
    /// copy. A result whose Id has no local row, but whose serial number matches one, marks that
    /// local row as a duplicate. Sessions pointing at that serial number are moved to the service's
    /// Id and the local row is removed.
    /// </summary>
    private void HandleMicsAndSpeakers(SyncResult syncResult)
    {
      var microphonesToRemove = new Dictionary<Guid, Microphone>();
      var speakersToRemove = new Dictionary<Guid, Speaker>();

      foreach (var microphoneResult in syncResult.MicrophoneResults)
      {
        var mic = _resultDb.GetMicrophoneRow(microphoneResult.Id);

        // Only results with a model can be matched by serial number.
        if (mic == null && microphoneResult.Model != null)
        {
          mic = _resultDb.GetMicrophoneRowBySerialNumber(microphoneResult.Model.MicrophoneSN);

          if (mic != null)
            microphonesToRemove[mic.Id] = microphoneResult.Model;
        }
      }

      foreach (var speakerResult in syncResult.SpeakerResults)
      {
        var speaker = _resultDb.SpeakerRowGetByID(speakerResult.Id);

        if (speaker == null && speakerResult.Model != null)
        {
          speaker = _resultDb.SpeakerRowGetBySN(speakerResult.Model.SpeakerSN);

          if (speaker != null)
            speakersToRemove[speaker.Id] = speakerResult.Model;
        }
      }

      foreach (var mic in microphonesToRemove)
      {
        var sessionsToChange = _resultDb.SessionsFromMicrophoneSerialNumber(mic.Value.MicrophoneSN);

        foreach (var session in sessionsToChange)
        {
          // A session can use the same microphone on both sides, so both checks run rather than an
          // else.
          if (session.LeftMicrophoneSerialNumber.Equals(mic.Value.MicrophoneSN))
            session.LeftMicrophoneID = mic.Value.Id;

          if (session.RightMicrophoneSerialNumber.Equals(mic.Value.MicrophoneSN))
            session.RightMicrophoneID = mic.Value.Id;
        }

        _resultDb.SessionListUpdate(sessionsToChange);
        // The row to remove is looked up again by serial number rather than taken from the first
        // pass.
        var micToRemove = _resultDb.GetMicrophoneRowBySerialNumber(mic.Value.MicrophoneSN);
        _resultDb.BatchModelsRemove(new List<Microphone>() { micToRemove });
      }

      foreach (var speaker in speakersToRemove)
      {
        var sessionsToChange = _resultDb.SessionsBySpeakerSn(speaker.Value.SpeakerSN);

        foreach (var session in sessionsToChange)
        {
          // Every session found by this speaker serial number is repointed, with no side to check.
          session.SpeakerID = speaker.Value.Id;
        }

        _resultDb.SessionListUpdate(sessionsToChange);
        var speakerToRemove = _resultDb.SpeakerRowGetBySN(speaker.Value.SpeakerSN);
        _resultDb.BatchModelsRemove(new List<Speaker>() { speakerToRemove });
      }
    }

    /// <summary>
    /// Counts each held-back fit test as an error and appends a BadPayload result for it. Its
    /// translated message names the products whose SKU is empty.
    /// </summary>
    private SyncResult PostProcessing(SyncResult actualResult)
    {
      var fitTestResults = actualResult.FitTestResults.ToList();
      actualResult.ErrorsCount += FitTestsExcludedFromSync.Count;

      foreach (var fitTest in FitTestsExcludedFromSync)
      {
        string errorMessage;
        string missedLeftProductName = null;
        string missedRightProductName = null;

        // The same product on both sides with an empty SKU gives one name, not the same name
        // twice.
        if ((fitTest.LeftProductID == fitTest.RightProductID) && string.IsNullOrEmpty(fitTest.LeftProductSKU))
        {
          missedLeftProductName = EmptySkuProductsDictionary[fitTest.LeftProductID];
        }
        else
        {
          if (string.IsNullOrEmpty(fitTest.LeftProductSKU))
          {
            missedLeftProductName = EmptySkuProductsDictionary[fitTest.LeftProductID];
          }

          if (string.IsNullOrEmpty(fitTest.RightProductSKU))
          {
            // When only the right SKU is empty, its product name goes into the first slot, so the
            // single-product message is used. For example, a set left SKU and an empty right one
            // yield the "has an empty product SKU" text with the right product's name.
            if (missedLeftProductName == null)
            {
              missedLeftProductName = EmptySkuProductsDictionary[fitTest.RightProductID];
            }
            else
            {
              missedRightProductName = EmptySkuProductsDictionary[fitTest.RightProductID];
            }
          }
        }

        // A second name is set only when both sides are different products with empty SKUs.
        if (missedRightProductName != null)
        {
          // The format text is translated through LanguageDB before the names are inserted.
          errorMessage = string.Format(LanguageDB.Instance.GetValue("Fit test wasn't synced due to {0} and {1} have empty product SKUs"), missedLeftProductName, missedRightProductName);
        }
        else
        {
          errorMessage = string.Format(LanguageDB.Instance.GetValue("Fit test wasn't synced due to {0} has an empty product SKU"), missedLeftProductName);
        }


        fitTestResults.Add(new SyncMultiStatusResult<FitTest, Guid>()
        {
          Id = fitTest.Id,
          Model = fitTest,
          Etag = fitTest.Etag,
          Status = SyncStatus.BadPayload,
          Error = errorMessage
        });
      }

      // Replaces the result's fit test list, so the service's results come first and the local
      // failures follow.
      actualResult.FitTestResults = fitTestResults;
      return actualResult;
    }

    /// <summary>
    /// Each UnauthorizedCommunicationException triggers RenewToken and a new attempt with the fresh
    /// token read from CurrentUser. The token argument is used only for the first attempt, and
    /// other exceptions propagate.
    /// </summary>
    private async Task<T> SendRequestWithTokenRenewal<T>(string relativeUri, HttpMethod method, string token, object requestData = null) where T : class
    {
      T result;

      try
      {
        result = await SendRequestAsync<T>(relativeUri, method, token, requestData);
      }
      catch (UnauthorizedCommunicationException)
      {
        await RenewToken();
        result = await SendRequestWithTokenRenewal<T>(relativeUri, method, CurrentUser.Token, requestData);
      }

      return result;
    }

    private async Task RenewToken()
    {
      // Uses a copy of the stored password because LoginAsync clears CurrentUser.Password before
      // sending its request.
      var login = new Login()
      {
        Username = CurrentUser.Username,
        Password = CurrentUser.Password.Copy()
      };

      // On success CurrentUser is replaced by a user carrying the new token.
      await LoginAsync(login);
    }

    private void CheckCurrentUser()
    {
      if (CurrentUser == null)
      {
        throw new InvalidOperationException("Cannot send Web request while user is not authorized");
      }
    }

    /// <summary>
    /// Sends logo changes for the logged-in company before the data sync. A LogoUrl of
    /// "Logo_Deleted" marks a logo removed locally.
    /// </summary>
    private async Task UpdateLogoIfNeeded(Guid companyId, string logoPath)
    {
      //Get the company's information
      Company currentUserCompany = _resultDb.CompanyRowGet(companyId);

      // A company not found in the local database is skipped without any request.
      if (currentUserCompany == null)
      {
        return;
      }

      //If the company has an internet URL for the logo, it has been synced already.
      var isLogoUrlEmpty = string.IsNullOrEmpty(currentUserCompany.LogoUrl);
      if (!isLogoUrlEmpty && !currentUserCompany.LogoUrl.Equals("Logo_Deleted"))
      {
        return;
      }

      //The company's ID is used for the logo file name.
      string filename = Directory.EnumerateFiles(logoPath, $"{companyId}.*").FirstOrDefault();

      //Logo deleted locally and needs to be removed from cloud.
      if (!isLogoUrlEmpty && currentUserCompany.LogoUrl.Equals("Logo_Deleted"))
      {
        //Remove from cloud
        var logoCloudDeleted = await DeleteCompanyLogoAsync(currentUserCompany.Id);
        // Failure is only logged; LogoUrl is cleared either way, so the deletion is not sent
        // again.
        ExTrace.WriteLineIf(!logoCloudDeleted, "Failed to delete cloud company logo");

        currentUserCompany.LogoUrl = null;
        // The company row is saved locally with a new last-updated time.
        currentUserCompany.SetDateLastUpdatedToCurrentTime();
        _resultDb.CompanyRowUpdate(currentUserCompany);
      }
      else if (filename != null)
      {
        // Uploads the first matching file, whatever its extension; with an empty LogoUrl and no
        // matching file, nothing happens.
        byte[] rawData = File.ReadAllBytes(filename);
        var newUrl = await UpdateCompanyLogoAsync(currentUserCompany.Id, rawData, Path.GetFileName(filename));
        // The returned string becomes LogoUrl, so later syncs skip the upload.
        currentUserCompany.LogoUrl = newUrl;
        currentUserCompany.SetDateLastUpdatedToCurrentTime();
        _resultDb.CompanyRowUpdate(currentUserCompany);
      }
    }

    /// <summary>
    /// Raised once for each block that holds fit tests with status External, carrying their ids.
    /// </summary>
    public event EventHandler<ExternallyModifiedDataEventArgs> ExternallyModifiedFitTestsEvent;

    private readonly string _baseUrl;
    private readonly SynchronizationDALManager _synchronizationDalManager;
    private readonly ResultsDB _resultDb;
    /// <summary>
    /// One instance per upper-cased base URL, handed out by GetInstance.
    /// </summary>
    private static readonly Dictionary<string, WebApiService> Instances;
    /// <summary>
    /// Guards lookups and inserts in Instances.
    /// </summary>
    private static readonly object Locker;

    /// <summary>
    /// Private, so instances come only from GetInstance. The static excluded-fit-test list and
    /// product dictionary are replaced with new empty ones each time an instance is built.
    /// </summary>
    private WebApiService(string baseUrl)
      : base(baseUrl)
    {
      _baseUrl = baseUrl;
      _synchronizationDalManager = SynchronizationDALManager.Instance;
      _resultDb = ResultsDB.Instance;
      FitTestsExcludedFromSync = new List<FitTest>();
      EmptySkuProductsDictionary = new Dictionary<long, string>();
    }

    /// <summary>
    /// Creates the lock and the instance map before any GetInstance call.
    /// </summary>
    static WebApiService()
    {
      Locker = new object();
      Instances = new Dictionary<string, WebApiService>();
    }

    private void OnExternallyModifiedFitTestsEvent(ExternallyModifiedDataEventArgs e)
    {
      // Handlers run before SyncAsync merges the block's result; with no subscribers nothing
      // happens.
      ExternallyModifiedFitTestsEvent?.Invoke(this, e);
    }
  }
}
