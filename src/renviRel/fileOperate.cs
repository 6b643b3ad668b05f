using System.IO;

using System.Windows.Forms;

namespace renviRel
{
    /// <summary>
    /// Value type: copies share one FileStream but keep separate offsets and counters.
    /// </summary>
    public struct fileInfo_st
    {
        public packetType_en packetType;    //数据包类型
        public System.IO.FileStream fs;     //文件IO
        public int fileSize;    //文件总长度
        public int offset;      //文件偏移量
        public int curNo;       //当前序号 0-x  1-x  2-x  x-x-END
        public int total;       //包序号总数
        public int failCount;   //失败的次数
    }
}
