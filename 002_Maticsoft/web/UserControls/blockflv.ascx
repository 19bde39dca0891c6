<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockflv" %>
<% if (team != null && !string.IsNullOrEmpty(team.Flv)) { %>
<div class="blockflv">
    <h3>视频</h3>
    <embed src="<%= HttpUtility.HtmlAttributeEncode(team.Flv) %>" width="320" height="240" allowfullscreen="true"></embed>
    <br /><a href="<%= HttpUtility.HtmlAttributeEncode(team.Flv) %>" target="_blank">观看视频</a>
</div>
<% } %>
