<%-- Stand-in for the access-control module: sign-in page (login only). --%>
<%@ Page Language="C#" AutoEventWireup="true" Inherits="ControleAcesso.WebForms.Login.Login" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Controle de Acesso</title></head>
<body>
    <form id="form1" runat="server" defaultbutton="btnEntrar">
        <h3>Controle de Acesso</h3>
        Login: <asp:TextBox ID="txtLogin" runat="server" />
        <asp:Button ID="btnEntrar" runat="server" Text="Entrar" OnClick="btnEntrar_Click" />
        <p><asp:Label ID="lblMensagem" runat="server" ForeColor="Red" /></p>
    </form>
</body>
</html>
