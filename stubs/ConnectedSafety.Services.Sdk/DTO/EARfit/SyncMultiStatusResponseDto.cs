// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  /// <summary>
  /// The result for one item of a sync request. ContractDto carries the server's copy when the
  /// server's copy wins.
  /// </summary>
  public class SyncMultiStatusResponseDto<TDto, TId> where TId : struct
  {
    public TId Id { get; set; }

    public string Etag { get; set; }

    public SyncStatus Status { get; set; }

    public string Error { get; set; }

    public TDto ContractDto { get; set; }
  }

  public enum SyncStatus
  {
    Succeeded,
    Conflicted,
    External,
    BadPayload
  }
}
