// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class CompanyDto : AuditableDto<Guid>
  {
    public Guid? ParentCompanyId { get; set; }

    public string LogoUrl { get; set; }

    public string Name { get; set; }

    public string Address { get; set; }

    public string City { get; set; }

    /// <summary>
    /// ISO 3166-1 alpha-2 code.
    /// </summary>
    public string CountryCode { get; set; }

    public string StateProvince { get; set; }

    public string PostalCode { get; set; }

    public string EmployeeFunctionLabel { get; set; }

    public string EmployeeIdLabel { get; set; }

    public string EmployeeSectionLabel { get; set; }

    public decimal ExposureLimit { get; set; }
  }
}
