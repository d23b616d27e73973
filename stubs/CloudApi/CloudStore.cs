// Stand-in for the cloud API server: its state, held in memory and seeded from clouddata.json.
using System;
using System.Collections.Generic;
using System.IO;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Artifacts;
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
