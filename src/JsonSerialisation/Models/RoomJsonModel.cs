/*
 * Room data with every field, Capacity included, held as text, whereas TdsRoomImportModel holds
 * Capacity as int?.
 */
namespace LISSDataManager1V0.JsonSerialisation.Models
{
    public class RoomJsonModel
    {
        public string RoomId { get; set; }
        public string RoomCode { get; set; }
        public string RoomName { get; set; }
        public string Capacity { get; set; }
    }
}
