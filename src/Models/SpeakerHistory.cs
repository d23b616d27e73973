/*
 * One inspection of a Speaker, with the firmware versions recorded on that date.
 */
using System;

namespace EARfit5.Models
{
  public class SpeakerHistory
  {
    public string DSP_FirmwareVersion { get; set; }

    public string SSL_FirmwareVersion { get; set; }

    public string USB_FirmwareVersion { get; set; }

    public DateTime InspectionDate { get; set; }
  }
}
