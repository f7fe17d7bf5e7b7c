<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/Cadastro.master" Inherits="Configuracoes.WebForms.EscLocal.CadEscLocal" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <%-- Tab order matters: Histórico reads 0 general data, 1 addresses, 2 phones, 3 e-mails. --%>
    <dx:ASPxPageControl ID="ASPxPageControl1" runat="server">
        <TabPages>
            <dx:TabPage Text="Dados Gerais">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl1" runat="server">
                        <table>
                            <tr>
                                <td><asp:Label ID="Label6" runat="server" Text="Código de Integração:" /></td>
                                <td><utils:TextBoxUtils ID="txtIDIntegracao" runat="server" Campo="IDINTEGRACAO" MaxLength="20" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="lbNomeRSocial" runat="server" Text="Razão Social:*" /></td>
                                <td><utils:TextBoxUtils ID="txtNomeRSocial" runat="server" Campo="NOMEPESSOA" Required="true" Descricao="Razão Social" MaxLength="150" Width="400px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label19" runat="server" Text="Nome Fantasia:" /></td>
                                <td><utils:TextBoxUtils ID="txtNomeFantasia" runat="server" Campo="NOMEFANTASIA" MaxLength="150" Width="400px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label21" runat="server" Text="CNPJ:" /></td>
                                <td><utils:TextBoxUtils ID="txtCNPJ" runat="server" Campo="CNPJ" Formato="CNPJ" MaxLength="18" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label1" runat="server" Text="Código INEP:" /></td>
                                <td><utils:TextBoxUtils ID="TxtCodINEP" runat="server" Campo="IDINEP" MaxLength="20" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label2" runat="server" Text="Esfera:*" /></td>
                                <td><utils:RadioButtonListUtils ID="rbEsfera" runat="server" Campo="ESFERA" Required="true" Descricao="Esfera" RepeatDirection="Horizontal" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label3" runat="server" Text="Nome do Contato:" /></td>
                                <td><utils:TextBoxUtils ID="txtNomeContato" runat="server" Campo="NOMECONTATO" MaxLength="100" Width="400px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label5" runat="server" Text="Departamento do Contato:" /></td>
                                <td><utils:TextBoxUtils ID="txtDepartamentoContato" runat="server" Campo="DEPARTAMENTOCONTATO" MaxLength="100" Width="400px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label4" runat="server" Text="Observação:" /></td>
                                <td><utils:TextBoxUtils ID="txtObservacao" runat="server" Campo="OBSERVACAO" TextMode="MultiLine" Rows="3" Width="400px" /></td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label10" runat="server" Text="Situação:*" /></td>
                                <td>
                                    <utils:RadioButtonListUtils ID="rbSituacao" runat="server" Campo="SITUACAO" Required="true" Descricao="Situação" RepeatDirection="Horizontal">
                                        <asp:ListItem Text="Ativo" Value="1" Selected="True" />
                                        <asp:ListItem Text="Inativo" Value="0" />
                                    </utils:RadioButtonListUtils>
                                </td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label8" runat="server" Text="Habilita Pré-Cadastro de Aluno:*" /></td>
                                <td>
                                    <utils:RadioButtonListUtils ID="rbHabPreCadastro" runat="server" Campo="HABPRECADASTROALUNO" Required="true" Descricao="Habilita Pré-Cadastro de Aluno" RepeatDirection="Horizontal">
                                        <asp:ListItem Text="Sim" Value="1" />
                                        <asp:ListItem Text="Não" Value="0" Selected="True" />
                                    </utils:RadioButtonListUtils>
                                </td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label7" runat="server" Text="Atualizar Dados no Próximo Login:*" /></td>
                                <td>
                                    <utils:RadioButtonListUtils ID="rbAttDadosPrxLogin" runat="server" Campo="ATTDADOSPRXLOGIN" Required="true" Descricao="Atualizar Dados no Próximo Login" RepeatDirection="Horizontal">
                                        <asp:ListItem Text="Sim" Value="1" />
                                        <asp:ListItem Text="Não" Value="0" Selected="True" />
                                    </utils:RadioButtonListUtils>
                                </td>
                            </tr>
                            <tr>
                                <td><asp:Label ID="Label22" runat="server" Text="Ano Letivo Vigente:*" /></td>
                                <td><utils:TextBoxUtils ID="txtAnoLetivoVigente" runat="server" Campo="ANOLETIVOVIGENTE" Required="true" Descricao="Ano Letivo Vigente" Formato="NUMERO" MaxLength="4" Width="60px" /></td>
                            </tr>
                        </table>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="Endereços">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl2" runat="server">
                        <dx:ASPxGridView ID="grdEndereco" runat="server" KeyFieldName="IDPESSOAENDERECO" Width="100%">
                            <Columns>
                                <dx:GridViewCommandColumn ShowSelectCheckbox="True" />
                                <dx:GridViewDataTextColumn FieldName="DESCTIPO" Caption="Tipo" />
                                <dx:GridViewDataTextColumn FieldName="LOGRADOURO" Caption="Logradouro" />
                                <dx:GridViewDataTextColumn FieldName="NUMERO" Caption="Número" />
                                <dx:GridViewDataTextColumn FieldName="COMPLEMENTO" Caption="Complemento" />
                                <dx:GridViewDataTextColumn FieldName="BAIRRO" Caption="Bairro" />
                                <dx:GridViewDataTextColumn FieldName="CEP" Caption="CEP" />
                                <dx:GridViewDataTextColumn FieldName="NOMEMUNICIPIO" Caption="Município" />
                                <dx:GridViewDataTextColumn FieldName="UF" Caption="UF" />
                                <dx:GridViewDataTextColumn FieldName="NOMEPAIS" Caption="País" />
                                <dx:GridViewDataComboBoxColumn FieldName="PRINCIPAL" Caption="Principal">
                                    <Items>
                                        <dx:ListEditItem Text="Sim" Value="1" />
                                        <dx:ListEditItem Text="Não" Value="0" />
                                    </Items>
                                </dx:GridViewDataComboBoxColumn>
                                <dx:GridViewDataComboBoxColumn FieldName="SITUACAO" Caption="Situação">
                                    <Items>
                                        <dx:ListEditItem Text="Ativo" Value="1" />
                                        <dx:ListEditItem Text="Inativo" Value="0" />
                                    </Items>
                                </dx:GridViewDataComboBoxColumn>
                            </Columns>
                        </dx:ASPxGridView>
                        <div class="botoes">
                            <dx:ASPxButton ID="btnIncluirEnd" runat="server" Text="Incluir" OnClick="btnIncluirEnd_Click" />
                            <dx:ASPxButton ID="btnAlterarEnd" runat="server" Text="Alterar" OnClick="btnAlterarEnd_Click" />
                            <dx:ASPxButton ID="btnExcluirEnd" runat="server" Text="Excluir" OnClick="btnExcluirEnd_Click" />
                        </div>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="Telefones">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl3" runat="server">
                        <dx:ASPxGridView ID="grdTelefone" runat="server" KeyFieldName="IDPESSOATELEFONE" Width="100%">
                            <Columns>
                                <dx:GridViewCommandColumn ShowSelectCheckbox="True" />
                                <dx:GridViewDataTextColumn FieldName="NUMERO" Caption="Número" />
                                <dx:GridViewDataTextColumn FieldName="LOGRADOURO" Caption="Endereço" />
                                <dx:GridViewDataTextColumn FieldName="DESCSITUACAO" Caption="Situação" />
                            </Columns>
                        </dx:ASPxGridView>
                        <div class="botoes">
                            <dx:ASPxButton ID="btnIncluirTel" runat="server" Text="Incluir" OnClick="btnIncluirTel_Click" />
                            <dx:ASPxButton ID="btnAlterarTel" runat="server" Text="Alterar" OnClick="btnAlterarTel_Click" />
                            <dx:ASPxButton ID="btnExcluirTel" runat="server" Text="Excluir" OnClick="btnExcluirTel_Click" />
                        </div>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
            <dx:TabPage Text="E-mails / Home Page">
                <ContentCollection>
                    <dx:ContentControl ID="ContentControl4" runat="server">
                        <dx:ASPxGridView ID="grdEnderecoEletronico" runat="server" KeyFieldName="IDPESSOAENDERECOELETRONICO" Width="100%">
                            <Columns>
                                <dx:GridViewCommandColumn ShowSelectCheckbox="True" />
                                <dx:GridViewDataTextColumn FieldName="DESCTIPO" Caption="Tipo" />
                                <dx:GridViewDataTextColumn FieldName="ENDERECO" Caption="Endereço" />
                                <dx:GridViewDataTextColumn FieldName="DESCSITUACAO" Caption="Situação" />
                            </Columns>
                        </dx:ASPxGridView>
                        <div class="botoes">
                            <dx:ASPxButton ID="btnIncluirEndElet" runat="server" Text="Incluir" OnClick="btnIncluirEndElet_Click" />
                            <dx:ASPxButton ID="btnAlterarEndElet" runat="server" Text="Alterar" OnClick="btnAltEndElet_Click" />
                            <dx:ASPxButton ID="btnExcluirEndElet" runat="server" Text="Excluir" OnClick="btnExcluirEndElet_Click" />
                        </div>
                    </dx:ContentControl>
                </ContentCollection>
            </dx:TabPage>
        </TabPages>
    </dx:ASPxPageControl>
    <%-- Clicked by CallBackAtualizaForm when a pop-up closes: the postback rebinds the grids from the session. --%>
    <asp:Button ID="btnGeraPostBack" runat="server" OnClick="btnGeraPostBack_Click" style="display: none" />
    <dx:ASPxPopupControl ID="popUp" runat="server" ClientInstanceName="popUp" Modal="True" />
    <div class="botoes">
        <dx:ASPxButton ID="btnSalvarNovo" runat="server" Text="Salvar e Novo" OnClick="btnSalvarNovo_Click" />
        <dx:ASPxButton ID="btnSalvarFechar" runat="server" Text="Salvar e Fechar" OnClick="btnSalvarFechar_Click" />
        <dx:ASPxButton ID="btnHistorico" runat="server" Text="Histórico" OnClick="btnHistorico_Click" />
        <dx:ASPxButton ID="btnFechar" runat="server" Text="Fechar" OnClick="btnFechar_Click" />
    </div>
</asp:Content>
