using System;

namespace TelbeLix
{
    /// <summary>
    /// Enumeration of values for Type of Report to be Generated always from Reader
    /// </summary>
    enum AccessReportTrigger : byte
    {
        /// <summary>
        /// Null Enumeration
        /// </summary>
        None = 0,
        /// <summary>
        /// Access report is generated end of every read/write
        /// </summary>
        OnROReport = 1,
        /// <summary>
        /// End of Access spec is reached
        /// </summary>
       
        EndOfAccessSpec = 2,
        
    };
}
