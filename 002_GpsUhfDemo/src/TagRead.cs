/*
 * Plain record of one read tag: two text identifiers, a count and a serial number.
 */
namespace GpsUhfDemo
{
    /// <summary>
    /// 读取到的标签
    /// </summary>
    public class TagRead
    {
        public string Uii { get; set; }
        public string Epc { get; set; }
        public int Count { get; set; }
        public int Serial { get; set; }
    }
}
