using System;
using System.Drawing.Imaging;

using Symbol.Drawing;

using System.Resources;

namespace Symbol.Generic
{
    /// <summary>
    /// Controller base class.
    /// </summary>
    public abstract class Controller : API, IDisposable
    {
        /// <summary>
        /// <see cref="Device"/> object on which the Controller initializes.
        /// </summary>
        protected internal Device m_Device;

        /// <summary>
        /// Initializes a new instance of the <see cref="Controller"/> class.
        /// </summary>
        /// <param name="Device">Device instance.</param>
        public Controller(Device Device)
        {
            // The device is stored as given; no null check is made here.
            m_Device = Device;
        }

        /// <summary>
        /// Required Dispose method.
        /// </summary>
        public abstract void Dispose();

        #region API virtual methods
        /// <summary>
        /// Implementation of the save method used by the Management Console.
        /// </summary>
        /// <param name="bRecurseIntoSubClasses">
        /// Indicator of whether to recurse into subclasses or not to save their properties:
        ///		V		Recurse into sub-classes and save all their data as well.
        ///		F		Do not recurse into sub-classes; just save primitive properties.
        /// </param>
        /// <returns>Returns null for all controllers.</returns>
        protected override object Save(bool bRecurseIntoSubClasses)
        {
            // Controllers keep no snapshot state, so Save yields null whatever the recurse flag.
            return null;
        }

        /// <summary>
        /// Implementation of the restore method used by the Management Console; does nothing for controllers.
        /// </summary>
        /// <param name="SaveInfo">Object containing the saved object information.</param>
        protected override void Restore(object SaveInfo)
        {
        }
        #endregion
    }
}
