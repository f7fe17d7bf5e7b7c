<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/Consulta.master" Inherits="Configuracoes.WebForms.EscLocal.ConsEscLocal" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="Label2" runat="server" Text="Código de Integração:" /></td>
            <td><asp:TextBox ID="txtCodigoInt" runat="server" MaxLength="20" /></td>
            <td><asp:Label ID="Label1" runat="server" Text="Razão Social:" /></td>
            <td><asp:TextBox ID="txtRazaoSocial" runat="server" Width="300px" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label5" runat="server" Text="Nome Fantasia:" /></td>
            <td><asp:TextBox ID="txtNomeFantasia" runat="server" Width="200px" /></td>
            <td><asp:Label ID="Label4" runat="server" Text="CNPJ:" /></td>
            <td><utils:TextBoxUtils ID="txtCNPJ" runat="server" Formato="CNPJ" MaxLength="18" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label3" runat="server" Text="Situação:" /></td>
            <td colspan="2">
                <asp:RadioButtonList ID="rbSit" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Text="Ativo" Value="1" Selected="True" />
                    <asp:ListItem Text="Inativo" Value="0" />
                    <asp:ListItem Text="Todos" Value="2" />
                </asp:RadioButtonList>
            </td>
            <td><dx:ASPxButton ID="btnPesquisar" runat="server" Text="Pesquisar" OnClick="btnPesquisar_Click" /></td>
        </tr>
    </table>
    <dx:ASPxGridView ID="grdConsulta" runat="server" KeyFieldName="IDLOCAL" Width="100%">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="IDINTEGRACAO" Caption="Código" />
            <dx:GridViewDataTextColumn FieldName="NOMEPESSOA" Caption="Razão Social" />
            <dx:GridViewDataTextColumn FieldName="NOMEFANTASIA" Caption="Nome Fantasia" />
            <dx:GridViewDataTextColumn FieldName="CNPJ" Caption="CNPJ" />
            <dx:GridViewDataTextColumn FieldName="DESCSITUACAO" Caption="Situação" />
        </Columns>
    </dx:ASPxGridView>
    <div class="botoes">
        <dx:ASPxButton ID="btnIncluir" runat="server" Text="Incluir" OnClick="btnIncluir_Click" />
        <dx:ASPxButton ID="btnAlterar" runat="server" Text="Alterar" Enabled="False" OnClick="btnAlterar_Click" />
        <dx:ASPxButton ID="btnExcluir" runat="server" Text="Excluir" Enabled="False" OnClick="btnExcluir_Click"
            OnClientClick="return confirm('Confirma a exclusão do registro?');" />
        <dx:ASPxButton ID="btnVisualizar" runat="server" Text="Visualizar" Enabled="False" OnClick="btnVisualizar_Click" />
        <dx:ASPxButton ID="btnRelUsuario" runat="server" Text="Relacionar Usuários" Enabled="False" OnClick="btnRelUsuario_Click" />
    </div>
</asp:Content>
