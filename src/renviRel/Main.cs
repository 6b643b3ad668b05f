/*
 * A WinForms main window that shows one function panel at a time and owns the serial link those
 * panels share. Opening the port starts a background thread that appends incoming bytes to a
 * shared receive buffer. That thread releases a one-slot semaphore once a whole packet has
 * arrived, meaning the header plus the data length stored in it. Callers send with UART_Write,
 * which first clears the buffer. They then wait with UART_WaitSem and copy the reply out with
 * UART_GetRecvData. The receive buffer object is the lock for all of this shared state.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;

namespace renviRel
{
    public partial class Main : Form
    {
        public Communication mCommu;
        SerialPort mSerialPort;
        /// <summary>
        /// Shared with the receive thread; recvLen counts the valid bytes in recvBuf.
        /// </summary>
        uartInfo_st mUartInfo;
        Thread mRecvThread = null;

        ModifySoft mModifySoft;
        ModifyUI mModifyUI;
        UpgradeBoot mUpgradeBoot;
        UpgradeFont mUpgradeFont;
        UserControl mCurPanel = null;

        public Main()
        {
            InitializeComponent();

            mCommu = new Communication();
            mSerialPort = new SerialPort();
            // The semaphore starts unsignalled and holds at most one count. The buffer is sized
            // for one header plus the largest data part.
            mUartInfo = new uartInfo_st()
            {
                sem = new Semaphore(0, 1),
                recvLen = 0,
                recvBuf = new byte[Communication.PACKET_HEAD_LEN + Communication.PACKET_DATA_LEN]
            };

            mModifySoft = new ModifySoft(this);
            mModifyUI = new ModifyUI(this);
            mUpgradeBoot = new UpgradeBoot(this);
            mUpgradeFont = new UpgradeFont(this);

            // Port names are read only once, at startup.
            comboBoxCom.Items.AddRange(SerialPort.GetPortNames());
            if (comboBoxCom.Items.Count > 0)
            {
                comboBoxCom.SelectedIndex = 0;
            }
            showPanel(mModifySoft);
        }

        //显示功能界面
        private void showPanel(UserControl panel)
        {
            // The panel objects are created once and reused, so each keeps its state when another
            // panel is shown.
            if (mCurPanel != null)
            {
                this.Controls.Remove(mCurPanel);
            }
            panel.Location = new Point(0, 70);
            this.Controls.Add(panel);
            mCurPanel = panel;
        }

        private void menuModifySoft_Click(object sender, EventArgs e)
        {
            showPanel(mModifySoft);
        }

        private void menuModifyUI_Click(object sender, EventArgs e)
        {
            showPanel(mModifyUI);
        }

        private void menuUpgradeBoot_Click(object sender, EventArgs e)
        {
            showPanel(mUpgradeBoot);
        }

        private void menuUpgradeFont_Click(object sender, EventArgs e)
        {
            showPanel(mUpgradeFont);
        }

        //在线升级：下载App.config中的升级文件
        private void menuDownload_Click(object sender, EventArgs e)
        {
            string fileName = ConfigurationManager.AppSettings["upgradeFile"];
            Upgrade upgrade = new Upgrade(AppDomain.CurrentDomain.BaseDirectory);

            // The configured file name is passed for both file name arguments.
            if (upgrade.downloadFile(ConfigurationManager.AppSettings["upgradeUrl"], fileName, fileName))
            {
                MessageBox.Show("下载成功", "提示");
            }
            else
            {
                MessageBox.Show("下载失败", "提示");
            }
        }

        //打开/关闭串口
        private void btnComOpen_Click(object sender, EventArgs e)
        {
            if (mSerialPort.IsOpen)
            {
                // Closing makes the thread's IsOpen loop condition false, so Join returns within
                // about one read timeout.
                mSerialPort.Close();
                mRecvThread.Join();
                btnComOpen.Text = "打开串口";
                return;
            }

            try
            {
                mSerialPort.PortName = comboBoxCom.Text;
                mSerialPort.BaudRate = 115200;
                mSerialPort.DataBits = 8;
                mSerialPort.Parity = Parity.None;
                mSerialPort.StopBits = StopBits.One;
                // When a read times out, it throws, and the receive thread catches that and checks
                // IsOpen again, so closing is noticed within 100 ms.
                mSerialPort.ReadTimeout = 100;
                mSerialPort.Open();
            }
            catch (Exception)
            {
                MessageBox.Show("打开串口失败", "提示");
                return;
            }
            btnComOpen.Text = "关闭串口";

            mRecvThread = new Thread(new ThreadStart(recvThread));
            mRecvThread.IsBackground = true;    //设为后台线程
            mRecvThread.Start();
        }

        //接收线程：收满一个数据包后释放信号量
        private void recvThread()
        {
            byte[] readBuf = new byte[mUartInfo.recvBuf.Length];

            while (mSerialPort.IsOpen)
            {
                int readSize;
                try
                {
                    // Read returns as soon as some bytes are available, so one packet may arrive
                    // over several calls.
                    readSize = mSerialPort.Read(readBuf, 0, readBuf.Length);
                }
                catch (Exception)
                {
                    continue;
                }

                lock (mUartInfo.recvBuf)
                {
                    // Completion is checked before and after appending, so the semaphore is
                    // released only when the packet first becomes complete. Later bytes do not
                    // release it again, and a second Release would exceed the semaphore's maximum
                    // of one.
                    bool done = packetDone();
                    // Bytes beyond the buffer's capacity are dropped.
                    readSize = Math.Min(readSize, mUartInfo.recvBuf.Length - mUartInfo.recvLen);
                    Array.Copy(readBuf, 0, mUartInfo.recvBuf, mUartInfo.recvLen, readSize);
                    mUartInfo.recvLen += readSize;
                    if (!done && packetDone())
                    {
                        mUartInfo.sem.Release();
                    }
                }
            }
        }

        //包头 + 数据长度(第8-9字节，小端)
        private bool packetDone()
        {
            // The first test keeps the length field from being used before the header is in. For
            // example, if bytes 8 and 9 are 0x10 and 0x00, the packet is complete once recvLen
            // reaches PACKET_HEAD_LEN + 16.
            return mUartInfo.recvLen >= Communication.PACKET_HEAD_LEN
                && mUartInfo.recvLen >= Communication.PACKET_HEAD_LEN + (mUartInfo.recvBuf[8] | (mUartInfo.recvBuf[9] << 8));
        }

        public bool UART_IsOpen()
        {
            return mSerialPort.IsOpen;
        }

        //发送前丢弃之前收到的数据
        public void UART_Write(byte[] buf, int len)
        {
            lock (mUartInfo.recvBuf)
            {
                // This drops stale bytes and, without blocking, clears any leftover signal, so the
                // next wait reports only the reply to this write.
                mUartInfo.recvLen = 0;
                mUartInfo.sem.WaitOne(0);
            }
            mSerialPort.Write(buf, 0, len);
        }

        public bool UART_WaitSem(int ms)
        {
            // Returns false if no complete packet arrives within ms milliseconds.
            return mUartInfo.sem.WaitOne(ms);
        }

        public int UART_GetRecvData(ref byte[] buf)
        {
            lock (mUartInfo.recvBuf)
            {
                // The caller's buffer must hold recvLen bytes. After a timed-out wait, this may
                // copy a partial packet.
                Array.Copy(mUartInfo.recvBuf, 0, buf, 0, mUartInfo.recvLen);
                return mUartInfo.recvLen;
            }
        }
    }
}
