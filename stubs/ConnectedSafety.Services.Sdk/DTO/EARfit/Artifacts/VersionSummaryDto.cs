// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
namespace ConnectedSafety.Services.Sdk.DTO.EARfit.Artifacts
{
  /// <summary>
  /// The versions of the artifacts that the server offers.
  /// </summary>
  public class VersionSummaryDto
  {
    public ArtifactVersionDto Installer { get; set; }

    public ArtifactVersionDto Firmware { get; set; }

    public ArtifactVersionDto Languages { get; set; }

    public ArtifactVersionDto Products { get; set; }
  }

  public class ArtifactVersionDto
  {
    public string Value { get; set; }
  }
}
