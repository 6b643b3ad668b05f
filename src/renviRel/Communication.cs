/*
 * Builds framed request packets for the serial link and converts between marshalled structs and
 * byte arrays. Every COMMU_BuildReqPacket call refills the single mPacket and the reusable
 * mPacketBuf, so a caller must send mPacketBuf before the next build overwrites it. mFileInfo
 * holds the transfer state that the upgrade controls share between the UI thread and their worker
 * threads.
 */
using System;
using System.Runtime.InteropServices;

namespace renviRel
{
    public class Communication
    {
        public const int PACKET_HEAD_LEN = 10;
        public const int PACKET_DATA_LEN = 1024;
        public packetInfo_st mPacket;
        public byte[] mPacketBuf;
        public fileInfo_st mFileInfo;

        public Communication()
        {
            mPacket = new packetInfo_st()
            {
                data = new byte[PACKET_DATA_LEN]
            };
            mPacketBuf = new byte[PACKET_HEAD_LEN + PACKET_DATA_LEN];
            // TYPE_TOTAL marks that no transfer is running; the upgrade controls set it back to
            // this value when they finish.
            mFileInfo = new fileInfo_st()
            {
                packetType = packetType_en.TYPE_TOTAL
            };
        }

        //******************************************************************//
        public ushort COMMU_Crc16(byte[] pBuf, int startPos, int size)
        {
            ushort crc;
            int i = startPos;

            // Table-free CRC-16 starting from 0xFFFF that folds in one byte per pass; a size of 0
            // returns 0xFFFF.
            crc = 0xffff;
            while (size-- > 0)
            {
                crc = (ushort)((crc >> 8) | (crc << 8));
                crc ^= pBuf[i++];
                crc = (ushort)(crc ^ ((crc & 0xff) >> 4));
                crc = (ushort)(crc ^ (crc << 12));
                crc = (ushort)(crc ^ ((crc & 0xff) << 5));
            }

            return crc;
        }

        /*********************************************************
         * 结构体->字节数组 
        /*********************************************************/
        public int COMMU_StructToBytes(object stObj, ref byte[] bytes)
        {
            // bytes must be at least the struct's marshalled size or the copy fails; the return
            // value is that size, not the packet length.
            int size = Marshal.SizeOf(stObj);
            IntPtr buf = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(stObj, buf, false);
            Marshal.Copy(buf, bytes, 0, size);
            Marshal.FreeHGlobal(buf);

            return size;
        }

        /*******************************************************
         * 字节数组->结构体
        /*******************************************************/
        public object COMMU_BytesToStruct(byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            // A short array gives null instead of a partly filled struct.
            if (size > bytes.Length)
            {
                return null;
            }
            IntPtr stObj = Marshal.AllocHGlobal(size);
            Marshal.Copy(bytes, 0, stObj, size);
            object obj = Marshal.PtrToStructure(stObj, type);
            Marshal.FreeHGlobal(stObj);

            return obj;
        }

        /*******************************************************
         * COMMU_BuildReqPacket:组成数据包
        /*******************************************************/
        public int COMMU_BuildReqPacket(packetType_en packetType, int curNo, int total, UInt16 dataLen, byte[] data)
        {
            int packetLen = 0;

            mPacket.crc = 0;
            mPacket.curNo = (ushort)curNo;
            mPacket.total = (ushort)total;
            mPacket.type = (ushort)packetType;
            mPacket.length = dataLen;
            if (dataLen > 0)
            {
                Array.Copy(data, 0, mPacket.data, 0, dataLen);
            }
            // The first serialization supplies the bytes the CRC is computed over; the second one
            // below writes the computed crc into mPacketBuf.
            COMMU_StructToBytes(mPacket, ref mPacketBuf);

            packetLen = PACKET_HEAD_LEN + mPacket.length;
            // The CRC covers index 2 through the end of the payload: dataLen 100 gives packetLen
            // 110 and 108 summed bytes, and a full 1024-byte chunk gives 1034 and 1032.
            mPacket.crc = COMMU_Crc16(mPacketBuf, 2, packetLen - 2);
            COMMU_StructToBytes(mPacket, ref mPacketBuf);

            return packetLen;
        }
    }
}
