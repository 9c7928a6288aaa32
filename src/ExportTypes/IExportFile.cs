/*
 * Requires each implementer to build one Value for a method-call parameter.
 */
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ExportTypes
{
    public interface IExportFile
    {
        Value BuildMethodCallParam();
    }
}
