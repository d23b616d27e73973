// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
namespace ConnectedSafety.Services.Sdk.DTO.EARfit.Artifacts
{
  /// <summary>
  /// The installer and firmware versions that the caller has.
  /// </summary>
  public class GetEARfitVersionDto
  {
    public string InstallerVersion { get; set; }

    public string FirmwareVersion { get; set; }
  }
}
