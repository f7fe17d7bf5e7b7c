<%-- Stand-in for the access-control module: audit history list (opened in a pop-up by the modules). --%>
<%@ Page Language="C#" AutoEventWireup="true" Inherits="ControleAcesso.WebForms.Auditoria.ConsAuditoria" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Histórico</title></head>
<body>
    <form id="form1" runat="server">
        <h3><asp:Label ID="lblTitulo" runat="server" /></h3>
        <asp:GridView ID="grdAuditoria" runat="server" AutoGenerateColumns="false" EmptyDataText="Nenhum registro encontrado.">
            <Columns>
                <asp:BoundField DataField="DATAHORA" HeaderText="Data/Hora" />
                <asp:BoundField DataField="NOMECOMPLETO" HeaderText="Usuário" />
                <asp:BoundField DataField="HOST" HeaderText="Host" />
                <asp:BoundField DataField="URL" HeaderText="URL" />
            </Columns>
        </asp:GridView>
        <%-- Closes the calling page's pop-up (ClientInstanceName "popUp"); the modules pass GeraPostBackVolta=n. --%>
        <p><input type="button" value="Fechar" onclick="if (window.parent.popUp) window.parent.popUp.Hide();" /></p>
    </form>
</body>
</html>
