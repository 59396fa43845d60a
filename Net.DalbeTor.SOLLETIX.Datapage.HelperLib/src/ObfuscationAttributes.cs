using System;

namespace Net.DalbeTor.SOLLETIX.Datapage.HelperLib
{
    /// <summary>
    /// This attribute is used to mark a method whose exception should be reported as MMSL-8888.  
    /// This should be done to mask internal errors from the customer.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class ReportExceptionAttribute : Attribute
    {
        /// <summary>
        /// Marker with no state. AttributeUsage allows it on methods only.
        /// </summary>
        public ReportExceptionAttribute()
        {
        }
    }

    /// <summary>
    /// A method marked with this attribute will be ignored by code coverage testing.
    /// </summary>
    /// <remarks>
    /// This is used to mark flow control obfuscation code.
    /// </remarks>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct
         | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class ObfuscateControlFlowAttribute : Attribute
    {
        /// <summary>
        /// Marker with no state. It may go on classes, structs, constructors and methods, but not
        /// on properties or fields.
        /// </summary>
        public ObfuscateControlFlowAttribute()
        {
        }
    }

    /// <summary>
    /// This attribute can be used to disable control flow obfuscation for a class or member.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct
         | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class DoNotObfuscateControlFlowAttribute : Attribute
    {
        /// <summary>
        /// Same targets as the attribute above. Nothing here stops both from being applied to one
        /// member.
        /// </summary>
        public DoNotObfuscateControlFlowAttribute()
        {
        }
    }

    /// <summary>
    /// This attribute is used to enable encoding of string literals.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct
         | AttributeTargets.Constructor | AttributeTargets.Method)]
    public sealed class EncodeStringsAttribute : Attribute
    {
        /// <summary>
        /// Marker with no state, with the same four targets as the two attributes above.
        /// </summary>
        public EncodeStringsAttribute()
        {
        }
    }

    /// <summary>
    /// This attribute can be used to exclude a type from obfuscation.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum)]
    public sealed class DoNotObfuscateAttribute : Attribute
    {
    }
}
