using System.IO;
using System.Text;

namespace LISSDataManager1V0
{
    /// <summary> 
    /// Support the serialising the XML documents in the UTF8 Format 
    /// </summary> 
    public class Utf8StringWriter : StringWriter
    {
        /// <summary>
        /// Reports UTF-8 without a byte-order mark, so XML written through this writer declares
        /// utf-8 instead of utf-16.
        /// </summary>
        public override Encoding Encoding
        {
            get { return new UTF8Encoding(false); }
        }
    }
}
