/*
 * Lets the user read and set the device's program type over the serial link owned by the shared
 * Main object. Read sends a GET_DEVICE_TYPE request, and Write sends a SET_DEVICE_TYPE request
 * carrying one type byte. Both build the packet into mCommu.mPacketBuf, send it, wait for a reply
 * and hand that same buffer to handleRecvPacket, which checks the radio button matching the
 * reply's first data byte. While a request is pending, the buttons, Main's menu and its port
 * button are disabled, so only one exchange runs at a time.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace renviRel
{
    public class ModifySoft : UserControl
    {
        /// <summary>
        /// Shared main window: supplies the serial port calls, the packet builder mCommu and the
        /// controls that are locked during a request.
        /// </summary>
        private Main mMainObj;

        private Label label1;
        private RadioButton deviceFactory;
        private RadioButton multiStandard;
        private RadioButton multiBase;
        private Button btnWrite;
        private Button btnRead;
        private Label labelState;
        private RadioButton signalStandard;
        private RadioButton signalBase;
        private RadioButton signalAdvanced;
        private RadioButton multiAdvanced;
        private IContainer components = null;

        // 设计器
        public ModifySoft(Main obj)
        {
            InitializeComponent();
            mMainObj = obj;
        }

        // 按钮状态
        private void updateButtonState(bool enable)
        {
            // Locks or unlocks Main's menu, its port-open button and this control's buttons, so
            // the port can't be changed and another page can't be used while a request waits for
            // its reply.
            mMainObj.menuStrip1.Enabled = enable;
            mMainObj.btnComOpen.Enabled = enable;
            btnRead.Enabled = enable;
            btnWrite.Enabled = enable;
        }

        // 处理返回包
        private void handleRecvPacket(byte[] recvData)
        {
            // 获取字符串结构体
            mMainObj.UART_GetRecvData(ref recvData);
            // The reply is converted into packetInfo_st, and data[0] holds the program type the
            // device reports after either a read or a write.
            packetInfo_st info = (packetInfo_st)mMainObj.mCommu.COMMU_BytesToStruct(recvData, typeof(packetInfo_st));

            // 处于第一个字节为程序类型
            deviceType_en deviceType = (deviceType_en)info.data[0];

            // A value matching no case checks nothing. After a read this leaves every option
            // unchecked, because btnRead_Click clears them first. multiBase has no branch, so a
            // reply never checks it.
            if (deviceType == deviceType_en.DEV_SIGNAL_BASE)
            {
                signalBase.Checked = true;
            }
            else if (deviceType == deviceType_en.DEV_SIGNAL_STANDARD)
            {
                signalStandard.Checked = true;
            }
            else if (deviceType == deviceType_en.DEV_SIGNAL_ADVANCED)
            {
                signalAdvanced.Checked = true;
            }
            else if (deviceType == deviceType_en.DEV_MULTI_STANDARD)
            {
                multiStandard.Checked = true;
            }
            else if (deviceType == deviceType_en.DEV_MULTI_ADVANCED)
            {
                multiAdvanced.Checked = true;
            }
            else if (deviceType == deviceType_en.DEV_FACTORY)
            {
                deviceFactory.Checked = true;
            }
        }

        // 读
        private void btnRead_Click(object sender, EventArgs e)
        {
            // The port is checked before anything is locked, so this early return leaves the
            // controls enabled.
            if (!mMainObj.UART_IsOpen())
            {
                MessageBox.Show("请先打开串口", "提示");
                return;
            }

            // 禁止操作
            updateButtonState(false);

            // 状态
            labelState.Text = "正在读取...";
            labelState.ForeColor = Color.Black;

            // 清空
            signalBase.Checked = false;
            // Clearing every choice first means a failed or unrecognised reply shows no type
            // rather than the previously shown one.
            signalStandard.Checked = false;
            signalAdvanced.Checked = false;
            multiBase.Checked = false;
            multiStandard.Checked = false;
            multiAdvanced.Checked = false;
            deviceFactory.Checked = false;

            // The request carries no payload (length 0, null data). The builder writes into
            // mCommu.mPacketBuf and returns how many bytes of it to send.
            int packetLen = mMainObj.mCommu.COMMU_BuildReqPacket(packetType_en.GET_DEVICE_TYPE, 0, 0, 0, null);
            mMainObj.UART_Write(mMainObj.mCommu.mPacketBuf, packetLen);

            // A false result is treated as no reply. On true, the reply is parsed from the same
            // shared buffer the request was built in.
            if (mMainObj.UART_WaitSem(1000))
            {
                handleRecvPacket(mMainObj.mCommu.mPacketBuf);

                // 状态
                labelState.Text = "读取成功";
                labelState.ForeColor = Color.LimeGreen;
            }
            else
            {
                // 状态
                labelState.Text = "读取失败";
                labelState.ForeColor = Color.Red;
            }

            // Reached on both outcomes, so the controls are re-enabled after success or failure.
            updateButtonState(true);
        }

        // 写
        private void btnWrite_Click(object sender, EventArgs e)
        {
            // Only byte 0 carries the chosen type, because the request below passes a payload
            // length of 1.
            byte[] deviceType = new byte[2];

            // Radio buttons sharing this parent are mutually exclusive, so at most one branch
            // matches. The hidden multiBase has no branch, so choosing nothing else ends in the
            // prompt below.
            if (signalBase.Checked == true)
            {
                deviceType[0] = (byte)deviceType_en.DEV_SIGNAL_BASE;
            }
            else if (signalStandard.Checked == true)
            {
                deviceType[0] = (byte)deviceType_en.DEV_SIGNAL_STANDARD;
            }
            else if (signalAdvanced.Checked == true)
            {
                deviceType[0] = (byte)deviceType_en.DEV_SIGNAL_ADVANCED;
            }
            else if (multiStandard.Checked == true)
            {
                deviceType[0] = (byte)deviceType_en.DEV_MULTI_STANDARD;
            }
            else if (multiAdvanced.Checked == true)
            {
                deviceType[0] = (byte)deviceType_en.DEV_MULTI_ADVANCED;
            }
            else if (deviceFactory.Checked == true)
            {
                deviceType[0] = (byte)deviceType_en.DEV_FACTORY;
            }

            else
            {
                MessageBox.Show("请选择程序类型", "提示");
                return;
            }

            // The selection is validated before the port, so with nothing chosen the user sees the
            // selection prompt even when the port is closed.
            if (!mMainObj.UART_IsOpen())
            {
                MessageBox.Show("请先打开串口", "提示");
                return;
            }

            // 禁止操作
            updateButtonState(false);

            // 状态
            labelState.Text = "正在写入...";
            labelState.ForeColor = Color.Black;

            int packetLen = mMainObj.mCommu.COMMU_BuildReqPacket(packetType_en.SET_DEVICE_TYPE, 0, 0, 1, deviceType);
            mMainObj.UART_Write(mMainObj.mCommu.mPacketBuf, packetLen);

            if (mMainObj.UART_WaitSem(1000))
            {
                // The reply's first byte re-checks the matching option, showing the type the
                // device reports after the write.
                handleRecvPacket(mMainObj.mCommu.mPacketBuf);

                // 状态
                labelState.Text = "写入成功";
                labelState.ForeColor = Color.LimeGreen;
            }
            else
            {
                // 状态
                labelState.Text = "写入失败";
                labelState.ForeColor = Color.Red;
            }

            updateButtonState(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All seven radio buttons are added to this control as their common parent, which makes
        /// them one exclusive group. multiBase is created hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.multiAdvanced = new RadioButton();
            this.signalAdvanced = new RadioButton();
            this.signalStandard = new RadioButton();
            this.signalBase = new RadioButton();
            this.labelState = new Label();
            this.btnWrite = new Button();
            this.btnRead = new Button();
            this.deviceFactory = new RadioButton();
            this.multiStandard = new RadioButton();
            this.multiBase = new RadioButton();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(286, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(211, 38);
            this.label1.TabIndex = 4;
            this.label1.Text = "改程序类型";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // multiAdvanced
            // 
            this.multiAdvanced.AutoSize = true;
            this.multiAdvanced.BackgroundImageLayout = ImageLayout.Stretch;
            this.multiAdvanced.Location = new Point(401, 120);
            this.multiAdvanced.Name = "multiAdvanced";
            this.multiAdvanced.Size = new Size(117, 24);
            this.multiAdvanced.TabIndex = 17;
            this.multiAdvanced.TabStop = true;
            this.multiAdvanced.Text = "多弦机-高级版";
            this.multiAdvanced.UseVisualStyleBackColor = true;
            // 
            // signalAdvanced
            // 
            this.signalAdvanced.AutoSize = true;
            this.signalAdvanced.BackgroundImageLayout = ImageLayout.Stretch;
            this.signalAdvanced.Location = new Point(280, 150);
            this.signalAdvanced.Name = "signalAdvanced";
            this.signalAdvanced.Size = new Size(117, 24);
            this.signalAdvanced.TabIndex = 16;
            this.signalAdvanced.TabStop = true;
            this.signalAdvanced.Text = "单弦机-高级版";
            this.signalAdvanced.UseVisualStyleBackColor = true;
            // 
            // signalStandard
            // 
            this.signalStandard.AutoSize = true;
            this.signalStandard.BackgroundImageLayout = ImageLayout.Stretch;
            this.signalStandard.Location = new Point(280, 120);
            this.signalStandard.Name = "signalStandard";
            this.signalStandard.Size = new Size(117, 24);
            this.signalStandard.TabIndex = 15;
            this.signalStandard.TabStop = true;
            this.signalStandard.Text = "单弦机-标准版";
            this.signalStandard.UseVisualStyleBackColor = true;
            // 
            // signalBase
            // 
            this.signalBase.AutoSize = true;
            this.signalBase.BackgroundImageLayout = ImageLayout.Stretch;
            this.signalBase.Location = new Point(280, 90);
            this.signalBase.Name = "signalBase";
            this.signalBase.Size = new Size(117, 24);
            this.signalBase.TabIndex = 14;
            this.signalBase.TabStop = true;
            this.signalBase.Text = "单弦机-基本版";
            this.signalBase.UseVisualStyleBackColor = true;
            // 
            // labelState
            // 
            this.labelState.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelState.Location = new Point(301, 196);
            this.labelState.Name = "labelState";
            this.labelState.Size = new Size(196, 34);
            this.labelState.TabIndex = 13;
            this.labelState.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnWrite
            // 
            this.btnWrite.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnWrite.ForeColor = Color.Black;
            this.btnWrite.Location = new Point(422, 244);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new Size(75, 32);
            this.btnWrite.TabIndex = 12;
            this.btnWrite.Text = "写入";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new EventHandler(this.btnWrite_Click);
            // 
            // btnRead
            // 
            this.btnRead.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRead.ForeColor = Color.Black;
            this.btnRead.Location = new Point(301, 244);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(75, 32);
            this.btnRead.TabIndex = 11;
            this.btnRead.Text = "读取";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            // 
            // deviceFactory
            // 
            this.deviceFactory.AutoSize = true;
            this.deviceFactory.BackgroundImageLayout = ImageLayout.Stretch;
            this.deviceFactory.Location = new Point(401, 150);
            this.deviceFactory.Name = "deviceFactory";
            this.deviceFactory.Size = new Size(69, 24);
            this.deviceFactory.TabIndex = 10;
            this.deviceFactory.TabStop = true;
            this.deviceFactory.Text = "工程机";
            this.deviceFactory.UseVisualStyleBackColor = true;
            // 
            // multiStandard
            // 
            this.multiStandard.AutoSize = true;
            this.multiStandard.BackgroundImageLayout = ImageLayout.Stretch;
            this.multiStandard.Location = new Point(401, 90);
            this.multiStandard.Name = "multiStandard";
            this.multiStandard.Size = new Size(117, 24);
            this.multiStandard.TabIndex = 9;
            this.multiStandard.TabStop = true;
            this.multiStandard.Text = "多弦机-标准版";
            this.multiStandard.UseVisualStyleBackColor = true;
            // 
            // multiBase
            // 
            this.multiBase.AutoSize = true;
            this.multiBase.BackgroundImageLayout = ImageLayout.Stretch;
            this.multiBase.Location = new Point(33, 50);
            this.multiBase.Name = "multiBase";
            this.multiBase.Size = new Size(117, 24);
            this.multiBase.TabIndex = 8;
            this.multiBase.TabStop = true;
            this.multiBase.Text = "多弦机-基本版";
            this.multiBase.UseVisualStyleBackColor = true;
            this.multiBase.Visible = false;
            // 
            // ModifySoft
            // 
            this.AutoScaleDimensions = new SizeF(8F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.multiAdvanced);
            this.Controls.Add(this.signalAdvanced);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.signalStandard);
            this.Controls.Add(this.multiBase);
            this.Controls.Add(this.signalBase);
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.multiStandard);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.deviceFactory);
            this.Controls.Add(this.btnRead);
            this.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "ModifySoft";
            this.Size = new Size(780, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
