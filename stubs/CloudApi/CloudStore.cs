// Stand-in for the cloud API server: its state, held in memory and seeded from clouddata.json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Artifacts;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;
using Newtonsoft.Json;

namespace CloudApi
{
  public class CloudStore
  {
    public List<CloudUser> Users { get; set; }

    public List<CompanyDto> Companies { get; set; }

    public List<OperatorDto> Operators { get; set; }

    public List<EmployeeDto> Employees { get; set; }

    public List<SessionDto> Sessions { get; set; }

    public List<FitTestDto> FitTests { get; set; }

    public List<SpeakerDto> Speakers { get; set; }

    public List<MicrophoneDto> Microphones { get; set; }

    public VersionSummaryDto Versions { get; set; }

    public LinksSummaryDto Links { get; set; }

    /// <summary>
    /// The items of each feed, by the feed's name in its route.
    /// </summary>
    public Dictionary<string, List<FeedItem>> Feeds { get; set; }

    public Dictionary<Guid, AttachmentStorageDto> Logos { get; } = new Dictionary<Guid, AttachmentStorageDto>();

    public List<IncidenceModelDto> Incidences { get; } = new List<IncidenceModelDto>();

    /// <summary>
    /// The users by the tokens given to them at login.
    /// </summary>
    public Dictionary<string, CloudUser> Tokens { get; } = new Dictionary<string, CloudUser>();

    public static CloudStore Load()
    {
      using var reader = new StreamReader(typeof(CloudStore).Assembly.GetManifestResourceStream("clouddata.json"));
      return JsonConvert.DeserializeObject<CloudStore>(reader.ReadToEnd());
    }

    /// <summary>
    /// Applies the items of a sync request of a user of the company, and counts their statuses,
    /// BadPayload as errors.
    /// </summary>
    public SyncResponseDto Sync(SyncRequestDto request, Guid companyId)
    {
      var statuses = new List<SyncStatus>();
      var response = new SyncResponseDto()
      {
        CompanyResponseDtos = Apply(Companies, request.Companies, x => x.Id, null, request.ApplicationId, companyId, statuses),
        OperatorResponseDtos = Apply(Operators, request.Operators, x => x.CompanyGuid, null, request.ApplicationId, companyId, statuses),
        EmployeeResponseDtos = Apply(Employees, request.Employees, x => x.CompanyGuid, null, request.ApplicationId, companyId, statuses),
        SessionResponseDtos = Apply(Sessions, request.Sessions, x => x.CompanyGuid, null, request.ApplicationId, companyId, statuses),
        FittestResponseDtos = Apply(FitTests, request.FitTests, x => x.CompanyGuid, null, request.ApplicationId, companyId, statuses),
        SpeakerResponseDtos = Apply(Speakers, request.Speakers, null, x => x.SpeakerSn, request.ApplicationId, companyId, statuses),
        MicrophoneResponseDtos = Apply(Microphones, request.Microphones, null, x => x.MicrophoneSn, request.ApplicationId, companyId, statuses)
      };
      response.SucceededCount = statuses.Count(x => x == SyncStatus.Succeeded);
      response.ConflictedCount = statuses.Count(x => x == SyncStatus.Conflicted);
      response.ExternalCount = statuses.Count(x => x == SyncStatus.External);
      response.ErrorsCount = statuses.Count(x => x == SyncStatus.BadPayload);
      return response;
    }

    /// <summary>
    /// Gives each item the status of the first rule that fits: BadPayload for another company's
    /// item; External for a device whose serial number is held under another Id; External or
    /// Conflicted, with the server's copy, for an Id held under another Etag, as the copy was last
    /// changed by another application or by this one; else the item is stored under a new Etag.
    /// </summary>
    private static List<SyncMultiStatusResponseDto<T, Guid>> Apply<T>(List<T> stored, T[] items, Func<T, Guid> company,
      Func<T, string> serialNumber, Guid applicationId, Guid companyId, List<SyncStatus> statuses) where T : AuditableDto<Guid>
    {
      var results = new List<SyncMultiStatusResponseDto<T, Guid>>();

      foreach (var item in items ?? new T[0])
      {
        var result = new SyncMultiStatusResponseDto<T, Guid>() { Id = item.Id };
        var held = stored.FirstOrDefault(x => x.Id == item.Id);
        var heldBySerialNumber = held == null && serialNumber != null
          ? stored.FirstOrDefault(x => serialNumber(x) == serialNumber(item))
          : null;

        if (company != null && company(item) != companyId)
        {
          result.Status = SyncStatus.BadPayload;
          result.Error = $"{typeof(T).Name.Replace("Dto", string.Empty)} {item.Id} does not belong to the user's company";
        }
        else if (heldBySerialNumber != null)
        {
          result.Status = SyncStatus.External;
          result.Id = heldBySerialNumber.Id;
          result.Etag = heldBySerialNumber.Etag;
          result.ContractDto = heldBySerialNumber;
        }
        else if (held != null && held.Etag != item.Etag)
        {
          result.Status = held.ChangeApplicationId != applicationId ? SyncStatus.External : SyncStatus.Conflicted;
          result.Etag = held.Etag;
          result.ContractDto = held;
        }
        else
        {
          item.Etag = Guid.NewGuid().ToString("N");
          item.ChangeApplicationId = applicationId;
          stored.Remove(held);
          stored.Add(item);
          result.Status = SyncStatus.Succeeded;
          result.Etag = item.Etag;
        }

        statuses.Add(result.Status);
        results.Add(result);
      }

      return results;
    }
  }

  public class CloudUser
  {
    public Guid Id { get; set; }

    public string Username { get; set; }

    public string Password { get; set; }

    public Guid CompanyGuid { get; set; }
  }

  public class FeedItem
  {
    public string Title { get; set; }

    public string Link { get; set; }

    public string Description { get; set; }
  }
}
