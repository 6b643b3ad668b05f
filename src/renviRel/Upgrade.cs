/*
 * Downloads a file over HTTP into the run directory in 1 KB chunks and reports only success or
 * failure.
 */
using System.IO;
using System.Net;
using System.Windows.Forms;

namespace renviRel
{
    class Upgrade
    {
        /// <summary>
        /// Static, so every Upgrade instance uses the directory given to the most recently
        /// constructed one.
        /// </summary>
        static string mRunDir;
        public Upgrade(string runDir)
        {
            mRunDir = runDir;
        }

        //下载文件
        public bool downloadFile(string url, string downloadFileName, string saveFileName)
        {
            byte[] bArr = new byte[1024];   //1k的数据缓冲
            // Both paths are joined by plain concatenation, so the base URL and the run directory
            // must already end with their separators.
            string url_string = url + downloadFileName;
            string fileSaveLocation = mRunDir + saveFileName;

            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url_string);
                HttpWebResponse response = (HttpWebResponse)request.GetResponse();
                Stream readStream = response.GetResponseStream();
                // FileMode.Create replaces any existing file of that name.
                Stream writeStream = new FileStream(fileSaveLocation, FileMode.Create);
                int size = readStream.Read(bArr, 0, bArr.Length);
                while (size > 0)
                {
                    // Handles pending window messages between chunks so the UI keeps responding.
                    Application.DoEvents();
                    writeStream.Write(bArr, 0, size);
                    size = readStream.Read(bArr, 0, bArr.Length);
                }
                writeStream.Close();
                readStream.Close();

                return true;
            }
            catch
            {
                return false;
            }
        }
    }
}
