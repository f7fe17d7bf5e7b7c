<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/PopUpCadastro.master" Inherits="Configuracoes.WebForms.PopUp.PopUpCadEnderecoEletronico" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="Label1" runat="server" Text="Tipo:*" /></td>
            <td>
                <utils:DropDownListUtils ID="ddlTipo" runat="server" Required="true" Descricao="Tipo">
                    <asp:ListItem Text="E-mail" Value="1" />
                    <asp:ListItem Text="Home Page" Value="2" />
                </utils:DropDownListUtils>
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="Label2" runat="server" Text="Endereço:*" /></td>
            <td><utils:TextBoxUtils ID="txtEndereco" runat="server" Required="true" Descricao="Endereço" MaxLength="150" Width="400px" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label3" runat="server" Text="Situação:" /></td>
            <td>
                <utils:RadioButtonListUtils ID="rbSituacao" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Text="Ativo" Value="1" Selected="True" />
                    <asp:ListItem Text="Inativo" Value="0" />
                </utils:RadioButtonListUtils>
            </td>
        </tr>
    </table>
    <div class="botoes">
        <dx:ASPxButton ID="btnSalvarNovo" runat="server" Text="Salvar e Novo" OnClick="btnSalvarNovo_Click" />
        <dx:ASPxButton ID="btnSalvarFechar" runat="server" Text="Salvar e Fechar" OnClick="btnSalvarFechar_Click" />
        <dx:ASPxButton ID="btnFechar" runat="server" Text="Fechar" OnClick="btnFechar_Click" />
    </div>
</asp:Content>
