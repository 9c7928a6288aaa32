using System;

namespace LISSDataManager1V0.Annotations
{
    /// <summary>
    /// Specify what is considered to be used implicitly when marked
    /// with <seealso cref="MeansImplicitUseAttribute"/> or <seealso cref="UsedImplicitlyAttribute"/>
    /// </summary>
    [Flags]
    public enum ImplicitUseTargetFlags
    {
        /// <summary>
        /// Refers to Itself, so Default equals 1.
        /// </summary>
        Default = Itself,
        /// <summary>
        /// WithMembers combines this bit with Members to make 3.
        /// </summary>
        Itself = 1,
        /// <summary>
        /// Members of entity marked with attribute
        /// </summary>
        Members = 2,
        /// <summary> Entity marked with attribute and all its members </summary>
        WithMembers = Itself | Members
    }
}
