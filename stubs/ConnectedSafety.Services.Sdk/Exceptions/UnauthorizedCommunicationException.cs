// Stand-in for the cloud API's client SDK (ConnectedSafety.Services.Sdk).
using System;

namespace ConnectedSafety.Services.Sdk.Exceptions
{
  /// <summary>
  /// Thrown when the server answers 401 Unauthorized.
  /// </summary>
  public class UnauthorizedCommunicationException : Exception
  {
    public UnauthorizedCommunicationException(string message)
      : base(message)
    {
    }
  }
}
