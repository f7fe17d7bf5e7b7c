<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/Cadastro.master" AutoEventWireup="true" Inherits="Configuracoes.WebForms.EscLocal.CadEscLocalUsuario" %>
<asp:Content ID="Content1" ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td><asp:Label ID="Label6" runat="server" Text="Usuário:" /></td>
            <td><utils:DropDownListUtils ID="ddlUsuario" runat="server" Width="450px" Descricao="Usuário" /></td>
            <td><dx:ASPxButton ID="btnAddUsuario" runat="server" Text="Adicionar" OnClick="btnAddUsuario_Click" /></td>
        </tr>
    </table>
    <dx:ASPxGridView ID="grdItem" runat="server" KeyFieldName="KEYFIELD" Width="100%" OnRowUpdating="grdItem_RowUpdating">
        <Columns>
            <dx:GridViewCommandColumn ShowSelectCheckbox="True" ShowEditButton="True" />
            <dx:GridViewDataTextColumn FieldName="NOMECOMPLETO" Caption="Nome" ReadOnly="True" />
            <dx:GridViewDataTextColumn FieldName="CPF" Caption="CPF" ReadOnly="True" />
            <dx:GridViewDataComboBoxColumn FieldName="SITUACAO" Caption="Situação">
                <Items>
                    <dx:ListEditItem Text="Ativo" Value="1" />
                    <dx:ListEditItem Text="Inativo" Value="0" />
                </Items>
            </dx:GridViewDataComboBoxColumn>
        </Columns>
    </dx:ASPxGridView>
    <div class="botoes">
        <dx:ASPxButton ID="btnExcluir" runat="server" Text="Excluir Selecionados" OnClick="btnExcluir_Click" />
    </div>
    <dx:ASPxPopupControl ID="popUp" runat="server" ClientInstanceName="popUp" />
    <div class="botoes">
        <dx:ASPxButton ID="btnSalvarFechar" runat="server" Text="Salvar e Fechar" OnClick="btnSalvarFechar_Click" />
        <dx:ASPxButton ID="btnHistorico" runat="server" Text="Histórico" OnClick="btnHistorico_Click" />
        <dx:ASPxButton ID="btnFechar" runat="server" Text="Fechar" OnClick="btnFechar_Click" />
    </div>
</asp:Content>
