/*
 * Holds an array of T under result, the member a JSON-RPC reply returns.
 */
namespace LISSDataManager1V0.JsonSerialisation.Models
{
    public class ListModel<T>
    {
        public T[] result { get; set; }
    }
}
