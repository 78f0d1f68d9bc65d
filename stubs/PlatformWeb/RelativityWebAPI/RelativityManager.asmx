<%-- Stands in for the platform's RelativityManager web service (class PlatformWeb.Transfer.RelativityManager). --%>
<%@ WebService Language="C#" Class="PlatformWeb.Transfer.RelativityManager, PlatformWeb" %>
