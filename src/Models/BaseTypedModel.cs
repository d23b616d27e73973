using System;

namespace EARfit5.Models
{
  /// <summary>
  /// Audit fields shared by the synchronized models.
  /// </summary>
  public abstract class BaseTypedModel<TId> where TId : struct
  {
    public TId Id { get; set; }

    public DateTime DateLastUpdated { get; set; }

    /// <summary>
    /// The application that last changed the record.
    /// </summary>
    public Guid ApplicationId { get; set; }

    public bool Deleted { get; set; }

    /// <summary>
    /// The version tag that the server gave the record when it was last synced.
    /// </summary>
    public string Etag { get; set; }

    public void SetDateLastUpdatedToCurrentTime()
    {
      DateLastUpdated = DateTime.UtcNow;
    }
  }
}
