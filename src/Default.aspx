<%@ Page Language="C#" Inherits="WebUI._Default" %>
