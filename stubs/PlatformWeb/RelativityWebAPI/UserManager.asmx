<%@ WebService Language="C#" Class="PlatformWeb.Transfer.UserManager, PlatformWeb" %>
