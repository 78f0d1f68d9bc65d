<%-- Stands in for the platform's UserManager web service (class PlatformWeb.Transfer.UserManager). --%>
<%@ WebService Language="C#" Class="PlatformWeb.Transfer.UserManager, PlatformWeb" %>
