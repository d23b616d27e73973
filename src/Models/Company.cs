using System;

namespace EARfit5.Models
{
  public class Company : BaseTypedModel<Guid>
  {
    public Guid? ParentCompanyId { get; set; }

    /// <summary>
    /// The cloud URL of the logo, or "Logo_Deleted" when the logo was removed locally and the
    /// cloud copy is still to be deleted.
    /// </summary>
    public string LogoUrl { get; set; }

    public string Name { get; set; }

    public string Address { get; set; }

    public string City { get; set; }

    /// <summary>
    /// ISO 3166-1 numeric code.
    /// </summary>
    public int CountryID { get; set; }

    public string StateProvince { get; set; }

    public string PostalZIP { get; set; }

    public string EmployeeFunctionLabel { get; set; }

    public string EmployeeIDLabel { get; set; }

    public string EmployeeSectionLabel { get; set; }

    public double MaxAttenuatedExposure { get; set; }
  }
}
