<%@ Application Inherits="DeletionGraph.MvcApplication" Language="C#" %>
