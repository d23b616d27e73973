// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class MicrophoneBaselineDto
  {
    public double Baseline { get; set; }

    public double Calibration { get; set; }

    public double Frequency { get; set; }
  }
}
