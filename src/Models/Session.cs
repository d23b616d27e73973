/*
 * One visit of an employee with an operator on a given day, keeping the ids and serial numbers of
 * the speaker and of the left and right microphones used. Copying the microphone serial numbers
 * and sensitivities onto the session keeps them with the visit; Program gives both ears the same
 * microphone.
 */
using System;

namespace EARfit5.Models
{
  public class Session : BaseTypedModel<Guid>
  {
    public Guid CompanyGuid { get; set; }

    public DateTime VisitDate { get; set; }

    public Guid EmployeeID { get; set; }

    public Guid OperatorID { get; set; }

    /// <summary>
    /// Not nullable, so a session built without a speaker, as in Program, holds Guid.Empty here.
    /// </summary>
    public Guid SpeakerID { get; set; }

    /// <summary>
    /// The inspection and calibration dates are nullable, so null marks a date that is not known.
    /// </summary>
    public DateTime? PCBInspectionDate { get; set; }

    public string PCBSerialNumber { get; set; }

    public Guid LeftMicrophoneID { get; set; }

    public string LeftMicrophoneSerialNumber { get; set; }

    public double LeftMicrophoneReferenceSensitivity { get; set; }

    public double LeftMicrophoneMeasurementSensitivity { get; set; }

    public DateTime? LeftMicrophoneCalibrationDate { get; set; }

    public Guid RightMicrophoneID { get; set; }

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
