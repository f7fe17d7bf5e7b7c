<%-- Stand-in home page of the access-control module (/ControleAcesso) and of the VT Manager module (/VTManager,
     the same folder served at a second path): shows the user and the module (idModulo) handed over in the Forms ticket's user data. --%>
<%@ Page Language="C#" %>
<% var dados = HttpUtility.ParseQueryString(((System.Web.Security.FormsIdentity)User.Identity).Ticket.UserData); %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%: Request.ApplicationPath.Trim('/') %></title></head>
<body>
    <h3><%: Request.ApplicationPath.Trim('/') %></h3>
    <p><%: dados["NomeCompleto"] %> (<%: dados["nomeEmpresa"] %>)</p>
    <p>Módulo: <%: dados["idModulo"] %></p>
</body>
</html>
