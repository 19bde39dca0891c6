<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.WebPage.upload_pic" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>上传图片</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
    <asp:FileUpload ID="cstp" runat="server" />
    <asp:Button ID="btnupload" runat="server" Text="上传" OnClick="btnupload_Click" />
    <asp:Label ID="lb2" runat="server" />
    <asp:HiddenField ID="hidImgurl" runat="server" />
</form>
</body>
</html>
