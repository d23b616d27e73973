// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class SessionDto : AuditableDto<Guid>
  {
    public Guid CompanyGuid { get; set; }

    public DateTime VisitDate { get; set; }

    public Guid EmployeeId { get; set; }

    public Guid OperatorId { get; set; }

    public Guid SpeakerId { get; set; }

    public DateTime? PcbInspectionDate { get; set; }

    public string PcbSerialNumber { get; set; }

    public Guid LeftMicrophoneId { get; set; }

    public string LeftMicrophoneSerialNumber { get; set; }

    public double LeftMicrophoneReferenceSensitivity { get; set; }

    public double LeftMicrophoneMeasurementSensitivity { get; set; }

    public DateTime? LeftMicrophoneCalibrationDate { get; set; }

    public Guid RightMicrophoneId { get; set; }

    public string RightMicrophoneSerialNumber { get; set; }

    public double RightMicrophoneReferenceSensitivity { get; set; }

    public double RightMicrophoneMeasurementSensitivity { get; set; }

    public DateTime? RightMicrophoneCalibrationDate { get; set; }

    /// <summary>
    /// Length of the session in seconds.
    /// </summary>
    public int Duration { get; set; }

    public string SoftwareVersion { get; set; }
  }
}
