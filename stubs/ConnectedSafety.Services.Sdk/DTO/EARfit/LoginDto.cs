// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class LoginDto
  {
    public string Username { get; set; }

    public string Password { get; set; }
  }
}
