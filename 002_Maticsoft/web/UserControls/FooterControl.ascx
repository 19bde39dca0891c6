<%@ Control Language="C#" AutoEventWireup="false" Inherits="UserControls_FooterControl" %>
<div id="footer" style="clear:both;border-top:1px solid #ccc;margin-top:20px;padding-top:5px">
    <% if (!string.IsNullOrEmpty(footlogo)) { %><img src="<%= footlogo %>" alt="<%= sitename %>" /><% } %>
    &copy; <%= DateTime.Now.Year %> <%= sitename %>(<%= abbreviation %>) <%= icp %>
    <%= statcode %>
</div>
