<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/Cadastro.master" Inherits="Configuracoes.WebForms.Parametro.CadParametro" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <dx:ASPxPageControl ID="PaginasConfig" runat="server">
        <TabPages>
            <dx:TabPage Text="Padrões">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl3" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label18" runat="server" Text="País Padrão:" /></td>
                                <td><utils:DropDownListUtils ID="ddlPais" runat="server" Descricao="País Padrão" />
                                    <ajaxToolkit:ListSearchExtender ID="ListSearchExtender3" runat="server" TargetControlID="ddlPais" PromptText="Digite para pesquisar" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label19" runat="server" Text="UF Padrão:" /></td>
                                <td><utils:DropDownListUtils ID="ddlUF" runat="server" Descricao="UF Padrão" />
                                    <ajaxToolkit:ListSearchExtender ID="ListSearchExtender1" runat="server" TargetControlID="ddlUF" PromptText="Digite para pesquisar" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="Remessa Bancária">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl2" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label8" runat="server" Text="Sequência da Remessa Bradesco:" /></td>
                                <td><utils:TextBoxUtils ID="txtRemessaSequenciaBradesco" runat="server" Formato="NUMERO" Width="100px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label1" runat="server" Text="Sequência da Remessa Sicoob:" /></td>
                                <td><utils:TextBoxUtils ID="txtRemessaSequenciaSicoob" runat="server" Formato="NUMERO" Width="100px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label41" runat="server" Text="Sequência da Remessa Itaú:" /></td>
                                <td><utils:TextBoxUtils ID="txtRemessaSequenciaItau" runat="server" Formato="NUMERO" Width="100px" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="E-Mail">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl4" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label20" runat="server" Text="E-Mail do Remetente:" /></td>
                                <td><utils:TextBoxUtils ID="txtEmailRemetente" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label21" runat="server" Text="Nome do Remetente:" /></td>
                                <td><utils:TextBoxUtils ID="txtEmailNomeRemetente" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label25" runat="server" Text="E-Mail de Cópia:" /></td>
                                <td><utils:TextBoxUtils ID="txtEmailCopia" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label22" runat="server" Text="Servidor SMTP:" /></td>
                                <td><utils:TextBoxUtils ID="txtEmailSMTP" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label23" runat="server" Text="Usuário de Autenticação:" /></td>
                                <td><utils:TextBoxUtils ID="txtEmailUsuarioAut" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label24" runat="server" Text="Senha de Autenticação:" /></td>
                                <td><utils:TextBoxUtils ID="txtEmailSenhaAut" runat="server" TextMode="Password" Width="150px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label38" runat="server" Text="Telefone de Contato:" /></td>
                                <td><utils:TextBoxUtils ID="txtEmailFoneContato" runat="server" Width="150px" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="Pedido VT">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl6" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label27" runat="server" Text="ID do Layout do Cartão:" /></td>
                                <td><utils:TextBoxUtils ID="txtPedidoVTIDCartao" runat="server" Formato="NUMERO" Width="100px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label31" runat="server" Text="E-Mail do Remetente:" /></td>
                                <td><utils:TextBoxUtils ID="txtPedidoVTEmailRemetente" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label32" runat="server" Text="Nome do Remetente:" /></td>
                                <td><utils:TextBoxUtils ID="txtPedidoVTNomeRemetente" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label33" runat="server" Text="E-Mail de Cópia:" /></td>
                                <td><utils:TextBoxUtils ID="txtPedidoVTEmailCopia" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label34" runat="server" Text="Servidor SMTP:" /></td>
                                <td><utils:TextBoxUtils ID="txtPedidoVTEmailSMTP" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label35" runat="server" Text="Usuário de Autenticação:" /></td>
                                <td><utils:TextBoxUtils ID="txtPedidoVTEmailUsuarioAut" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label36" runat="server" Text="Senha de Autenticação:" /></td>
                                <td><utils:TextBoxUtils ID="txtPedidoVTSenhaAut" runat="server" TextMode="Password" Width="150px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label37" runat="server" Text="Telefone de Contato:" /></td>
                                <td><utils:TextBoxUtils ID="txtPedidoVTEmailFoneContato" runat="server" Width="150px" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="PDV">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl5" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label26" runat="server" Text="Códigos dos PDVs Terminal:" /></td>
                                <td><utils:TextBoxUtils ID="txtListaCodPDVTerminal" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label28" runat="server" Text="Códigos dos PDVs MTU:" /></td>
                                <td><utils:TextBoxUtils ID="txtListaCodPDVMTU" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label39" runat="server" Text="Códigos dos PDVs MTU Móvel:" /></td>
                                <td><utils:TextBoxUtils ID="txtListaCodPDVMTUMovel" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label40" runat="server" Text="Códigos dos PDVs MTU Fácil:" /></td>
                                <td><utils:TextBoxUtils ID="txtListaCodPDVMTUFacil" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label42" runat="server" Text="Códigos dos PDVs Rede de Venda:" /></td>
                                <td><utils:TextBoxUtils ID="txtListaCodPDVRedeVenda" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label29" runat="server" Text="Disp. Financeira - Data Mínima de Emissão:" /></td>
                                <td><utils:TextBoxUtils ID="txtRelDispFinancDataMinEmissao" runat="server" Formato="DATA" Width="100px" />
                                    <ajaxToolkit:CalendarExtender ID="CalendarExtender1" runat="server" TargetControlID="txtRelDispFinancDataMinEmissao" Format="dd/MM/yyyy" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label30" runat="server" Text="Disp. Financeira - Saldo Inicial PDV Parceiro:" /></td>
                                <td><utils:TextBoxUtils ID="txtRelDispFinancSaldoIniPDVParceiro" runat="server" Width="100px" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="Relatórios">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl1" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label2" runat="server" Text="Venda PDV - Códigos de Local com Desconto:" /></td>
                                <td><utils:TextBoxUtils ID="txtRelVendaPDVCodLocDesc" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label3" runat="server" Text="Venda PDV - % de Projeção de Crescimento:" /></td>
                                <td><utils:TextBoxUtils ID="txtRelVendaPDVPercProjecaoCrescimento" runat="server" Width="100px" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="Integração">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl7" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label4" runat="server" Text="Códigos de Local do Layout 1 com Desconto:" /></td>
                                <td><utils:TextBoxUtils ID="txtListaCodLocItgLayout1" runat="server" Width="300px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label5" runat="server" Text="Sequência da Remessa CNAB400:" /></td>
                                <td><utils:TextBoxUtils ID="txtSeqRemessaCNAB400ITG" runat="server" Formato="NUMERO" Width="100px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label6" runat="server" Text="Data/Hora da Última Remessa CNAB400:" /></td>
                                <td><utils:TextBoxUtils ID="txtDataHoraUltRemessaCNAB400ITG" runat="server" Width="150px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label7" runat="server" Text="Código do Banco da Remessa CNAB400:" /></td>
                                <td><utils:TextBoxUtils ID="txtCodBancoRemessaCNAB400ITG" runat="server" Formato="NUMERO" Width="100px" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
        </TabPages>
    </dx:ASPxPageControl>
    <div class="botoes">
        <dx:ASPxButton ID="btnSalvarFechar" runat="server" Text="Salvar e Fechar" OnClick="btnSalvarFechar_Click" />
        <dx:ASPxButton ID="btnFechar" runat="server" Text="Fechar" OnClick="btnFechar_Click" />
    </div>
</asp:Content>
