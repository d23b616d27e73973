// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;
using System.Collections.Generic;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  /// <summary>
  /// The outcome of one sync request: the counts of each status and one result per item sent.
  /// </summary>
  public class SyncResponseDto
  {
    public int ConflictedCount { get; set; }

    public int ErrorsCount { get; set; }

    public int ExternalCount { get; set; }

    public int SucceededCount { get; set; }

    public List<SyncMultiStatusResponseDto<CompanyDto, Guid>> CompanyResponseDtos { get; set; }

    public List<SyncMultiStatusResponseDto<OperatorDto, Guid>> OperatorResponseDtos { get; set; }

    public List<SyncMultiStatusResponseDto<EmployeeDto, Guid>> EmployeeResponseDtos { get; set; }

    public List<SyncMultiStatusResponseDto<MicrophoneDto, Guid>> MicrophoneResponseDtos { get; set; }

    public List<SyncMultiStatusResponseDto<SpeakerDto, Guid>> SpeakerResponseDtos { get; set; }

    public List<SyncMultiStatusResponseDto<SessionDto, Guid>> SessionResponseDtos { get; set; }

    public List<SyncMultiStatusResponseDto<FitTestDto, Guid>> FittestResponseDtos { get; set; }
  }
}
