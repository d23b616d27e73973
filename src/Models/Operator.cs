/*
 * An operator tied to a company by CompanyGuid, with contact details; Program sets only Id,
 * CompanyGuid and the names, leaving the other strings null and the ids 0.
 */
using System;

namespace EARfit5.Models
{
  public class Operator : BaseTypedModel<Guid>
  {
    public Guid CompanyGuid { get; set; }

    public string LastName { get; set; }

    public string FirstName { get; set; }

    public int CountryID { get; set; }

    public string Company { get; set; }

    public int IndustryID { get; set; }

    public string Address { get; set; }

    public string City { get; set; }

    public string StateProvince { get; set; }

    public string PostalZIP { get; set; }

    public string Email { get; set; }

    public string Telephone { get; set; }

    public string CloudLogin { get; set; }
  }
}
