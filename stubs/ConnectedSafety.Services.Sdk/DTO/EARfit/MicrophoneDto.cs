// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;
using System.Collections.Generic;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class MicrophoneDto : AuditableDto<Guid>
  {
    public string MicrophoneSn { get; set; }

    public IReadOnlyCollection<MicrophoneMeasurementDto> Measurements { get; set; }

    public IReadOnlyCollection<MicrophoneBaselineDto> Baselines { get; set; }
  }
}
