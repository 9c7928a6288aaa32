/*
 * Uses reflection to check whether an object's runtime type has a public property with exactly
 * this name, matched case-sensitively.
 */
using System.Linq;

namespace LISSDataManager1V0.Utilities
{
    public static class DynamicObjectUtils
    {
        public static bool PropertyExists(this object obj, string propertyName)
        {
            return obj.GetType().GetProperties().Any(prop => prop.Name.Equals(propertyName));
        }
    }
}
