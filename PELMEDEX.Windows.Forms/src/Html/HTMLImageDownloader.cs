using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Net;

namespace PELMEDEX.Windows.Forms.Html
{
    public class HTMLImageDownloader
    {
        /// <summary>
        /// Downloads an image from the specified URL and returns it as
        /// a bitmap.
        /// </summary>
        public static Bitmap Download(string imageUrl)
        {
            // Returns null when the request fails, the stream is null or the data is not an image;
            // the error only goes to the console.
            Bitmap bmp = null;

            try
            {
                // The allowed security protocols are set process-wide, so every later connection
                // in the process uses them too.
                System.Net.ServicePointManager.SecurityProtocol = PELMEDEX.Security.SslProtocolVersion.GetAllowedSecurityProtocolVersion();
                System.Net.WebClient webClient = new System.Net.WebClient();
                using (System.IO.Stream str = webClient.OpenRead(imageUrl))
                {
                    if (str != null)
                    {
                        // GDI+ reads from the stream for the life of the bitmap, so it gets its own copy.
                        System.IO.MemoryStream ms = new System.IO.MemoryStream();
                        str.CopyTo(ms);
                        ms.Position = 0;
                        bmp = new Bitmap(ms);
                    }
                }
            }

            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
            }

            return bmp;
        }

        public static void SaveImage(string filename, System.Drawing.Imaging.ImageFormat format,
            System.Drawing.Bitmap bitmap)
        {
            // A null bitmap is ignored, so the result of a failed Download can be passed straight
            // in.
            if (bitmap != null)
            {
                bitmap.Save(filename, format);
            }
        }
    }
}
