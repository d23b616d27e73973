// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;
using System.Collections.Generic;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class SpeakerDto : AuditableDto<Guid>
  {
    public string SpeakerSn { get; set; }

    public IReadOnlyCollection<SpeakerHistoryDto> SpeakerHistoryList { get; set; }
  }
}
