#pragma warning disable 1591
using System;

namespace AlraLio.Utility.Application
{
    /// <summary>
    /// Attribute to hold the EApplicationType information of an assembly
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public class ApplicationTypeAttribute : Attribute
    {
        /// <summary>
        /// Allowed only on assemblies, and with AllowMultiple left at its default of false, an
        /// assembly carries at most one; the value never changes after construction.
        /// </summary>
        private readonly EApplicationType _applicationType;

        /// <summary>
        /// Create the attribute with the given EApplicationType
        /// </summary>
        /// <param name="applicationType">The application type</param>
        public ApplicationTypeAttribute(EApplicationType applicationType)
        {
            _applicationType = applicationType;
        }

        /// <summary>
        /// Get the EApplicationType held by the attribute
        /// </summary>
        public EApplicationType ApplicationType
        {
            get { return _applicationType; }
        }
    }
}
#pragma warning restore 1591
