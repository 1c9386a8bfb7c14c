using System;
using System.Linq;

namespace GalleNor {
    /// <summary>
    /// The switches of the command line.
    /// </summary>
    public class Parameters {
        public bool StartAlvavexInvoice { get; }

        public Parameters(string[] args) {
            StartAlvavexInvoice = args.Any(arg => string.Equals(arg, "/StartAlvavexInvoice", StringComparison.OrdinalIgnoreCase));
        }
    }
}
