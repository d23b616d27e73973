// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class FitTestDto : AuditableDto<Guid>
  {
    public Guid CompanyGuid { get; set; }

    public Guid EmployeeId { get; set; }

    public int ResultStatus { get; set; }

    public DateTime VisitDate { get; set; }

    public Guid SessionId { get; set; }

    public double Exposure { get; set; }

    public double MaxAttenuatedExposure { get; set; }

    public double MinAttenuatedExposure { get; set; }

    public bool ShouldBeUsedInAdequacyCalculation { get; set; }

    public long LeftProductId { get; set; }

    public long RightProductId { get; set; }

    public string LeftProductSku { get; set; }

    public string RightProductSku { get; set; }

    public long SizeLeftId { get; set; }

    public long SizeRightId { get; set; }

    public long? RecommendedFilterLeftId { get; set; }

    public long? RecommendedFilterRightId { get; set; }

    public long? SelectedFilterLeftId { get; set; }

    public long? SelectedFilterRightId { get; set; }

    public string VisitNotes { get; set; }

    public int VolumeSpeaker { get; set; }

    public bool WearingOtherPpe { get; set; }

    public bool IsAssigned { get; set; }

    public bool IsBaseline { get; set; }

    public FilteredResultsDto FilteredResults { get; set; }

    public ObDataDto ObData { get; set; }

    public bool Ansi_S12_71 { get; set; }
  }
}
