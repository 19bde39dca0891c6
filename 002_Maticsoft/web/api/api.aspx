<%@ Page Language="C#" AutoEventWireup="false" Inherits="DallaVan.Web.api.api" ContentType="text/xml" %><?xml version="1.0" encoding="utf-8"?>
<urlset>
<% foreach (System.Data.DataRow dr in GetTeams().Rows) {
    string city = dr["cityname"].ToString(); if (city == "") city = allcity; %>
<url>
<loc><%= WWWprefix %>team.aspx?id=<%= dr["teamid"] %></loc>
<data>
<display>
<website><![CDATA[<%= ASSystem.sitename %>]]></website>
<siteurl><%= WWWprefix %></siteurl>
<city><%= city %></city>
<title><![CDATA[<%= dr["productname"] %>]]></title>
<image><%= WWWprefix %><%= dr["Image"].ToString().TrimStart('/') %></image>
<startTime><%= Convert.ToDateTime(dr["Begin_time"]).ToString("yyyy-MM-dd HH:mm:ss") %></startTime>
<endTime><%= Convert.ToDateTime(dr["End_time"]).ToString("yyyy-MM-dd HH:mm:ss") %></endTime>
<value><%= dr["Market_price"] %></value>
<price><%= dr["Team_price"] %></price>
<bought><%= dr["Now_number"] %></bought>
<maxQuota><%= dr["Per_number"] %></maxQuota>
<minQuota><%= dr["Min_number"] %></minQuota>
<tip><![CDATA[<%= dr["Summary"] %>]]></tip>
<detail><![CDATA[<%= dr["Detail"] %>]]></detail>
<category><%= dr["groupname"] %></category>
</display>
<shop>
<name><![CDATA[<%= dr["title"] %>]]></name>
<homepage><![CDATA[<%= dr["homepage"] %>]]></homepage>
<contact><![CDATA[<%= dr["Contact"] %>]]></contact>
<tel><![CDATA[<%= dr["Phone"] %>]]></tel>
<addr><![CDATA[<%= dr["Address"] %>]]></addr>
<location><![CDATA[<%= dr["location"] %>]]></location>
</shop>
</data>
</url>
<% } %>
</urlset>
