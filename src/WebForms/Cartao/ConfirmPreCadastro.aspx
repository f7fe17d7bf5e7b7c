<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/Cadastro.master" Inherits="Configuracoes.WebForms.Cartao.ConfirmPreCadastro" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="lblCodigoProtocolo" runat="server" Text="Código do Protocolo:" /></td>
            <td><utils:TextBoxUtils ID="txtProtocolo" runat="server" Formato="NUMERO" Width="120px" />
                <dx:ASPxButton ID="btnExibir" runat="server" Text="Exibir" OnClick="btnExibir_Click" /></td>
        </tr>
    </table>
    <asp:Panel ID="pnlPreCadastro" runat="server" Visible="false">
        <table>
            <tr>
                <td><asp:Label ID="lblNome" runat="server" Text="Nome:" /></td>
                <td colspan="3"><utils:TextBoxUtils ID="txtNome" runat="server" Descricao="Nome" Width="400px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblSexo" runat="server" Text="Sexo:" /></td>
                <td><utils:RadioButtonListUtils ID="rbSexo" runat="server" Descricao="Sexo" RepeatDirection="Horizontal">
                        <asp:ListItem Text="Masculino" Value="M" />
                        <asp:ListItem Text="Feminino" Value="F" />
                    </utils:RadioButtonListUtils></td>
                <td><asp:Label ID="lblDataNasc" runat="server" Text="Data de Nascimento:" /></td>
                <td><utils:TextBoxUtils ID="txtDataNasc" runat="server" Descricao="Data de Nascimento" Formato="DATA" Width="100px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label18" runat="server" Text="RG:" /></td>
                <td><utils:TextBoxUtils ID="txtRGNumero" runat="server" Descricao="RG" Width="150px" /></td>
                <td><asp:Label ID="Label20" runat="server" Text="Órgão Emissor:" /></td>
                <td><utils:DropDownListUtils ID="ddlRGOrgao" runat="server" Descricao="Órgão Emissor do RG">
                        <asp:ListItem Text="" Value="" />
                        <asp:ListItem Text="SSP" Value="1" />
                        <asp:ListItem Text="SJ" Value="2" />
                        <asp:ListItem Text="DETRAN" Value="3" />
                        <asp:ListItem Text="OUTROS" Value="4" />
                    </utils:DropDownListUtils>
                    <asp:Label ID="Label19" runat="server" Text="UF:" />
                    <utils:TextBoxUtils ID="txtRGUF" runat="server" Descricao="UF do RG" MaxLength="2" Width="30px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label5" runat="server" Text="C.P.F.:" /></td>
                <td colspan="3"><utils:TextBoxUtils ID="txtCPF" runat="server" Descricao="C.P.F." Formato="CPF" Width="150px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblNomeMae" runat="server" Text="Nome da Mãe:" /></td>
                <td colspan="3"><utils:TextBoxUtils ID="txtNomeMae" runat="server" Descricao="Nome da Mãe" Width="400px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label10" runat="server" Text="Nome do Pai:" /></td>
                <td colspan="3"><utils:TextBoxUtils ID="txtNomePai" runat="server" Width="400px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblMunicipio" runat="server" Text="Município:" /></td>
                <td colspan="3"><utils:DropDownListUtils ID="ddlMunicipio" runat="server" Descricao="Município" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblLogradouro" runat="server" Text="Logradouro:" /></td>
                <td><utils:TextBoxUtils ID="txtLogradouro" runat="server" Descricao="Logradouro" Width="300px" /></td>
                <td><asp:Label ID="lblNumero" runat="server" Text="Número:" /></td>
                <td><utils:TextBoxUtils ID="txtNumero" runat="server" Descricao="Número" Width="60px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblBairro" runat="server" Text="Bairro:" /></td>
                <td><utils:TextBoxUtils ID="txtBairro" runat="server" Descricao="Bairro" Width="200px" /></td>
                <td><asp:Label ID="lblComplemento" runat="server" Text="Complemento:" /></td>
                <td><utils:TextBoxUtils ID="txtComplemento" runat="server" Width="150px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblCEP" runat="server" Text="CEP:" /></td>
                <td colspan="3"><utils:TextBoxUtils ID="txtCEP" runat="server" Descricao="CEP" Formato="CEP" Width="90px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblFone1" runat="server" Text="Telefone 1:" /></td>
                <td><utils:TextBoxUtils ID="txtFone1" runat="server" Descricao="Telefone 1" Width="120px" /></td>
                <td><asp:Label ID="lblFone2" runat="server" Text="Telefone 2:" /></td>
                <td><utils:TextBoxUtils ID="txtFone2" runat="server" Width="120px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label22" runat="server" Text="E-Mail:" /></td>
                <td colspan="3"><utils:TextBoxUtils ID="txtEmail" runat="server" Width="300px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label1" runat="server" Text="Local de Retirada:" /></td>
                <td colspan="3"><utils:TextBoxUtils ID="txtLocalRet" runat="server" ReadOnly="true" Width="300px" /></td>
            </tr>
            <tr>
                <td><asp:Label ID="Label2" runat="server" Text="Código do Cartão:" /></td>
                <td><utils:TextBoxUtils ID="txtCodCartao" runat="server" ReadOnly="true" Width="120px" /></td>
                <td><asp:Label ID="lblNome0" runat="server" Text="Via:" /></td>
                <td><utils:RadioButtonListUtils ID="rbVia" runat="server" Enabled="false" RepeatDirection="Horizontal">
                        <asp:ListItem Text="1ª Via" Value="1" />
                        <asp:ListItem Text="2ª Via" Value="2" />
                    </utils:RadioButtonListUtils></td>
            </tr>
            <tr>
                <td><asp:Label ID="lblCodUsuario" runat="server" Text="Código do Usuário:" /></td>
                <td colspan="3"><utils:TextBoxUtils ID="txtCodUsuario" runat="server" ReadOnly="true" Width="120px" /></td>
            </tr>
        </table>
    </asp:Panel>
    <div class="botoes">
        <dx:ASPxButton ID="btnConfirmar" runat="server" Text="Confirmar" Enabled="false" OnClick="btnConfirmar_Click" />
        <dx:ASPxButton ID="btnCancelar" runat="server" Text="Cancelar" Enabled="false" OnClick="btnCancelar_Click" />
    </div>
</asp:Content>
