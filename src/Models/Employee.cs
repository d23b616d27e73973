/*
 * An employee of one company, keyed by a Guid through BaseTypedModel<Guid>; Program sets Exposure
 * to values such as 91 and 87.
 */
using System;

namespace EARfit5.Models
{
  public class Employee : BaseTypedModel<Guid>
  {
    public Guid CompanyGuid { get; set; }

    public string FirstName { get; set; }

    public string LastName { get; set; }

    public double Exposure { get; set; }

    public string Number { get; set; }

    public string Section { get; set; }

    public string Function { get; set; }
  }
}
