<%@ Application Inherits="ASP.global_asax" ClassName="MaxBloxApplication" Language="C#" %>
