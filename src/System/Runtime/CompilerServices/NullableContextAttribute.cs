using System;

#pragma warning disable

namespace System.Runtime.CompilerServices
{
    /// <summary>
   /// Indicates the default nullable annotation context of the members it is applied to
   /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Method | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false, Inherited = false)]
#if SYSTEM_PRIVATE_CORELIB
    public
#else
    internal
#endif
    sealed class NullableContextAttribute : Attribute
    {
        /// <summary>
        /// Represents the Nullable flag value.
        /// The value is byte to align with the arguments in IL.
        /// </summary>
        public readonly byte Flag;

        public NullableContextAttribute(byte flag)
        {
            Flag = flag;
        }
    }
}
