// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  /// <summary>
  /// The changed records that one application sends in one sync request.
  /// </summary>
  public class SyncRequestDto
  {
    public Guid ApplicationId { get; set; }

    public CompanyDto[] Companies { get; set; }

    public OperatorDto[] Operators { get; set; }

    public EmployeeDto[] Employees { get; set; }

    public SessionDto[] Sessions { get; set; }

    public FitTestDto[] FitTests { get; set; }

    public SpeakerDto[] Speakers { get; set; }

    public MicrophoneDto[] Microphones { get; set; }
  }
}
