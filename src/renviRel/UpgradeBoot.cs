/*
 * Lets the user choose a boot program file and sends it to the device over the open serial port in
 * packets of up to 1024 bytes. btnWrite_Click opens the file, resets the shared transfer state in
 * Main's Communication object and starts a background worker. The worker sends one packet per pass
 * and waits for a reply, and it loops while mFileInfo.packetType stays UPGRADE_BOOT. Progress and
 * the final cleanup go back to the UI thread through updateWidget.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Threading;

namespace renviRel
{
    public partial class UpgradeBoot : UserControl
    {
        Main mMainObj;
        Thread mWorkThread = null;

        public UpgradeBoot(Main obj)
        {
            InitializeComponent();
            mMainObj = obj;
        }

        /// <summary>
        /// Also locks Main's menu and port-open button so neither the page nor the serial port can
        /// change while a transfer runs.
        /// </summary>
        private void updateButtonState(bool enable)
        {
            mMainObj.menuStrip1.Enabled = enable;
            mMainObj.btnComOpen.Enabled = enable;

            btnWrite.Enabled = enable;
            btnSelect.Enabled = enable;
            softFilePath.Enabled = enable;
        }

        //选择文件
        private void btnSelect_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();

            openFileDialog.InitialDirectory = System.Environment.CurrentDirectory + "\\";    //注意这里写路径时要用c:\\而不是c:\

            openFileDialog.Filter = "程序文件|*.bin|所有文件|*.*";
            openFileDialog.RestoreDirectory = true;
            openFileDialog.FilterIndex = 1;
            if (openFileDialog.ShowDialog() == DialogResult.OK)
            {
                softFilePath.Text = openFileDialog.FileName;
            }
        }

        private void btnWrite_Click(object sender, EventArgs e)
        {
            if (mMainObj.UART_IsOpen() == false)
            {
                MessageBox.Show("请先打开串口", "提示");
                return;
            }

            updateButtonState(false);

            try
            {
                // File.OpenRead returns a stream or throws, so a bad path lands in the catch,
                // which restores the controls.
                mMainObj.mCommu.mFileInfo.fs = File.OpenRead(softFilePath.Text);   //使用只读方式打开
            }
            catch (Exception)
            {
                MessageBox.Show("打开文件失败", "提示");
                updateButtonState(true);
                return;
            }
            if (mMainObj.mCommu.mFileInfo.fs != null)
            {
                long fileSize;

                fileSize = mMainObj.mCommu.mFileInfo.fs.Length;
                processPercent.Text = "0/" + fileSize.ToString();
                progressBar.Value = 0;
                progressBar.Minimum = 0;
                progressBar.Maximum = (int)fileSize;
            }
            mMainObj.mCommu.mFileInfo.fileSize = (int)mMainObj.mCommu.mFileInfo.fs.Length;
            mMainObj.mCommu.mFileInfo.curNo = 0;
            // Packet count rounds up: 2500 bytes gives (2500 + 1023) / 1024 = 3 packets of 1024,
            // 1024 and 452 bytes, and an empty file gives 0.
            mMainObj.mCommu.mFileInfo.total = (mMainObj.mCommu.mFileInfo.fileSize + Communication.PACKET_DATA_LEN - 1) / Communication.PACKET_DATA_LEN;
            mMainObj.mCommu.mFileInfo.offset = 0;
            mMainObj.mCommu.mFileInfo.failCount = 0;
            // Setting the type last starts the worker's loop condition; any other value stops the
            // loop at its next check.
            mMainObj.mCommu.mFileInfo.packetType = packetType_en.UPGRADE_BOOT;

            processPercent.Text = "0/" + mMainObj.mCommu.mFileInfo.fileSize;
            progressBar.Value = 0;
            progressBar.Minimum = 0;
            progressBar.Maximum = mMainObj.mCommu.mFileInfo.fileSize;

            mWorkThread = new Thread(new ThreadStart(workThread));
            mWorkThread.IsBackground = true;    //设为后台线程
            mWorkThread.Start();
        }

        //更新组件
        private delegate void updateWidgetDelegate(string showStr, bool changeState);
        /// <summary>
        /// From the worker thread it re-posts itself with BeginInvoke, which does not wait, so the
        /// label and bar show offset as it stands when the posted call runs.
        /// </summary>
        private void updateWidget(string showStr, bool changeState)
        {
            if (processPercent.InvokeRequired == false)
            {
                processPercent.Text = mMainObj.mCommu.mFileInfo.offset + "/" + mMainObj.mCommu.mFileInfo.fileSize;
                progressBar.Value = mMainObj.mCommu.mFileInfo.offset;

                // The final call re-enables the controls, marks the transfer idle with TYPE_TOTAL
                // and closes the file stream the worker read from.
                if (changeState == true)
                {
                    updateButtonState(true);
                    mMainObj.mCommu.mFileInfo.packetType = packetType_en.TYPE_TOTAL;
                    mMainObj.mCommu.mFileInfo.fs.Close();
                }
            }
            else
            {
                updateWidgetDelegate u = new updateWidgetDelegate(updateWidget);
                processPercent.BeginInvoke(u, new object[] { showStr, changeState });
            }
        }

        //工作线程
        private void workThread()
        {
            byte[] readBuf = new byte[Communication.PACKET_HEAD_LEN + Communication.PACKET_DATA_LEN + 90];

            //处理
            while (mMainObj.mCommu.mFileInfo.packetType == packetType_en.UPGRADE_BOOT)
            {
                ushort readSize;

                // Seeking to offset on each pass means that after a timeout the same chunk is read
                // and sent again with the same curNo.
                mMainObj.mCommu.mFileInfo.fs.Seek(mMainObj.mCommu.mFileInfo.offset, SeekOrigin.Begin); //定位到上次已经定位的地方
                readSize = (ushort)mMainObj.mCommu.mFileInfo.fs.Read(readBuf, 0, Communication.PACKET_DATA_LEN);
                int packetLen = mMainObj.mCommu.COMMU_BuildReqPacket(packetType_en.UPGRADE_BOOT, mMainObj.mCommu.mFileInfo.curNo, mMainObj.mCommu.mFileInfo.total, readSize, readBuf);
                mMainObj.UART_Write(mMainObj.mCommu.mPacketBuf, packetLen);
                //等待应答
                bool result = mMainObj.UART_WaitSem(1000);
                if (result == true)
                {//应答包内容：COMMON： crc+curNo+type(packetType_en.UPGRADE_BOOT)
                    mMainObj.UART_GetRecvData(ref mMainObj.mCommu.mPacketBuf);
                    packetInfo_st r_result = (packetInfo_st)mMainObj.mCommu.COMMU_BytesToStruct(mMainObj.mCommu.mPacketBuf, typeof(packetInfo_st));

                    // The next packet number follows the number echoed in the reply, while offset
                    // advances by the bytes just sent; with 3 packets, the reply to packet 2 sets
                    // curNo to 3 and ends the loop.
                    mMainObj.mCommu.mFileInfo.curNo = r_result.curNo + 1;
                    mMainObj.mCommu.mFileInfo.offset += readSize;

                    // An empty file still sends one zero-length packet: total is 0, so the first
                    // reply ends the loop.
                    if (mMainObj.mCommu.mFileInfo.curNo >= mMainObj.mCommu.mFileInfo.total)
                    {
                        break;
                    }
                    else
                    {
                        updateWidget("", false);
                    }
                }
                else
                {//等待应答数据失败
                    // failCount is reset only in btnWrite_Click, so three timeouts anywhere in one
                    // transfer stop it.
                    mMainObj.mCommu.mFileInfo.failCount++;
                    if (mMainObj.mCommu.mFileInfo.failCount >= 3)
                    {
                        break;
                    }
                }
            }

            // Runs after success and after the third timeout alike; the same cleanup covers both.
            updateWidget("", true);
        }
    }
}
