<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/Cadastro.master" AutoEventWireup="true" Inherits="Configuracoes.WebForms.EscTurma.CadEscTurma" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <dx:ASPxPageControl ID="ASPxPageControl1" runat="server" ActiveTabIndex="0">
        <TabPages>
            <dx:TabPage Text="Turma">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl1" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label6" runat="server" Text="Instituição de Ensino:" /></td>
                                <td>
                                    <utils:TextBoxUtils ID="txtIdIntegracaoInst" runat="server" ReadOnly="True" Width="80px" />
                                    <utils:TextBoxUtils ID="txtRazaoSocialInst" runat="server" ReadOnly="True" Width="400px" />
                                </td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label3" runat="server" Text="Nível de Ensino:" /></td>
                                <td>
                                    <utils:DropDownListUtils ID="ddlNivelEnsino" runat="server" Width="300px" Required="True" Descricao="Nível de Ensino"
                                        AutoPostBack="True" OnSelectedIndexChanged="ddlNivelEnsino_SelectedIndexChanged" />
                                    <ajaxToolkit:ListSearchExtender ID="ListSearchExtender1" runat="server" TargetControlID="ddlNivelEnsino" PromptText="Digite para pesquisar" />
                                </td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label10" runat="server" Text="Série/Curso:" /></td>
                                <td>
                                    <utils:DropDownListUtils ID="ddlSerie" runat="server" Width="400px" Required="True" Descricao="Série/Curso"
                                        AutoPostBack="True" OnSelectedIndexChanged="ddlSerie_SelectedIndexChanged" />
                                    <ajaxToolkit:ListSearchExtender ID="ListSearchExtender4" runat="server" TargetControlID="ddlSerie" PromptText="Digite para pesquisar" />
                                </td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label5" runat="server" Text="Código da Turma:" /></td>
                                <td><utils:TextBoxUtils ID="txtCodTurma" runat="server" MaxLength="20" Width="120px" Required="True" Descricao="Código da Turma" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label9" runat="server" Text="Observação:" /></td>
                                <td><utils:TextBoxUtils ID="txtObservacao" runat="server" TextMode="MultiLine" Rows="3" MaxLength="200" Width="400px" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="Horários">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl2" runat="server">
                        <asp:Label ID="lblTemplate" runat="server" Text="Template:" />
                        <asp:DropDownList ID="ddlTemplate" runat="server" Width="300px" />
                        <ajaxToolkit:ListSearchExtender ID="ListSearchExtender2" runat="server" TargetControlID="ddlTemplate" PromptText="Digite para pesquisar" />
                        <dx:ASPxButton ID="btnAplicar" runat="server" Text="Aplicar" OnClick="btnAplicar_Click" />
                        <dx:ASPxButton ID="btnLimpar" runat="server" Text="Limpar" OnClick="btnLimpar_Click" />
                        <p><asp:Label ID="Label7" runat="server" Text="Períodos de atendimento:" /></p>
                        <table>
                            <tr><td></td><th>Segunda</th><th>Terça</th><th>Quarta</th><th>Quinta</th><th>Sexta</th><th>Sábado</th><th>Domingo</th></tr>
                            <tr><th>Manhã</th>
                                <td><utils:CheckBoxUtils ID="chkSEG_MAT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkTER_MAT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkQUA_MAT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkQUI_MAT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkSEX_MAT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkSAB_MAT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkDOM_MAT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td></tr>
                            <tr><th>Tarde</th>
                                <td><utils:CheckBoxUtils ID="chkSEG_VES" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkTER_VES" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkQUA_VES" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkQUI_VES" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkSEX_VES" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkSAB_VES" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkDOM_VES" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td></tr>
                            <tr><th>Noite</th>
                                <td><utils:CheckBoxUtils ID="chkSEG_NOT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkTER_NOT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkQUA_NOT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkQUI_NOT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkSEX_NOT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkSAB_NOT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td>
                                <td><utils:CheckBoxUtils ID="chkDOM_NOT" runat="server" BorderStyle="Solid" BorderWidth="2px" /></td></tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
        </TabPages>
    </dx:ASPxPageControl>
    <dx:ASPxPopupControl ID="popUp" runat="server" ClientInstanceName="popUp" />
    <asp:Button ID="btnGeraPostBack" runat="server" Style="display: none" OnClick="btnGeraPostBack_Click" />
    <div class="botoes">
        <dx:ASPxButton ID="btnSalvarNovo" runat="server" Text="Salvar e Novo" OnClick="btnSalvarNovo_Click" />
        <dx:ASPxButton ID="btnSalvarFechar" runat="server" Text="Salvar e Fechar" OnClick="btnSalvarFechar_Click" />
        <dx:ASPxButton ID="btnHistorico" runat="server" Text="Histórico" OnClick="btnHistorico_Click" />
        <dx:ASPxButton ID="btnFechar" runat="server" Text="Fechar" OnClick="btnFechar_Click" />
    </div>
</asp:Content>
