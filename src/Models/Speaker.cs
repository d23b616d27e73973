/*
 * A speaker keyed by Guid with its serial number; its history list starts empty, never null.
 */
using System;
using System.Collections.Generic;

namespace EARfit5.Models
{
  public class Speaker : BaseTypedModel<Guid>
  {
    public string SpeakerSN { get; set; }

    public List<SpeakerHistory> SpeakerHistoryList { get; set; } = new List<SpeakerHistory>();
  }
}
