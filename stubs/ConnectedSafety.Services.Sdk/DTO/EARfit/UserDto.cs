// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class UserDto
  {
    public Guid Id { get; set; }

    public string Username { get; set; }

    public Guid CompanyGuid { get; set; }

    public string Token { get; set; }
  }
}
