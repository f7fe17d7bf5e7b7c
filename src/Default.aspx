<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/Consulta.master" Inherits="System.Web.UI.Page" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        ((Configuracoes.Library.MasterPages.Consulta)Master).Titulo = "Configurações";
    }
</script>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>Módulo de Configurações: escolha uma opção no menu.</p>
</asp:Content>
