<%@ WebService Language="C#" Class="PlatformWeb.Transfer.FileIO, PlatformWeb" %>
