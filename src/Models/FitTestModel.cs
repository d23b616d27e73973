/*
 * One fit test of one employee, linked to its company and session by Guid and stored in the local
 * database like the other models. Program fills only the ids, visit date and products, so the
 * remaining values stay at their defaults.
 */
using System;

namespace EARfit5.Models
{
  public class FitTest : BaseTypedModel<Guid>
  {
    public Guid CompanyGuid { get; set; }

    public Guid EmployeeId { get; set; }

    public int ResultStatus { get; set; }

    public DateTime VisitDate { get; set; }

    public Guid SessionID { get; set; }

    public double Exposure { get; set; }

    public double MaxAttenuatedExposure { get; set; }

    public double MinAttenuatedExposure { get; set; }

    public bool ShouldBeUsedInAdequacyCalculation { get; set; }

    public long LeftProductID { get; set; }

    public long RightProductID { get; set; }

    /// <summary>
    /// A fit test whose left or right SKU is empty is not synced.
    /// </summary>
    public string LeftProductSKU { get; set; }

    /// <summary>
    /// Program passes null here for one of its tests, the case the note on LeftProductSKU covers.
    /// </summary>
    public string RightProductSKU { get; set; }

    /// <summary>
    /// Unlike the filter ids below, the size ids are not nullable, so an unset size reads as 0.
    /// </summary>
    public long SizeLeftID { get; set; }

    public long SizeRightID { get; set; }

    /// <summary>
    /// The four filter ids are nullable, so null can mark a filter that was never chosen, as
    /// distinct from an id of 0.
    /// </summary>
    public long? RecommendedFilterLeftID { get; set; }

    public long? RecommendedFilterRightID { get; set; }

    public long? SelectedFilterLeftID { get; set; }

    public long? SelectedFilterRightID { get; set; }

    public string VisitNotes { get; set; }

    public int VolumeSpeaker { get; set; }

    public bool WearingOtherPPE { get; set; }

    public bool IsAssigned { get; set; }

    public bool IsBaseline { get; set; }

    /// <summary>
    /// Both result objects have no initializer, so they are null until assigned; Program never sets
    /// them.
    /// </summary>
    public FilteredResults FilteredResults { get; set; }

    public OB_Data OB_Data { get; set; }

    public bool Ansi_S12_71 { get; set; }
  }
}
