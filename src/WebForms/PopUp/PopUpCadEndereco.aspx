<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/PopUpCadastro.master" Inherits="Configuracoes.WebForms.PopUp.PopUpCadEndereco" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="Label3" runat="server" Text="Tipo:*" /></td>
            <td>
                <utils:DropDownListUtils ID="ddlTipoEndereco" runat="server" Required="true" Descricao="Tipo" />
                <ajaxToolkit:ListSearchExtender ID="ListSearchExtender4" runat="server" TargetControlID="ddlTipoEndereco" PromptText="Digite para pesquisar" />
            </td>
            <td><asp:Label ID="Label4" runat="server" Text="País:*" /></td>
            <td>
                <utils:DropDownListUtils ID="ddlPais" runat="server" Required="true" Descricao="País" AutoPostBack="true" OnSelectedIndexChanged="ddlPais_SelectedIndexChanged" />
                <ajaxToolkit:ListSearchExtender ID="ListSearchExtender1" runat="server" TargetControlID="ddlPais" PromptText="Digite para pesquisar" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="Label5" runat="server" Text="UF:" /></td>
            <td>
                <utils:DropDownListUtils ID="ddlUF" runat="server" Descricao="UF" AutoPostBack="true" OnSelectedIndexChanged="ddlUF_SelectedIndexChanged" />
                <ajaxToolkit:ListSearchExtender ID="ListSearchExtender2" runat="server" TargetControlID="ddlUF" PromptText="Digite para pesquisar" />
            </td>
            <td><asp:Label ID="Label6" runat="server" Text="Município:*" /></td>
            <td>
                <utils:DropDownListUtils ID="ddlMunicipio" runat="server" Required="true" Descricao="Município" />
                <ajaxToolkit:ListSearchExtender ID="ListSearchExtender3" runat="server" TargetControlID="ddlMunicipio" PromptText="Digite para pesquisar" />
            </td>
        </tr>
        <tr>
            <td><asp:Label ID="Label12" runat="server" Text="Logradouro:*" /></td>
            <td colspan="3"><utils:TextBoxUtils ID="txtLogradouro" runat="server" Required="true" Descricao="Logradouro" MaxLength="150" Width="500px" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label18" runat="server" Text="Número:" /></td>
            <td><utils:TextBoxUtils ID="txtNumero" runat="server" MaxLength="10" Width="80px" /></td>
            <td><asp:Label ID="Label20" runat="server" Text="Bairro:" /></td>
            <td><utils:TextBoxUtils ID="txtBairro" runat="server" MaxLength="80" Width="250px" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label22" runat="server" Text="Complemento:" /></td>
            <td><utils:TextBoxUtils ID="txtComplemento" runat="server" MaxLength="80" Width="250px" /></td>
            <td><asp:Label ID="Label23" runat="server" Text="CEP:" /></td>
            <td><utils:TextBoxUtils ID="txtCEP" runat="server" Formato="CEP" MaxLength="9" Width="90px" /></td>
        </tr>
        <tr>
            <td><asp:Label ID="Label1" runat="server" Text="Principal:" /></td>
            <td>
                <utils:RadioButtonListUtils ID="rbPrincipal" runat="server" RepeatDirection="Horizontal">
                    <asp:ListItem Text="Sim" Value="1" />
                    <asp:ListItem Text="Não" Value="0" Selected="True" />
                </utils:RadioButtonListUtils>
            </td>
            <td><asp:Label ID="Label2" runat="server" Text="Situação:" /></td>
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
