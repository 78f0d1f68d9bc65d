<%-- Stands in for the platform's FileIO web service (class PlatformWeb.Transfer.FileIO). --%>
<%@ WebService Language="C#" Class="PlatformWeb.Transfer.FileIO, PlatformWeb" %>
