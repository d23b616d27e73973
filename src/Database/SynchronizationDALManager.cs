using System;
using System.Collections.Generic;

namespace EARfit5.Database
{
  /// <summary>
  /// Keeps the synchronization state of this installation.
  /// </summary>
  public sealed class SynchronizationDALManager
  {
    public static SynchronizationDALManager Instance { get; } = new SynchronizationDALManager();

    private readonly Dictionary<Guid, ulong> _maxSyncedRowVersions = new Dictionary<Guid, ulong>();

    private SynchronizationDALManager()
    {
    }

    /// <summary>
    /// Identifies this installation to the server.
    /// </summary>
    public Guid ApplicationId { get; } = Guid.NewGuid();

    /// <summary>
    /// The next row version that the results database will give.
    /// </summary>
    public ulong ActiveRowVersion => ResultsDB.Instance.NextRowVersion;

    /// <summary>
    /// Gets the row version up to which the company's rows are synced, 0 until set.
    /// </summary>
    public ulong GetMaxSyncedRowVersion(Guid companyId)
    {
      lock (_maxSyncedRowVersions)
        return _maxSyncedRowVersions.TryGetValue(companyId, out var rowVersion) ? rowVersion : 0;
    }

    public void SetMaxSyncedRowVersion(ulong rowVersion, Guid companyId)
    {
      lock (_maxSyncedRowVersions)
        _maxSyncedRowVersions[companyId] = rowVersion;
    }
  }
}
