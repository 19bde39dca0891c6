<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockothers" %>
<% if (otherteams.Count > 0) { %>
<div class="blockothers">
    <h3>今日其他团购</h3>
    <ul>
    <% foreach (Maticsoft.Model.Team ot in otherteams) { %>
        <li>
            <%= i++ %>.
            <% if (display) { %><a href="<%= ResolveUrl("~/team.aspx?id=" + ot.Id) %>"><%= ot.Title %></a><br /><% } %>
            <% if (!string.IsNullOrEmpty(ot.Image)) { %><a href="<%= ResolveUrl("~/team.aspx?id=" + ot.Id) %>"><img src="<%= ot.Image %>" width="200" alt="" /></a><br /><% } %>
            原价 <del><%= Currency %><%= ot.Market_price.ToString("0.##") %></del>
            现价 <strong><%= Currency %><%= ot.Team_price.ToString("0.##") %></strong>
            <%= ot.Now_number %>人已购买
            <a href="<%= ResolveUrl("~/team.aspx?id=" + ot.Id) %>">去看看</a>
        </li>
    <% } %>
    </ul>
</div>
<% } %>
