/*
 * Saves an image posted from a page embedded in a parent window and makes thumbnails of it.
 * btnupload_Click builds a dated folder under /upfile/logo/<type>/ and refuses any path that
 * resolves outside that root. It accepts only listed extensions under about 2 MB and saves the
 * file under a timestamp plus random-number name. It then writes 140px and 400px wide thumbnails
 * with _s and _b suffixes through MakeThumbnail. On success it writes scripts that put the
 * site-relative path into the parent page's hidImgurl field and Image2 source. AddWaterPic and
 * AddWater overlay an image or a text onto a saved picture.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web.Configuration;
using System.Drawing.Drawing2D;

namespace DallaVan.Web.WebPage
{
    public partial class upload_pic : System.Web.UI.Page
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }
        protected void btnupload_Click(object sender, EventArgs e)
        {
            bool fileOK = false;
            // Date parts are not zero padded, so the 5th of March gives a folder path ending in
            // /3/5/.
            int year = DateTime.Now.Year;
            int month = DateTime.Now.Month;
            int day = DateTime.Now.Day;
            // Request["type"] is taken straight from the request, which is why the resolved folder
            // is compared against the logo root below.
            string path = "/upfile/logo/" + Request["type"] + "/" + year + "/" + month + "/" + day + "/";
            // The root is normalised to end in exactly one separator, so the prefix test cannot
            // match a sibling folder such as logo2.
            string root = Path.GetFullPath(Server.MapPath("/upfile/logo/")).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            string physicalPath = Path.GetFullPath(Server.MapPath(path));
            // GetFullPath collapses ".." segments. A type such as "../../x" therefore resolves
            // outside the root, and the upload stops before any folder is created.
            if (!physicalPath.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                lb2.Text = "上传图片失败！";
                return;
            }
            // The folder is created before the file checks, so it exists even when the upload is
            // rejected afterwards.
            if (!Directory.Exists(physicalPath))
            {
                Directory.CreateDirectory(physicalPath);
            }

            // With no file posted, fileOK stays false and the page reports an invalid type.
            if (cstp.HasFile)
            {
                HttpPostedFile file = Request.Files[0];
                // The limit is 2,000,000 bytes. Larger files get an alert that reloads this page,
                // and Response.End stops the handler.
                if (file.ContentLength > 2000000)
                {
                    Response.Write("<script>alert('您上传的图片太大,请修改为小于2000k后重新上传');window.location.href='upload_pic.aspx';</script>");
                    Response.End();
                }
                string fileExtension = Path.GetExtension(cstp.FileName).ToLower();
                // The extension is lowercased before comparison, so "photo.JPG" passes as ".jpg".
                String[] allowedExtensions = {".gif",".png",".bmp",".jpg",".jpeg"};
                for (int i = 0; i < allowedExtensions.Length; i++)
                {
                    if (fileExtension == allowedExtensions[i])
                    {
                        fileOK = true;
                    }
                }
            }

            if (fileOK)
            {
                try
                {
                    //生成４位随机数
                    Random random = new Random();
                    // The upper bound of Next is exclusive, so the code is always four digits from
                    // 1000 to 9998.
                    string randomCode = random.Next(1000, 9999).ToString();
                    // "hh" is the 12-hour clock, so uploads at 02:05 and 14:05 write the same hour
                    // digits "02".
                    string fileUrl = DateTime.Now.ToString("yyyyMMddhhmmss");
                    string fileSource = cstp.FileName;
                    string[] name;
                    name = fileSource.Split('.');
                    int length = name.Length;
                    // The saved extension is the last dot-separated piece with its case kept, for
                    // example "a.b.JPG" gives "JPG", unlike the lowercased check above.
                    string extension = name[length - 1];
                    // Decoding the stream rejects content that is not an image: the exception
                    // lands in the outer catch before anything is saved.
                    System.Drawing.Image img = System.Drawing.Image.FromStream(cstp.PostedFile.InputStream);
                    Bitmap bimp = new Bitmap(img);

                    cstp.SaveAs(physicalPath + fileUrl + randomCode + "." + extension);
                    lb2.Text = "上传图片成功!";
                    string fileUrl_name = path + fileUrl + randomCode + "." + extension;
                    string fileUrl_name_s = path + fileUrl + randomCode + "_s." + extension;
                    string fileUrl_name_b = path + fileUrl + randomCode + "_b." + extension;
                    //生成缩略图
                    try {
                        // Both thumbnails are read back from the saved original with a fixed width
                        // and proportional height. A thumbnail failure is written to the response
                        // but does not stop the parent page from being updated.
                        MakeThumbnail(Server.MapPath(fileUrl_name), Server.MapPath(fileUrl_name_s), 140, 0, "W");
                        MakeThumbnail(Server.MapPath(fileUrl_name), Server.MapPath(fileUrl_name_b), 400, 0, "W");
                    }
                    catch (Exception ex) {
                        Response.Write(ex);
                    }
                    // JavaScriptStringEncode escapes the path so that it fits inside the
                    // single-quoted script literal.
                    Response.Write("<script language='javascript'>window.parent.document.getElementById('hidImgurl').value='" + HttpUtility.JavaScriptStringEncode(fileUrl_name) + "';</script>");
                    Response.Write("<script language='javascript'>window.parent.document.getElementById('Image2').src='" + HttpUtility.JavaScriptStringEncode(fileUrl_name) + "';</script>");

                    hidImgurl.Value = fileUrl_name;
                }
                catch
                {
                    lb2.Text = "上传图片失败！";
                }

            }
            else
            {
                lb2.Text = "上传图片类型不合法";
            }
        }

        #region 缩略图方法//针对生成的图片生成缩略图，并且保存
        /// <summary>
        /// 生成缩略图
        /// </summary>      
        /// <param name="originalImagePath">源图片路径</param>
        /// <param name="thumbnailPath">缩略图路径</param>
        /// <param name="width">宽度</param>
        /// <param name="height">高度</param>
        /// <param name="mode">生成方式： "HW"指定高宽缩放（可能变形） 
        /// "W"指定宽，高按比例
        ///"H"指定高，宽按比例
        ///"Cut"指定高宽缩放（可能不变形）
        /// </param>
        public void MakeThumbnail(string originalImagePath, string thumbnailPath, int width, int height, string mode)
        {
            // Image.FromFile keeps the source file open until it is disposed in the finally block
            // below.
            System.Drawing.Image originalImage = System.Drawing.Image.FromFile(originalImagePath);

            int towidth = width;
            int toheight = height;

            int x = 0;
            int y = 0;
            int ow = originalImage.Width;
            int oh = originalImage.Height;

            // Each mode sets the output size and the source rectangle. "HW" takes both sizes as
            // given. "W" and "H" derive the missing side from the aspect ratio. "Cut" crops a
            // centred region matching the target ratio. The calls in this page use "W", so the
            // height of 0 passed in is replaced.
            switch (mode)
            {
                case "HW"://指定高宽缩放（可能变形）               
                    break;
                case "W"://指定宽，高按比例                   
                    // Integer arithmetic truncates, so a 1200x800 image at width 400 gives a
                    // height of 800*400/1200 = 266.
                    toheight = originalImage.Height * width / originalImage.Width;
                    break;
                case "H"://指定高，宽按比例
                    towidth = originalImage.Width * height / originalImage.Height;
                    break;
                case "Cut"://指定高宽裁减（不变形）                
                    //原图宽高比＞生成缩略图宽高比
                    if ((double)originalImage.Width / (double)originalImage.Height > (double)towidth / (double)toheight)
                    {
                        oh = originalImage.Height;
                        ow = originalImage.Height * towidth / toheight;
                        y = 0;
                        x = (originalImage.Width - ow) / 2;
                        
                    }
                    else
                    {
                        ow = originalImage.Width;
                        // Here height equals toheight, because "Cut" does not change the target
                        // size.
                        oh = originalImage.Width * height / towidth;
                        x = 0;
                        y = (originalImage.Height - oh) / 2;
                    }
                    break;
                default:
                    break;
            }

            //新建一个bmp图片
            System.Drawing.Image bitmap = new System.Drawing.Bitmap(towidth, toheight);

            //新建一个画板
            Graphics g = System.Drawing.Graphics.FromImage(bitmap);

            //设置高质量插值法
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.High;

            //设置高质量,低速度呈现平滑程度
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;

            //清空画布并以透明背景色填充
            g.Clear(Color.Transparent);
            //在指定位置并且按指定大小绘制原图片的指定部分

            g.DrawImage(originalImage, new Rectangle(0, 0, towidth, toheight),
                new Rectangle(x, y, ow, oh),
                GraphicsUnit.Pixel);

            try
            {
                // The output is JPEG whatever the source format was, even though the thumbnail
                // name keeps the original extension.
                bitmap.Save(thumbnailPath, System.Drawing.Imaging.ImageFormat.Jpeg);
 
            }
            catch (Exception e)
            {
                throw e;
            }
            finally
            {    
                // Disposing the source releases the file lock that FromFile holds, so the original
                // can be moved or deleted afterwards.
                originalImage.Dispose();
                bitmap.Dispose();
                g.Dispose();
            }
        }
        #endregion

        /// <summary>
        /// 生成水印
        /// </summary>
        /// <param name="Path">源服务器图片路径</param>
        /// <param name="Path_syp">处理后的图片路径</param>
        /// <param name="Path_sypf">水印图片路径</param>
        public void AddWaterPic(string Path, string Path_syp, string Path_sypf)
        {
            // Draws the overlay image at its own size in the bottom-right corner, saves the result
            // to Path_syp and then deletes the source. Path_syp must differ from Path, because the
            // source is still open while saving and the delete would remove the result.
            System.Drawing.Image image = System.Drawing.Image.FromFile(Path);

            System.Drawing.Image copyImage = System.Drawing.Image.FromFile(Path_sypf);

            Graphics g = Graphics.FromImage(image);

            g.DrawImage(copyImage, new Rectangle(image.Width - copyImage.Width, image.Height - copyImage.Height, copyImage.Width, copyImage.Height), 0, 0, copyImage.Width, copyImage.Height, GraphicsUnit.Pixel);

            g.Dispose();
            image.Save(Path_syp);

            image.Dispose();
            File.Delete(Path);//删除原图
        }

        /// <summary>
        /// 生成水印
        /// </summary>
        /// <param name="Path"></param>
        /// <param name="Path_sy"></param>
        protected void AddWater(string Path, string Path_sy)
        {
            // Draws addText in 60pt green Verdana at offset (35,35) and saves to Path_sy. As
            // FromFile keeps Path open until Dispose, Path_sy must be another file.
            string addText = "photos.example";
            System.Drawing.Image image = System.Drawing.Image.FromFile(Path);
            Graphics g = System.Drawing.Graphics.FromImage(image);
            g.DrawImage(image, 0, 0, image.Width, image.Height);
            System.Drawing.Font f = new System.Drawing.Font("Verdana", 60);
            System.Drawing.Brush b = new System.Drawing.SolidBrush(System.Drawing.Color.Green);
            g.DrawString(addText, f, b, 35, 35);
            g.Dispose();
            image.Save(Path_sy);
            image.Dispose();
        }
    }
}
