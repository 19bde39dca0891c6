<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.FBasePage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>选择城市</title></head>
<body><p>没有这个城市。<a href="<%= ResolveUrl("~/index.aspx") %>">返回首页</a></p></body>
</html>
