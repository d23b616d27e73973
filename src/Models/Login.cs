/*
 * Holds the user name and password that LoginAsync takes; the password is a SecureString, not a
 * plain string.
 */
using System.Security;

namespace EARfit5.Models
{
  public class Login
  {
    public string Username { get; set; }

    public SecureString Password { get; set; }
  }
}
