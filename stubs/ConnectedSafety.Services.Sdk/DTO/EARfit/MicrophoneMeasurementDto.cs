// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class MicrophoneMeasurementDto
  {
    public bool BaselineCaptured { get; set; }

    public DateTime? CalibrationDate { get; set; }

    public bool HasVerificationPassed { get; set; }

    public DateTime? LastVerificationDate { get; set; }

    public double MeasurementMicrophoneSensitivity { get; set; }

    public double ReferenceMicrophoneSensitivity { get; set; }

    public MicrophoneVerificationStatusDto VerificationStatus { get; set; }

    public double VerifyRmsSplxZ { get; set; }

    public double VerifyRmsSplyZ { get; set; }

    /// <summary>
    /// Octave-band reference levels.
    /// </summary>
    public string SPL_REF_OB { get; set; }

    /// <summary>
    /// Octave-band measured levels.
    /// </summary>
    public string SPL_MEAS_OB { get; set; }

    /// <summary>
    /// Octave-band third harmonics.
    /// </summary>
    public string H3_OB { get; set; }
  }

  public enum MicrophoneVerificationStatusDto
  {
    None = 0,
    Passed = 1,
    Failed = 2
  }
}
