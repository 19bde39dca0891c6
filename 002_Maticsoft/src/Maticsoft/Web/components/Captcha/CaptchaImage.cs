using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Maticsoft.Web.components.Captcha
{
    /// <summary>
    /// 验证码图片 (/ajax/captcha.aspx): 生成 4 位验证码存入 Session["checkcode"], 输出 PNG.
    /// ajax/sms.aspx 的订阅/退订用它核对用户输入的 verifycode.
    /// </summary>
    public class CaptchaImage : System.Web.UI.Page
    {
        /// <summary>
        /// 验证码字符 (不用易混的 0 O 1 I)
        /// </summary>
        public const string Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            Random random = new Random();
            string code = string.Empty;
            for (int i = 0; i < 4; i++)
            {
                code += Chars[random.Next(Chars.Length)];
            }
            Session["checkcode"] = code;

            using (Bitmap image = new Bitmap(90, 30))
            using (Graphics g = Graphics.FromImage(image))
            using (Font font = new Font(FontFamily.GenericSansSerif, 16, FontStyle.Bold, GraphicsUnit.Pixel))
            using (MemoryStream ms = new MemoryStream())
            {
                g.Clear(Color.White);
                //干扰线
                using (Pen pen = new Pen(Color.FromArgb(200, 200, 200)))
                {
                    for (int i = 0; i < 6; i++)
                    {
                        g.DrawLine(pen, random.Next(90), random.Next(30), random.Next(90), random.Next(30));
                    }
                }
                for (int i = 0; i < code.Length; i++)
                {
                    g.DrawString(code[i].ToString(), font, Brushes.Black, 5 + i * 20, 3);
                }
                image.Save(ms, ImageFormat.Png);
                Response.ClearContent();
                Response.ContentType = "image/png";
                Response.Cache.SetNoStore();
                Response.BinaryWrite(ms.ToArray());
                Response.End();
            }
        }
    }
}
