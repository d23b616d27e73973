/*
 * Gathers what one sync produced: four totals by status and one result list per model type.
 * Program reads the totals and the fit test list through WebApiService.LastSyncResult.
 */
using System;
using System.Collections.Generic;

namespace EARfit5.Models
{
  /// <summary>
  /// The outcome of a synchronization: the counts of each status and one result per item.
  /// </summary>
  public class SyncResult
  {
    public int ConflictedCount { get; set; }

    public int ErrorsCount { get; set; }

    public int ExternalCount { get; set; }

    public int SucceededCount { get; set; }

    /// <summary>
    /// These lists have no initializer, unlike the lists in Microphone, so they stay null until
    /// assigned; Program reads only FitTestResults and keeps the entries whose Error is set.
    /// </summary>
    public List<SyncMultiStatusResult<Company, Guid>> CompanyResults { get; set; }

    public List<SyncMultiStatusResult<Operator, Guid>> OperatorResults { get; set; }

    public List<SyncMultiStatusResult<Employee, Guid>> EmployeeResults { get; set; }

    public List<SyncMultiStatusResult<Microphone, Guid>> MicrophoneResults { get; set; }

    public List<SyncMultiStatusResult<Speaker, Guid>> SpeakerResults { get; set; }

    public List<SyncMultiStatusResult<Session, Guid>> SessionResults { get; set; }

    public List<SyncMultiStatusResult<FitTest, Guid>> FitTestResults { get; set; }
  }
}
