using System;

namespace EARfit5.Models
{
  public class MicrophoneMeasurement
  {
    public bool BaselineCaptured { get; set; }

    public DateTime? CalibrationDate { get; set; }

    public bool HasVerificationPassed { get; set; }

    public DateTime? LastVerificationDate { get; set; }

    public double MeasurementMicrophoneSensitivity { get; set; }

    public double ReferenceMicrophoneSensitivity { get; set; }

    /// <summary>
    /// Null until the microphone has been verified.
    /// </summary>
    public MicrophoneVerificationStatus? VerificationStatus { get; set; }

    public double Verify_RMS_SPLX_Z { get; set; }

    public double Verify_RMS_SPLY_Z { get; set; }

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

  /// <summary>
  /// Same numbers as MicrophoneVerificationStatusDto, whose None stands for null here.
  /// </summary>
  public enum MicrophoneVerificationStatus
  {
    Passed = 1,
    Failed = 2
  }
}
