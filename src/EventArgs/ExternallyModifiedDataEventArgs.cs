/*
 * Event data that carries the Guid ids of records modified externally.
 */
using System;
using System.Collections.Generic;

namespace EARfit.BusinessServices.EventArgs
{
    public class ExternallyModifiedDataEventArgs : System.EventArgs
    {
        public IReadOnlyCollection<Guid> ModifiedDataIds { get; }

        public ExternallyModifiedDataEventArgs(IReadOnlyCollection<Guid> modifiedDataIds)
        {
            // The collection is stored as passed; null is not rejected.
            ModifiedDataIds = modifiedDataIds;
        }
    }
}
