/*
 * Holds this component's version, maintenance revision and name as compile-time string constants.
 */
using System;

namespace CymeTix
{
    sealed class ComponentVersioning
    {
        //Product Version
        public const string ComponentVersion = "0082";

        //Revision
        public const string ComponentMaintenanceVersion = "0000";

        //Product Name
        public const string ComponentName = "FactCommon";

        /// <summary>
        /// The private constructor stops the class from being instantiated.
        /// </summary>
        private ComponentVersioning()
        {
        }
    }
}
