using System.Data;

namespace Maticsoft.Web
{
    /// <summary>
    /// 用户控件的基类, 取所在页面 (BasePage) 的数据
    /// </summary>
    public class BaseUserControl : System.Web.UI.UserControl
    {
        private BasePage Host
        {
            get { return (BasePage)Page; }
        }
        public void SetError(string text)
        {
            Host.SetError(text);
        }
        public void SetSuccess(string text)
        {
            Host.SetSuccess(text);
        }
        public Maticsoft.Model.System ASSystem
        {
            get { return Host.ASSystem; }
        }
        public Maticsoft.Model.UserInfo AsUser
        {
            get { return Host.AsUser; }
        }
        public Maticsoft.Model.Category CurrentCity
        {
            get { return Host.CurrentCity; }
        }
        public Maticsoft.Model.Team CurrentTeam
        {
            get { return Host.CurrentTeam; }
        }
        public DataTable CityList
        {
            get { return Host.CityList; }
        }
        public Maticsoft.Model.Partner CurrentPartner
        {
            get { return Host.CurrentPartner; }
        }
    }
}
