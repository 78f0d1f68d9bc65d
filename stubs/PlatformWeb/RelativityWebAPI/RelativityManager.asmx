<%@ WebService Language="C#" Class="PlatformWeb.Transfer.RelativityManager, PlatformWeb" %>
