// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class IncidenceModelDto
  {
    public string Email { get; set; }

    public string Description { get; set; }
  }
}
