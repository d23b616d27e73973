using ConnectedSafety.Services.Sdk.DTO.EARfit;

namespace EARfit5.Models
{
  /// <summary>
  /// The sync result of one item. Model holds the server's copy when the server's copy wins.
  /// </summary>
  public class SyncMultiStatusResult<TModel, TId> where TId : struct
  {
    public TId Id { get; set; }

    public TModel Model { get; set; }

    public string Etag { get; set; }

    public SyncStatus Status { get; set; }

    public string Error { get; set; }
  }
}
