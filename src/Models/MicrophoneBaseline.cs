/*
 * One baseline and calibration value measured at one frequency of a Microphone.
 */
namespace EARfit5.Models
{
  public class MicrophoneBaseline
  {
    public double Baseline { get; set; }

    public double Calibration { get; set; }

    public double Frequency { get; set; }
  }
}
