/*
 * Provides the edit form for a partner record. A GET request with Id loads the record, or an empty
 * model when none matches, and fills the form fields and the city and partner-category dropdowns.
 * A GET request with del, image and a valid token clears one image via UpdateImg and redirects
 * back. The submit handler builds a new Partner from the form, processes up to three image uploads
 * and then adds the record when the id is 0 before updating it. Hidden fields carry the id, the
 * stored password, the user id, the Head value and the existing image paths through the round
 * trip, so unchanged values survive the save.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;


namespace Maticsoft.Web.WebPage
{
    using password;
	public class ShangHu_Bianji : SystemBBasePage
	{
		#region 控件申明
		protected UserControls_HeaderControl HeaderControl1;
		protected Maticsoft.Web.WebPage.UserControls.ShangHu ShangHu1;
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.HtmlControls.HtmlInputText username;
		protected System.Web.UI.HtmlControls.HtmlInputText pwd;
		protected System.Web.UI.HtmlControls.HtmlGenericControl H3_1;
		protected System.Web.UI.WebControls.DropDownList SelectOne;
		protected System.Web.UI.WebControls.DropDownList SelectTwo;
		protected System.Web.UI.HtmlControls.HtmlInputText shangwuxiu;
		protected System.Web.UI.WebControls.FileUpload FileUpload1;
		protected System.Web.UI.HtmlControls.HtmlGenericControl ImageSet;
		protected System.Web.UI.WebControls.FileUpload FileUpload2;
		protected System.Web.UI.HtmlControls.HtmlGenericControl lblImg1;
		protected System.Web.UI.WebControls.FileUpload FileUpload3;
		protected System.Web.UI.HtmlControls.HtmlGenericControl lblImg2;
		protected System.Web.UI.HtmlControls.HtmlInputText shangwuMingcheng;
		protected System.Web.UI.HtmlControls.HtmlInputText homepage;
		protected System.Web.UI.HtmlControls.HtmlInputText contact;
		protected System.Web.UI.HtmlControls.HtmlInputText phone;
		protected System.Web.UI.HtmlControls.HtmlInputText address;
		protected System.Web.UI.HtmlControls.HtmlInputText mobile;
		protected System.Web.UI.HtmlControls.HtmlTextArea location;
		protected System.Web.UI.HtmlControls.HtmlTextArea other;
		protected System.Web.UI.HtmlControls.HtmlInputText bankname;
		protected System.Web.UI.HtmlControls.HtmlInputText bankuser;
		protected System.Web.UI.HtmlControls.HtmlInputText bankno;
		protected System.Web.UI.HtmlControls.HtmlInputHidden Hidden1;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdPwd;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdUID;
		protected System.Web.UI.HtmlControls.HtmlInputHidden hdHead;
		protected System.Web.UI.HtmlControls.HtmlInputSubmit submit;
		protected System.Web.UI.WebControls.HiddenField hfimg1;
		protected System.Web.UI.WebControls.HiddenField hfimg2;
		protected UserControls_FooterControl FooterControl1;
		#endregion

		#region 页面加载
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			//导航栏高亮代码
			HeaderControl1.Select = "shanghu";
			//结束

			if (Request.HttpMethod != "POST")
			{
				// Only non-POST requests load the form, so on submit the posted control values are
				// kept for submit_ServerClick; int.Parse throws on a non-numeric Id.
				if (Request.QueryString["Id"] != null)
				{
					getContent(int.Parse(Request.QueryString["Id"].ToString()));
				}
				// These parameters come from the 删除 links built in getContent; IsToken must pass
				// before UpdateImg runs.
				if (Request.QueryString["del"] != null && Request.QueryString["image"] != null && IsToken)
				{
					int id = int.Parse(Request.QueryString["del"].ToString());
					int image = int.Parse(Request.QueryString["image"].ToString());
					partner.UpdateImg(id, image);
					SetSuccess("删除成功!");
					// QueryString lookups ignore case, so the lowercase id here is still found by
					// Request.QueryString["Id"] on the reloaded page.
					Response.Redirect("ShangHu_Bianji.aspx?id=" + id);
				}
			}
		}
		#endregion
		#region 共有变量

		bool result = false;
		/// <summary>
		/// Filled by getContent and used to populate the form fields.
		/// </summary>
		Model.Partner partnerModel = new Model.Partner();//实例化商户
		BLL.Partner partner = new BLL.Partner();
		BLL.Category category = new BLL.Category();
		Model.Category categorymodel = new Model.Category();
		/// <summary>
		/// Extensions are compared after ToLower, so "photo.JPG" matches ".jpg".
		/// </summary>
		string[] imageTypes = { ".gif", ".png", ".bmp", ".jpg", ".jpeg" };

		#endregion

		#region 根据传回的id填充  修改表单内容
		/// <summary>
		/// 根据传回的id填充  修改表单内容
		/// </summary>
		/// <param name="id">id</param>
		private void getContent(int id)
		{
			//定义变量
			partnerModel = partner.GetModel(id) ?? new Model.Partner();//Id=0: 新建商户
			// Because of the ?? fallback above, an id with no partner still fills the form, using
			// the new model's default values.
			if (partnerModel != null)
			{
				// If City_id matches no category, the 全部城市 item (value 0) is preselected;
				// otherwise the matching city item added below is the selected one.
				categorymodel = category.GetModel(partnerModel.City_id);
				if (categorymodel == null)
				{
					ListItem allCitiesItem = new ListItem();
					allCitiesItem.Value = "0";
					allCitiesItem.Text = "全部城市";
					allCitiesItem.Selected = true;

					this.SelectOne.Items.Add(allCitiesItem);
				}
				else
				{
					ListItem allCitiesItem = new ListItem();
					allCitiesItem.Value = "0";
					allCitiesItem.Text = "全部城市";
					this.SelectOne.Items.Add(allCitiesItem);
				}

				// Adds one item per Zone='city' category and selects the one whose Id equals the
				// partner's City_id.
				foreach (Model.Category cat in category.GetModelList("Zone='city'"))
				{

					Model.Category model = cat;

					ListItem item = new ListItem();
					if (partnerModel.City_id == model.Id)
					{
						item.Value = model.Id.ToString();
						item.Text = model.Name.ToString();
						item.Selected = true;
					}
					else
					{
						item.Value = model.Id.ToString();
						item.Text = model.Name.ToString();

					}
					this.SelectOne.Items.Add(item);
				}

				//二级联动填充
				ListItem NullItem = new ListItem();
				// The empty value marks "no category"; submit_ServerClick leaves Group_id unset
				// when this item is chosen.
				NullItem.Value = "";
				NullItem.Text = "----选择分类----";
				this.SelectTwo.Items.Add(NullItem);

				// Partner categories come from Zone='partner', with the partner's Group_id
				// preselected.
				foreach (Model.Category cat in category.GetModelList("Zone='partner'"))
				{

					Model.Category model = cat;

					ListItem newitem = new ListItem();
					if (partnerModel.Group_id == model.Id)
					{
						newitem.Value = model.Id.ToString();
						newitem.Text = model.Name;
						newitem.Selected = true;
					}
					else
					{
						newitem.Value = model.Id.ToString();
						newitem.Text = model.Name;
						
					}
					this.SelectTwo.Items.Add(newitem);
				}

			


				SelectOne.DataBind();
				SelectTwo.DataBind();

				// Submit reads the id back from here; 0 makes it call Add before Update.
				Hidden1.Value = partnerModel.Id.ToString();//传回ID
				username.Value = partnerModel.Username;
				shangwuxiu.Value = partnerModel.Open;
				ImageSet.InnerText = partnerModel.Image;

				// hfimg1 keeps the current path for submit when no new file is uploaded; the
				// delete link carries image=1 and the page token that the load-time delete branch
				// checks.
				if (partnerModel.Image1 != "")
				{
					hfimg1.Value = partnerModel.Image1;
					this.lblImg1.InnerHtml = partnerModel.Image1 + "<span>&nbsp;&nbsp;</span><a href='ShangHu_Bianji.aspx?del=" + partnerModel.Id + "&image=1&token=" + Token + "'>删除</a>";
				}
				if (partnerModel.Image2 != "")
				{
					hfimg2.Value = partnerModel.Image2;
					this.lblImg2.InnerHtml = partnerModel.Image2 + "<span>&nbsp;&nbsp;</span><a href='ShangHu_Bianji.aspx?del=" + partnerModel.Id + "&image=2&token=" + Token + "'>删除</a>";
				}
				shangwuMingcheng.Value = partnerModel.Title;
				homepage.Value = partnerModel.Homepage;
				contact.Value = partnerModel.Contact;
				phone.Value = partnerModel.Phone;
				address.Value = partnerModel.Address;
				mobile.Value = partnerModel.Mobile;
				location.Value = partnerModel.Location;
				other.Value = partnerModel.Other;
				bankname.Value = partnerModel.Bank_name;
				bankno.Value = partnerModel.Bank_no;
				bankuser.Value = partnerModel.Bank_user;
				// The stored password value is round-tripped so it can be kept when the password
				// box is left blank.
				hdPwd.Value = partnerModel.Password;
				hdUID.Value = partnerModel.User_id.ToString();
				hdHead.Value = partnerModel.Head.ToString();
			}

		}
		#endregion

		#region 处理POST请求
		protected void submit_ServerClick(object sender, System.EventArgs e)
		{
			//定义一个实体类
			Model.Partner model = new Model.Partner();

			model.Id = int.Parse(Hidden1.Value);

			// 全部城市 has value "0", which is not empty, so choosing it sets City_id to 0.
			if (SelectOne.SelectedItem.Value != "")
			{
				model.City_id = Convert.ToInt32(SelectOne.SelectedItem.Value);
			}
			if (SelectTwo.SelectedItem.Value != "")
			{
				model.Group_id = Convert.ToInt32(SelectTwo.SelectedItem.Value);
			}
			model.Username = username.Value; //登录账户名;

			// A typed password is stored as its MD5 hash; a blank one keeps the earlier stored
			// value from hdPwd unchanged, so it is not hashed a second time.
			if (pwd.Value != "")
			{
				model.Password = PassWord.MD5(pwd.Value);
			}
			else
			{
				model.Password = hdPwd.Value;//密码 md5加密;
			}
			
			// Stored upper-cased, for example "y" becomes "Y"; an empty box stores "N".
			if (shangwuxiu.Value != string.Empty)
				model.Open = shangwuxiu.Value.ToUpper(); //是否已开通商务通
			else
				model.Open = "N";

			model.Title = shangwuMingcheng.Value;   //公司名称
			model.Homepage = homepage.Value; //公司主页url
			model.Contact = contact.Value; //联系人姓名
			model.Phone = phone.Value; //联系人电话
			model.Address = address.Value; //公司地址
			model.Mobile = mobile.Value;//手机号
			model.Location = location.Value;  //详细地理位置
			model.Other = other.Value; //其他说明
			model.Bank_name = bankname.Value;//银行名称
			model.Bank_no = bankno.Value; //银行卡号
			model.Bank_user = bankuser.Value;//银行卡户名
			model.User_id = int.Parse(hdUID.Value); //所属用户id
			model.Head = int.Parse(hdHead.Value);   //是否通过审核
			string uploadPath, filename;
			// Each of the three upload blocks follows the same steps: it checks the size and the
			// extension, saves the file under ~/upfile/user/ and records the site-relative path.
			// SetError plus return stops the handler before any database write.
			if (FileUpload1.FileName != null && FileUpload1.FileName.ToString() != "")
			{
				//只能上传指定大小的图片
				if (FileUpload1.PostedFile.ContentLength > 1024 * 500)
				{
					SetError("请上传 512KB 以内的个人肖像图片!");
					return;
				}
				// GetExtension returns only the last extension with its dot, so "a.tar.png" gives
				// ".png".
				if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(FileUpload1.FileName).ToLower()) < 0)
				{
					SetError("上传图片类型不合法!");
					return;
				}
				string sourceFileName = FileUpload1.FileName;
				string savedFileName = "";
				if (FileUpload1.FileName != "")
				{
					int i = sourceFileName.LastIndexOf(".");
					string extension = sourceFileName.Substring(i);
					// The name is the tick count with the slot digit appended as text, for example
					// ticks 638000000000000000 with ".png" gives "6380000000000000001.png". The
					// digit keeps the three uploads apart when they share a tick.
					savedFileName = System.DateTime.Now.Ticks.ToString() + 1 + extension;
				}
				try
				{
					if (sourceFileName != "")
					{
						uploadPath = Server.MapPath("~/upfile/user/");//这里是图片的存储位置
						FileUpload1.PostedFile.SaveAs(uploadPath + savedFileName);  //将图片保存到指定目录
					}
				}
				catch (System.Exception ex)
				{
					SetError("上传图片失败!");   //捕捉异常
					return;
				}
				// The stored path is site-relative, unlike the physical path used for saving.
				model.Image = "/upfile/user/" + savedFileName; ;//头像	
			}
			else
			{
				// With no new file, the path already shown in ImageSet is kept.
				model.Image = ImageSet.InnerText;
			}
			if (FileUpload2.FileName != null && FileUpload2.FileName.ToString() != "")
			{
				//只能上传指定大小的图片
				if (FileUpload2.PostedFile.ContentLength > 1024 * 500)
				{
					SetError("请上传 512KB 以内的个人肖像图片!");
					return;
				}
				if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(FileUpload2.FileName).ToLower()) < 0)
				{
					SetError("上传图片类型不合法!");
					return;
				}
				string sourceFileName = FileUpload2.FileName;
				string savedFileName = "";
				if (FileUpload2.FileName != "")
				{
					int i = sourceFileName.LastIndexOf(".");
					string extension = sourceFileName.Substring(i);
					savedFileName = System.DateTime.Now.Ticks.ToString() + 2 + extension;
				}
				try
				{
					if (sourceFileName != "")
					{
						uploadPath = Server.MapPath("~/upfile/user/");//这里是图片的存储位置
						FileUpload2.PostedFile.SaveAs(uploadPath + savedFileName);  //将图片保存到指定目录
					}
				}
				catch (System.Exception ex)
				{
					SetError("上传图片失败!");   //捕捉异常
					return;
				}
				model.Image1 = "/upfile/user/" + savedFileName; ;//头像	
			}
			else
			{
				// With no new file, the existing path round-tripped in hfimg1 is kept.
				model.Image1 = hfimg1.Value;
			}
			if (FileUpload3.FileName != null && FileUpload3.FileName.ToString() != "")
			{
				//只能上传指定大小的图片
				if (FileUpload3.PostedFile.ContentLength > 1024 * 500)
				{
					SetError("请上传 512KB 以内的个人肖像图片!");
					return;
				}
				if (Array.IndexOf(imageTypes, System.IO.Path.GetExtension(FileUpload3.FileName).ToLower()) < 0)
				{
					SetError("上传图片类型不合法!");
					return;
				}
				string sourceFileName = FileUpload3.FileName;
				string savedFileName = "";
				if (FileUpload3.FileName != "")
				{
					int i = sourceFileName.LastIndexOf(".");
					string extension = sourceFileName.Substring(i);
					savedFileName = System.DateTime.Now.Ticks.ToString() + 3 + extension;
				}
				try
				{
					if (sourceFileName != "")
					{
						uploadPath = Server.MapPath("~/upfile/user/");//这里是图片的存储位置
						FileUpload3.PostedFile.SaveAs(uploadPath + savedFileName);  //将图片保存到指定目录
					}
				}
				catch (System.Exception ex)
				{
					SetError("上传图片失败!");   //捕捉异常
					return;
				}
				model.Image2 = "/upfile/user/" + savedFileName; ;//头像	
			}
			else
			{
				model.Image2 = hfimg2.Value;
			}
			// A new record gets the current time; an existing one keeps its Create_time read back
			// from the database.
			model.Create_time = model.Id == 0 ? DateTime.Now : partner.GetModel(model.Id).Create_time;
			// Add returns the new id, which is assigned before Update so that Update targets the
			// row just inserted.
			if (model.Id == 0) model.Id = partner.Add(model);
			partner.Update(model);
			SetSuccess("更新成功！");
			// The redirect uses the Id that was requested, and true ends the response at this
			// point.
			Response.Redirect("ShangHu_Bianji.aspx?Id=" + Request.QueryString["Id"].ToString(),true);
		}
		#endregion
	}
}
