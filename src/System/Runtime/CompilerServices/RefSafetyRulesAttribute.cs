using System;

#pragma warning disable

namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// Indicates which version of C#'s ref safety rules the module was compiled with.
    /// </summary>
    [AttributeUsage(AttributeTargets.Module,
                    AllowMultiple = false, Inherited = false)]
    internal sealed class RefSafetyRulesAttribute : Attribute
    {
        /// <summary>
        /// version of the ref safety rules.
        /// </summary>
        public readonly int Version;

        /// <summary>
        /// Constructor.
        /// </summary>
        public RefSafetyRulesAttribute(int version)
        {
            // Stores the ref safety rules version given to the attribute; it is read-only after
            // construction, and the attribute applies only to modules, once each.
            this.Version = version;
        }
    }
}
