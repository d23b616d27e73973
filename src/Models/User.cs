using System;
using System.Security;

namespace EARfit5.Models
{
  /// <summary>
  /// The logged-in user of the cloud API.
  /// </summary>
  public class User
  {
    public Guid Id { get; set; }

    public string Username { get; set; }

    public Guid CompanyGuid { get; set; }

    /// <summary>
    /// The token that the cloud API gave at login.
    /// </summary>
    public string Token { get; set; }

    /// <summary>
    /// Kept to log in again when the token expires.
    /// </summary>
    public SecureString Password { get; set; }
  }
}
