<%@ Control Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.UserControls.blockothersseconds" %>
<% if (otherteams.Count > 0) { %>
<div class="blockothersseconds">
    <h3>其他秒杀</h3>
    <ul>
    <% foreach (Maticsoft.Model.Team ot in otherteams) { %>
        <li>
            <%= i++ %>. <a href="<%= ResolveUrl("~/team.aspx?id=" + ot.Id) %>"><%= ot.Title %></a><br />
            <% if (!string.IsNullOrEmpty(ot.Image)) { %><a href="<%= ResolveUrl("~/team.aspx?id=" + ot.Id) %>"><img src="<%= ot.Image %>" width="200" alt="" /></a><br /><% } %>
            原价 <del><%= ASSystem.Currency %><%= ot.Market_price.ToString("0.##") %></del>
            现价 <strong><%= ASSystem.Currency %><%= ot.Team_price.ToString("0.##") %></strong>
            <%= ot.Now_number %>人已购买
        </li>
    <% } %>
    </ul>
</div>
<% } %>
