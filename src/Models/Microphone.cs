/*
 * A microphone keyed by Guid with its serial number; both lists start empty, never null, so items
 * can be added at once.
 */
using System;
using System.Collections.Generic;

namespace EARfit5.Models
{
  public class Microphone : BaseTypedModel<Guid>
  {
    public string MicrophoneSN { get; set; }

    public List<MicrophoneMeasurement> Measurements { get; set; } = new List<MicrophoneMeasurement>();

    public List<MicrophoneBaseline> Baselines { get; set; } = new List<MicrophoneBaseline>();
  }
}
