// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System.Collections.Generic;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class LinksSummaryDto
  {
    public List<LinkDto> Links { get; set; }
  }

  public class LinkDto
  {
    public string Name { get; set; }

    public string Url { get; set; }
  }
}
