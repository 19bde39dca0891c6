<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blocksidebulletin" %>
<% string all = citynotice["0"], mine = string.IsNullOrEmpty(city["Id"]) ? null : citynotice[city["Id"]];
   if (!string.IsNullOrEmpty(all) || !string.IsNullOrEmpty(mine)) { %>
<div class="blocksidebulletin">
    <h3>公告</h3>
    <% if (!string.IsNullOrEmpty(all)) { %><div><%= all %></div><% } %>
    <% if (!string.IsNullOrEmpty(mine)) { %><div><strong><%= city["Name"] %></strong>：<%= mine %></div><% } %>
</div>
<% } %>
