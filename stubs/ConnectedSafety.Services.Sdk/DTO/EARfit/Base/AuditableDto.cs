// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit.Base
{
  /// <summary>
  /// Audit fields shared by the synchronized transfer objects.
  /// </summary>
  public abstract class AuditableDto<TId> where TId : struct
  {
    public TId Id { get; set; }

    public DateTime ChangeTimestamp { get; set; }

    public Guid ChangeApplicationId { get; set; }

    public bool IsDeleted { get; set; }

    public string Etag { get; set; }
  }
}
