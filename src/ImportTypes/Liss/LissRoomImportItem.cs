using LISSDataManager1V0.JsonSerialisation.Models;
using LISSDataManager1V0.XMLSerialisation;

namespace LISSDataManager1V0.ImportTypes.Liss
{
    /// <summary>
    /// One room row in an import grid. Capacity is kept as text, as the server sends it.
    /// </summary>
    public class LissRoomImportItem : LissImportItem
    {
        public LissRoomImportItem()
        {
        }

        /// <summary>
        /// From a row of the server's JSON reply.
        /// </summary>
        public LissRoomImportItem(RoomJsonModel model)
        {
            CopyText(model);
        }

        /// <summary>
        /// From a struct of the server's XML-RPC reply, its members read by name.
        /// </summary>
        public LissRoomImportItem(Struct data)
        {
            CopyText(data.GetMemberText);
        }

        public string RoomId { get; set; }
        public string RoomCode { get; set; }
        public string RoomName { get; set; }
        public string Capacity { get; set; }
    }
}
