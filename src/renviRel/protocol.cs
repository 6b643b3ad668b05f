using System;
using System.Runtime.InteropServices;

using System.Windows.Forms;
using System.Threading;
namespace renviRel
{
    public struct uartInfo_st
    {
        public Semaphore sem;
        public int recvLen;
        public byte[] recvBuf;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1)]    //紧入内存
    public struct packetInfo_st
    {
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 crc;	//CRC校验
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 curNo;      //0---n
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 total;    //自述升级文件数量
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 type;     //0-runApp 1-bootLoader 1-font
        [MarshalAs(UnmanagedType.U2)]
        public UInt16 length;   //数据自述长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1024)]
        public byte[] data;
    }
    public enum deviceType_en
    {
        DEV_SIGNAL_BASE,    //单弦机-基本版
        DEV_SIGNAL_STANDARD,    //单弦机-标准版
        DEV_SIGNAL_ADVANCED,    //单弦机-高级版
        DEV_MULTI_STANDARD,     //多弦机-标准版
        DEV_MULTI_ADVANCED,     //多弦机-高级版
        DEV_FACTORY,    //工程机
    }
    public enum packetType_en 
    {
        GET_DEVICE_TYPE,    //获取设备类型
        SET_DEVICE_TYPE,   //设置设备类型
        GET_DESK_STR,   //获取台号
        SET_DESK_STR,   //设置台号
        GET_SENSOR_INFO,   //获取 工步信息
        SET_SENSOR_INFO,    //设置 工步信息
        
        SET_FONT,   //设置 字库
        SET_SOFT,   //设置 软件
        GET_DATA,   //获取 数据
        CLEAN_DATA, //清除 数据
        UPDATE_TIME,    //设置 时间
        GET_SENSOR_F0,    //获取 传感器温度补偿
        SET_SENSOR_F0,  //设置 传感器温度补偿
        CLEAN_SENSOR_F0,    //清除 传感器温度补偿
        UPGRADE_BOOT,   //升级 boot
        ENTER_USB_MODE = 100, //进入USB升级模式
        EXIT_USB_MODE = 101,  //退出USB升级模式
        RD_WR_ZENRELOR = 102,
        WR_CALIB_ZENRELOR = 103,
        TYPE_TOTAL = 104, //总共支持的命令种类
    }
}
