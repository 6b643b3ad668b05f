/*
 * Lets the user read and edit the five text lines of the device's main screen over the serial link
 * owned by the shared Main object. Each line occupies a fixed 20-byte GB2312 slot, and the five
 * slots travel back to back as one 100-byte block. Key presses are limited so a line never encodes
 * to more than 20 bytes. Write packs the boxes into the block and sends SET_DESK_STR, and Read
 * sends GET_DESK_STR. Both decode the reply's data back into the boxes through updateDeskStr, and
 * the buttons and Main's menu and port button stay disabled while a reply is awaited.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace renviRel
{
    public class ModifyUI : UserControl
    {
        /// <summary>
        /// Shared main window: provides the serial port calls, the packet builder mCommu and the
        /// controls that are locked during a request.
        /// </summary>
        private Main mMainObj;

        // 主界面参数
        private const int GLB_DESK_STR_LINE = 5;
        /// <summary>
        /// The slot size is counted in GB2312 bytes, not characters. GLB_DESK_STR_LINE *
        /// GLB_DESK_STR_LEN = 100 is the payload length sent on a write.
        /// </summary>
        private const int GLB_DESK_STR_LEN = 20;

        // 主界面内存空间
        private byte[] mLine1 = new byte[GLB_DESK_STR_LEN];
        private byte[] mLine2 = new byte[GLB_DESK_STR_LEN];
        private byte[] mLine3 = new byte[GLB_DESK_STR_LEN];
        private byte[] mLine4 = new byte[GLB_DESK_STR_LEN];
        private byte[] mLine5 = new byte[GLB_DESK_STR_LEN];

        private Label label1;
        private Button btnRead;
        private Button btnWrite;
        private Label label3;
        private TextBox uiFirstLine;
        private Label label2;
        private TextBox uiSecondLine;
        private Label label4;
        private TextBox uiThirdLine;
        private Label label6;
        private TextBox uiFourthLine;
        private Label label5;
        private TextBox uiFifthLine;
        private Label labelState;
        private IContainer components = null;

        // 设计器
        public ModifyUI(Main obj)
        {
            InitializeComponent();
            mMainObj = obj;
        }

        // 按钮状态
        private void updateButtonState(bool enable)
        {
            // Disables Main's menu and port button together with Read and Write, so no second
            // request or port change can start while one is pending.
            mMainObj.menuStrip1.Enabled = enable;
            mMainObj.btnComOpen.Enabled = enable;
            btnRead.Enabled = enable;
            btnWrite.Enabled = enable;
        }

        // 文本编辑按键检测
        private void uiEdit_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox edit = (TextBox)sender;

            // 删除键返回
            if (char.IsControl(e.KeyChar))
            {
                // Backspace and other control keys always pass, so a full line can still be
                // shortened.
                return;
            }

            // 计算写入字符串长度
            int str_len = Encoding.GetEncoding("GB2312").GetByteCount(edit.Text);

            // 计算输入字符串长度
            int key_len = Encoding.GetEncoding("GB2312").GetByteCount(e.KeyChar.ToString());

            // 限制长度
            if ((str_len + key_len) > GLB_DESK_STR_LEN)
            {
                // Example: a line holding 19 ASCII bytes accepts one more ASCII character
                // (19+1=20) but rejects a Chinese character, which takes 2 bytes in GB2312
                // (19+2=21). Marking the key as handled drops it before it reaches the box.
                e.Handled = true;
            }
        }

        // 解析主界面字符串并更新
        private void updateDeskStr(byte[] deskStr)
        {
            // The order of the boxes fixes which 20-byte slot each line maps to; btnRead_Click and
            // btnWrite_Click use the same order.
            TextBox[] ui = { uiFirstLine, uiSecondLine, uiThirdLine, uiFourthLine, uiFifthLine };

            // Slot start offset. The loop visits 0, 20, 40, 60 and 80, so deskStr must hold at
            // least 100 bytes.
            int offset = 0;
            byte[] buf = new byte[GLB_DESK_STR_LEN];

            // 变量数组解析
            for (int index = 0; index < GLB_DESK_STR_LINE; index++)
            {
                // 字符串从数组截取
                Array.Copy(deskStr, offset, buf, 0, GLB_DESK_STR_LEN);
                // buf is reused, and each pass overwrites all 20 bytes, so nothing from the
                // previous line carries into the next. The whole slot is decoded, including any
                // bytes after the text.
                offset += GLB_DESK_STR_LEN;

                // 更新
                ui[index].Text = Encoding.GetEncoding("GB2312").GetString(buf);
            }
        }

        // 读
        private void btnRead_Click(object sender, EventArgs e)
        {
            TextBox[] ui = { uiFirstLine, uiSecondLine, uiThirdLine, uiFourthLine, uiFifthLine };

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
            for (int index = 0; index < GLB_DESK_STR_LINE; index++)
            {
                // The boxes are emptied first, so a failed read shows nothing instead of stale
                // text.
                ui[index].Text = "";
            }

            // Empty request: the builder fills mCommu.mPacketBuf and returns the byte count to
            // send.
            int packetLen = mMainObj.mCommu.COMMU_BuildReqPacket(packetType_en.GET_DESK_STR, 0, 0, 0, null);
            mMainObj.UART_Write(mMainObj.mCommu.mPacketBuf, packetLen);

            if (mMainObj.UART_WaitSem(1000))
            {
                // The shared buffer is passed by ref to UART_GetRecvData and then converted to
                // packetInfo_st, whose data field holds the five slots.
                mMainObj.UART_GetRecvData(ref mMainObj.mCommu.mPacketBuf);
                packetInfo_st info = (packetInfo_st)mMainObj.mCommu.COMMU_BytesToStruct(mMainObj.mCommu.mPacketBuf, typeof(packetInfo_st));

                // 解析并更新
                updateDeskStr(info.data);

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

            updateButtonState(true);
        }

        // 写
        private void btnWrite_Click(object sender, EventArgs e)
        {
            TextBox[] ui = { uiFirstLine, uiSecondLine, uiThirdLine, uiFourthLine, uiFifthLine };
            // The buffer starts zeroed, so bytes after a short line's text stay 0. For example,
            // "AB" on line two fills bytes 20 and 21 and leaves 22 to 39 zero. Only the first 100
            // of the 128 bytes are sent.
            byte[] deskStr = new byte[128];

            // 连续数组偏移
            int offset = 0;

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

            // 变量数组解析
            for (int index = 0; index < GLB_DESK_STR_LINE; index++)
            {
                // 字符串拷贝到连续数组
                byte[] buf = Encoding.GetEncoding("GB2312").GetBytes(ui[index].Text);
                // The copy length is the encoded length, which the key-press limit keeps at 20 or
                // less, so a line stays inside its own slot.
                Array.Copy(buf, 0, deskStr, offset, buf.Length);

                // Advances by the full slot size regardless of text length, so line n always
                // starts at byte n*20.
                offset += GLB_DESK_STR_LEN;
            }

            int packetLen = mMainObj.mCommu.COMMU_BuildReqPacket(packetType_en.SET_DESK_STR, 0, 0, GLB_DESK_STR_LINE * GLB_DESK_STR_LEN, deskStr);
            mMainObj.UART_Write(mMainObj.mCommu.mPacketBuf, packetLen);

            if (mMainObj.UART_WaitSem(1000))
            {
                mMainObj.UART_GetRecvData(ref mMainObj.mCommu.mPacketBuf);
                // Decoding the reply's data lets the boxes show what the device reports after the
                // write, rather than what was typed.
                packetInfo_st info = (packetInfo_st)mMainObj.mCommu.COMMU_BytesToStruct(mMainObj.mCommu.mPacketBuf, typeof(packetInfo_st));

                // 解析并更新
                updateDeskStr(info.data);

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

            // Reached on both outcomes, so the controls are re-enabled after success or failure.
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
        /// Each text box caps input at 20 characters through MaxLength and has shortcuts disabled.
        /// The 20-byte GB2312 limit itself comes from uiEdit_KeyPress, which is attached to all
        /// five boxes.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.btnRead = new Button();
            this.btnWrite = new Button();
            this.label3 = new Label();
            this.uiFirstLine = new TextBox();
            this.label2 = new Label();
            this.uiSecondLine = new TextBox();
            this.label4 = new Label();
            this.uiThirdLine = new TextBox();
            this.label6 = new Label();
            this.uiFourthLine = new TextBox();
            this.label5 = new Label();
            this.uiFifthLine = new TextBox();
            this.labelState = new Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new Point(286, 25);
            this.label1.Name = "label1";
            this.label1.Size = new Size(211, 38);
            this.label1.TabIndex = 4;
            this.label1.Text = "改主界面";
            this.label1.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // btnRead
            // 
            this.btnRead.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnRead.ForeColor = Color.Black;
            this.btnRead.Location = new Point(511, 232);
            this.btnRead.Name = "btnRead";
            this.btnRead.Size = new Size(75, 32);
            this.btnRead.TabIndex = 13;
            this.btnRead.Text = "读取";
            this.btnRead.UseVisualStyleBackColor = true;
            this.btnRead.Click += new EventHandler(this.btnRead_Click);
            // 
            // btnWrite
            // 
            this.btnWrite.BackgroundImageLayout = ImageLayout.Stretch;
            this.btnWrite.ForeColor = Color.Black;
            this.btnWrite.Location = new Point(620, 232);
            this.btnWrite.Name = "btnWrite";
            this.btnWrite.Size = new Size(75, 32);
            this.btnWrite.TabIndex = 14;
            this.btnWrite.Text = "写入";
            this.btnWrite.UseVisualStyleBackColor = true;
            this.btnWrite.Click += new EventHandler(this.btnWrite_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Location = new Point(221, 84);
            this.label3.Name = "label3";
            this.label3.Size = new Size(51, 20);
            this.label3.TabIndex = 15;
            this.label3.Text = "第一行";
            // 
            // uiFirstLine
            // 
            this.uiFirstLine.Location = new Point(278, 82);
            this.uiFirstLine.MaxLength = 20;
            this.uiFirstLine.Name = "uiFirstLine";
            this.uiFirstLine.ShortcutsEnabled = false;
            this.uiFirstLine.Size = new Size(186, 26);
            this.uiFirstLine.TabIndex = 16;
            this.uiFirstLine.TextAlign = HorizontalAlignment.Center;
            this.uiFirstLine.KeyPress += new KeyPressEventHandler(this.uiEdit_KeyPress);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Location = new Point(221, 123);
            this.label2.Name = "label2";
            this.label2.Size = new Size(51, 20);
            this.label2.TabIndex = 17;
            this.label2.Text = "第二行";
            // 
            // uiSecondLine
            // 
            this.uiSecondLine.Location = new Point(278, 121);
            this.uiSecondLine.MaxLength = 20;
            this.uiSecondLine.Name = "uiSecondLine";
            this.uiSecondLine.ShortcutsEnabled = false;
            this.uiSecondLine.Size = new Size(186, 26);
            this.uiSecondLine.TabIndex = 18;
            this.uiSecondLine.TextAlign = HorizontalAlignment.Center;
            this.uiSecondLine.KeyPress += new KeyPressEventHandler(this.uiEdit_KeyPress);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Location = new Point(220, 161);
            this.label4.Name = "label4";
            this.label4.Size = new Size(51, 20);
            this.label4.TabIndex = 19;
            this.label4.Text = "第三行";
            // 
            // uiThirdLine
            // 
            this.uiThirdLine.Location = new Point(278, 160);
            this.uiThirdLine.MaxLength = 20;
            this.uiThirdLine.Name = "uiThirdLine";
            this.uiThirdLine.ShortcutsEnabled = false;
            this.uiThirdLine.Size = new Size(186, 26);
            this.uiThirdLine.TabIndex = 20;
            this.uiThirdLine.TextAlign = HorizontalAlignment.Center;
            this.uiThirdLine.KeyPress += new KeyPressEventHandler(this.uiEdit_KeyPress);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Location = new Point(220, 201);
            this.label6.Name = "label6";
            this.label6.Size = new Size(51, 20);
            this.label6.TabIndex = 21;
            this.label6.Text = "第四行";
            // 
            // uiFourthLine
            // 
            this.uiFourthLine.Location = new Point(278, 199);
            this.uiFourthLine.MaxLength = 20;
            this.uiFourthLine.Name = "uiFourthLine";
            this.uiFourthLine.ShortcutsEnabled = false;
            this.uiFourthLine.Size = new Size(186, 26);
            this.uiFourthLine.TabIndex = 22;
            this.uiFourthLine.TextAlign = HorizontalAlignment.Center;
            this.uiFourthLine.KeyPress += new KeyPressEventHandler(this.uiEdit_KeyPress);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Location = new Point(220, 240);
            this.label5.Name = "label5";
            this.label5.Size = new Size(51, 20);
            this.label5.TabIndex = 23;
            this.label5.Text = "第五行";
            // 
            // uiFifthLine
            // 
            this.uiFifthLine.Location = new Point(278, 238);
            this.uiFifthLine.MaxLength = 20;
            this.uiFifthLine.Name = "uiFifthLine";
            this.uiFifthLine.ShortcutsEnabled = false;
            this.uiFifthLine.Size = new Size(186, 26);
            this.uiFifthLine.TabIndex = 24;
            this.uiFifthLine.TextAlign = HorizontalAlignment.Center;
            this.uiFifthLine.KeyPress += new KeyPressEventHandler(this.uiEdit_KeyPress);
            // 
            // labelState
            // 
            this.labelState.Font = new Font("微软雅黑", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(134)));
            this.labelState.Location = new Point(511, 184);
            this.labelState.Name = "labelState";
            this.labelState.Size = new Size(184, 32);
            this.labelState.TabIndex = 47;
            this.labelState.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // ModifyUI
            // 
            this.AutoScaleDimensions = new SizeF(8F, 20F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.labelState);
            this.Controls.Add(this.btnWrite);
            this.Controls.Add(this.btnRead);
            this.Controls.Add(this.uiFifthLine);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.uiSecondLine);
            this.Controls.Add(this.uiFourthLine);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.uiFirstLine);
            this.Controls.Add(this.uiThirdLine);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label4);
            this.Font = new Font("微软雅黑", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.Margin = new Padding(4, 5, 4, 5);
            this.Name = "ModifyUI";
            this.Size = new Size(780, 300);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
