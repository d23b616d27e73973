// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class EmployeeDto : AuditableDto<Guid>
  {
    public Guid CompanyGuid { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public decimal ExposureLevel { get; set; }

    public string Number { get; set; }

    public string Section { get; set; }

    public string Function { get; set; }
  }
}
