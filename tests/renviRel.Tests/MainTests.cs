using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace renviRel.Tests
{
    // 运行于 stubs/device.sh 之下：/dev/ttyUSB9 为设备替身，/dev/ttyUSB8 无应答
    public class MainTests : IDisposable
    {
        const string DEVICE_PORT = "/dev/ttyUSB9";
        const string SILENT_PORT = "/dev/ttyUSB8";
        readonly Main mMain = new Main();

        public MainTests()
        {
            mMain.Show();
        }

        public void Dispose()
        {
            if (mMain.UART_IsOpen())
            {
                mMain.btnComOpen.PerformClick();
            }
            mMain.Close();
        }

        T find<T>(string name) where T : Control
        {
            return (T)mMain.Controls.Find(name, true).Single();
        }

        void menu(string text)
        {
            mMain.menuStrip1.Items.Cast<ToolStripItem>().Single(item => item.Text == text).PerformClick();
        }

        void openPort(string port)
        {
            find<ComboBox>("comboBoxCom").SelectedItem = port;
            Assert.Equal(port, find<ComboBox>("comboBoxCom").Text);
            mMain.btnComOpen.PerformClick();
            Assert.Equal("关闭串口", mMain.btnComOpen.Text);
        }

        //升级线程结束后按钮恢复
        TimeSpan writeAndWait()
        {
            Stopwatch watch = Stopwatch.StartNew();
            find<Button>("btnWrite").PerformClick();
            while (!find<Button>("btnWrite").Enabled && watch.Elapsed < TimeSpan.FromSeconds(30))
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.True(find<Button>("btnWrite").Enabled && mMain.btnComOpen.Enabled && mMain.menuStrip1.Enabled);
            return watch.Elapsed;
        }

        //关闭下一个弹出的提示框
        void closeNextMessageBox()
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(form => form.Text == "提示");
                if (box != null)
                {
                    timer.Dispose();
                    box.Close();
                }
            };
            timer.Start();
        }

        [Fact]
        public void Crc16IsCcittFalse()
        {
            Assert.Equal(0x29B1, new Communication().COMMU_Crc16(Encoding.ASCII.GetBytes("_123456789"), 1, 9));
        }

        [Fact]
        public void ProgramTypeIsWrittenAndReadBack()
        {
            openPort(DEVICE_PORT);
            find<RadioButton>("signalAdvanced").Checked = true;
            find<Button>("btnWrite").PerformClick();
            Assert.Equal("写入成功", find<Label>("labelState").Text);

            find<Button>("btnRead").PerformClick();
            Assert.Equal("读取成功", find<Label>("labelState").Text);
            Assert.True(find<RadioButton>("signalAdvanced").Checked);
        }

        [Fact]
        public void MainScreenLinesAreWrittenAndReadBack()
        {
            string[] names = { "uiFirstLine", "uiSecondLine", "uiThirdLine", "uiFourthLine", "uiFifthLine" };
            string[] lines = { "renviRel", "一二三四五六七八九十", "第三行 Line 3", "12345678901234567890", "测量仪" };
            openPort(DEVICE_PORT);
            menu("改主界面");
            for (int i = 0; i < 5; i++)
            {
                find<TextBox>(names[i]).Text = lines[i];
            }
            find<Button>("btnWrite").PerformClick();
            Assert.Equal("写入成功", find<Label>("labelState").Text);
            foreach (string name in names)
            {
                find<TextBox>(name).Text = "";
            }

            find<Button>("btnRead").PerformClick();
            Assert.Equal("读取成功", find<Label>("labelState").Text);
            Assert.Equal(lines, names.Select(name => find<TextBox>(name).Text));
        }

        [Theory]
        [InlineData("升级BOOT", "softFilePath", "boot.bin")]
        [InlineData("烧录字库", "fontFilePath", "font.bin")]
        public void FileArrivesInPackets(string menuText, string pathBox, string deviceFile)
        {
            byte[] image = new byte[1024 * 5 / 2];
            new Random(7).NextBytes(image);
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, image);
            string arrived = Path.Combine(Environment.GetEnvironmentVariable("DEVICE_DIR"), deviceFile);
            File.Delete(arrived);

            openPort(DEVICE_PORT);
            menu(menuText);
            find<TextBox>(pathBox).Text = file + ".missing";    //打不开的文件：提示后按钮恢复
            closeNextMessageBox();
            writeAndWait();
            find<TextBox>(pathBox).Text = file;
            writeAndWait();

            Assert.Equal(image, File.ReadAllBytes(arrived));
        }

        [Fact]
        public void SilentDeviceFailsAndEnablesButtons()
        {
            openPort(SILENT_PORT);
            find<Button>("btnRead").PerformClick();
            Assert.Equal("读取失败", find<Label>("labelState").Text);
            Assert.True(find<Button>("btnRead").Enabled && mMain.btnComOpen.Enabled && mMain.menuStrip1.Enabled);

            menu("升级BOOT");
            string file = Path.GetTempFileName();
            File.WriteAllBytes(file, new byte[4096]);
            find<TextBox>("softFilePath").Text = file;
            Assert.InRange(writeAndWait(), TimeSpan.FromSeconds(2.9), TimeSpan.FromSeconds(10));
        }

        [Fact]
        public void UpgradeFileIsDownloaded()
        {
            byte[] served = Encoding.ASCII.GetBytes("renviRel upgrade");
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            string url = "http://127.0.0.1:" + ((IPEndPoint)free.LocalEndpoint).Port + "/";
            free.Stop();
            HttpListener server = new HttpListener();
            server.Prefixes.Add(url);
            server.Start();
            new Thread(() =>
            {
                for (int request = 0; request < 2; request++)
                {
                    HttpListenerContext context = server.GetContext();
                    if (context.Request.Url.AbsolutePath == "/upgrade.bin")
                    {
                        context.Response.OutputStream.Write(served, 0, served.Length);
                    }
                    else
                    {
                        context.Response.StatusCode = 404;
                    }
                    context.Response.Close();
                }
            }) { IsBackground = true }.Start();

            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(dir);
            Upgrade upgrade = new Upgrade(dir);
            Assert.True(upgrade.downloadFile(url, "upgrade.bin", "upgrade.bin"));
            Assert.Equal(served, File.ReadAllBytes(dir + "upgrade.bin"));
            Assert.False(upgrade.downloadFile(url, "missing.bin", "missing.bin"));
            server.Close();
        }
    }
}
