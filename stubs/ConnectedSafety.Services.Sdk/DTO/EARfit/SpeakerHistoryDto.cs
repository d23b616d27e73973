// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class SpeakerHistoryDto
  {
    public string DspFirmwareVersion { get; set; }

    public string SslFirmwareVersion { get; set; }

    public string UsbFirmwareVersion { get; set; }

    public DateTime InspectionDate { get; set; }
  }
}
