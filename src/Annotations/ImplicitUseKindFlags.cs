using System;

namespace LISSDataManager1V0.Annotations
{
    /// <summary>
    /// Specify what is considered to be used implicitly when marked
    /// with <seealso cref="MeansImplicitUseAttribute"/>
    /// or <seealso cref="UsedImplicitlyAttribute"/>
    /// </summary>
    [Flags]
    public enum ImplicitUseKindFlags
    {
        /// <summary>
        /// Combines bits 1, 2 and 4 to make 7; the InstantiatedNoFixedConstructorSignature bit is
        /// not included.
        /// </summary>
        Default = Access | Assign | InstantiatedWithFixedConstructorSignature,

        /// <summary>
        /// Only entity marked with attribute considered used
        /// </summary>
        Access = 1,
        /// <summary> 
        /// Indicates implicit assignment 
        /// </summary>
        Assign = 2,
        /// <summary>
        /// Indicates implicit instantiation
        /// </summary>
        InstantiatedWithFixedConstructorSignature = 4,
        /// <summary>
        /// Indicates implicit instantiation
        /// </summary>
        InstantiatedNoFixedConstructorSignature = 8
    }
}
