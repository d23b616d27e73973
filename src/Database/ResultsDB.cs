using System;
using System.Collections.Generic;
using System.Linq;
using ConnectedSafety.Services.Sdk.DTO.EARfit;
using EARfit5.Models;

namespace EARfit5.Database
{
  /// <summary>
  /// The local results database, held in memory. Every local write gives each row it writes the
  /// next row version, so that a sync sends the rows changed since the last one.
  /// </summary>
  public sealed class ResultsDB
  {
    public static ResultsDB Instance { get; } = new ResultsDB();

    /// <summary>
    /// The rows of each model type by Id, each with its row version.
    /// </summary>
    private readonly Dictionary<Type, Dictionary<Guid, (BaseTypedModel<Guid> Model, ulong RowVersion)>> _tables =
      new Dictionary<Type, Dictionary<Guid, (BaseTypedModel<Guid> Model, ulong RowVersion)>>();
    private readonly object _locker = new object();
    private ulong _nextRowVersion = 1;

    private ResultsDB()
    {
    }

    /// <summary>
    /// The row version that the next local write will give.
    /// </summary>
    internal ulong NextRowVersion
    {
      get { lock (_locker) return _nextRowVersion; }
    }

    /// <summary>
    /// Gets the rows of T whose row version is at least maxSyncedRowVersion and below
    /// activeRowVersion.
    /// </summary>
    public List<T> GetDataForSync<T>(ulong activeRowVersion, ulong maxSyncedRowVersion) where T : BaseTypedModel<Guid>
    {
      lock (_locker)
      {
        return Table<T>().Values.Where(x => x.RowVersion >= maxSyncedRowVersion && x.RowVersion < activeRowVersion)
          .Select(x => (T)x.Model).ToList();
      }
    }

    /// <summary>
    /// Stores what the server returned. A result that carries a model puts it in place of the row
    /// with the result's Id, or adds it; a Succeeded result without a model sets that row's Etag.
    /// These writes keep the row version, so they are not sent again.
    /// </summary>
    public void SyncResultsProcessing<T>(List<SyncMultiStatusResult<T, Guid>> results) where T : BaseTypedModel<Guid>
    {
      lock (_locker)
      {
        var table = Table<T>();

        foreach (var result in results)
        {
          var found = table.TryGetValue(result.Id, out var row);

          if (result.Model != null)
            table[result.Id] = (result.Model, found ? row.RowVersion : 0);
          else if (found && result.Status == SyncStatus.Succeeded)
            row.Model.Etag = result.Etag;
        }
      }
    }

    /// <summary>
    /// Adds the models or replaces the rows with their Ids.
    /// </summary>
    public void BatchModelsUpdate<T>(List<T> models) where T : BaseTypedModel<Guid>
    {
      lock (_locker)
      {
        var table = Table<T>();

        foreach (var model in models)
          table[model.Id] = (model, _nextRowVersion++);
      }
    }

    public void BatchModelsRemove<T>(List<T> models) where T : BaseTypedModel<Guid>
    {
      lock (_locker)
      {
        var table = Table<T>();

        foreach (var model in models)
          table.Remove(model.Id);
      }
    }

    public Company CompanyRowGet(Guid id)
    {
      return RowGet<Company>(id);
    }

    public void CompanyRowUpdate(Company company)
    {
      BatchModelsUpdate(new List<Company>() { company });
    }

    public Microphone GetMicrophoneRow(Guid id)
    {
      return RowGet<Microphone>(id);
    }

    public Microphone GetMicrophoneRowBySerialNumber(string serialNumber)
    {
      return Rows<Microphone>().FirstOrDefault(x => x.MicrophoneSN == serialNumber);
    }

    public Speaker SpeakerRowGetByID(Guid id)
    {
      return RowGet<Speaker>(id);
    }

    public Speaker SpeakerRowGetBySN(string serialNumber)
    {
      return Rows<Speaker>().FirstOrDefault(x => x.SpeakerSN == serialNumber);
    }

    /// <summary>
    /// Gets the sessions that used the microphone on the left or the right side.
    /// </summary>
    public List<Session> SessionsFromMicrophoneSerialNumber(string serialNumber)
    {
      return Rows<Session>().Where(x => x.LeftMicrophoneSerialNumber == serialNumber || x.RightMicrophoneSerialNumber == serialNumber).ToList();
    }

    /// <summary>
    /// Gets the sessions that used the local speaker with this serial number.
    /// </summary>
    public List<Session> SessionsBySpeakerSn(string serialNumber)
    {
      var speaker = SpeakerRowGetBySN(serialNumber);
      return speaker == null ? new List<Session>() : Rows<Session>().Where(x => x.SpeakerID == speaker.Id).ToList();
    }

    public void SessionListUpdate(List<Session> sessions)
    {
      BatchModelsUpdate(sessions);
    }

    private T RowGet<T>(Guid id) where T : BaseTypedModel<Guid>
    {
      lock (_locker)
      {
        return Table<T>().TryGetValue(id, out var row) ? (T)row.Model : null;
      }
    }

    private List<T> Rows<T>() where T : BaseTypedModel<Guid>
    {
      lock (_locker)
      {
        return Table<T>().Values.Select(x => (T)x.Model).ToList();
      }
    }

    private Dictionary<Guid, (BaseTypedModel<Guid> Model, ulong RowVersion)> Table<T>()
    {
      if (!_tables.TryGetValue(typeof(T), out var table))
      {
        table = new Dictionary<Guid, (BaseTypedModel<Guid> Model, ulong RowVersion)>();
        _tables.Add(typeof(T), table);
      }

      return table;
    }
  }
}
