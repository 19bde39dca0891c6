// Namespaces that the pages import but take no type from; each needs to exist for the usings to compile.
namespace Maticsoft.Common { }
namespace Pub_Class { }
namespace DallaVan.Common { }
namespace Maticsoft.BLL.Tools { }
namespace Maticsoft.Web.components { }
namespace Maticsoft.Web.components.Captcha { }
namespace Maticsoft.Web.Components { }
namespace Maticsoft.Web.PageValue { }
namespace Maticsoft.Web.Advert { }
