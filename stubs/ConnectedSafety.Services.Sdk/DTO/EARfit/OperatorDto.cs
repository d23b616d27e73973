// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk): a transfer object as the
// library maps it.
using System;
using ConnectedSafety.Services.Sdk.DTO.EARfit.Base;

namespace ConnectedSafety.Services.Sdk.DTO.EARfit
{
  public class OperatorDto : AuditableDto<Guid>
  {
    public Guid CompanyGuid { get; set; }

    public string LastName { get; set; }

    public string FirstName { get; set; }

    public int CountryId { get; set; }

    public string CompanyName { get; set; }

    public int IndustryId { get; set; }

    public string Address { get; set; }

    public string City { get; set; }

    public string StateProvince { get; set; }

    public string PostalCode { get; set; }

    public string Email { get; set; }

    public string PhoneNumber { get; set; }

    public string CloudLogin { get; set; }
  }
}
