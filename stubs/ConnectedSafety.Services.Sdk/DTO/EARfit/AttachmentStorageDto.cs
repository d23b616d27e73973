// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class AttachmentStorageDto
  {
    public string FileName { get; set; }

    public string MediaType { get; set; }

    public byte[] AttachmentBytes { get; set; }
  }
}
