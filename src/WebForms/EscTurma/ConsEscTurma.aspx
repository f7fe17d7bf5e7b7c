<%@ Page Language="C#" MasterPageFile="~/Library/MasterPages/Consulta.master" Inherits="Configuracoes.WebForms.EscTurma.ConsEscTurma" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <table>
        <tr>
            <td>Instituição de Ensino:</td>
            <td><asp:DropDownList ID="ddlLocal" runat="server" Width="400px" /></td>
            <td>Código da Turma:</td>
            <td><asp:TextBox ID="txtCodTurma" runat="server" MaxLength="20" /></td>
            <td><dx:ASPxButton ID="btnPesquisar" runat="server" Text="Pesquisar" OnClick="btnPesquisar_Click" /></td>
        </tr>
    </table>
    <dx:ASPxGridView ID="grdConsulta" runat="server" KeyFieldName="IDTURMA" Width="100%">
        <Columns>
            <dx:GridViewDataTextColumn FieldName="NOMELOCAL" Caption="Instituição de Ensino" />
            <dx:GridViewDataTextColumn FieldName="DESCRICAONIVEL" Caption="Nível de Ensino" />
            <dx:GridViewDataTextColumn FieldName="DESCRICAODETALHADA" Caption="Série/Curso" />
            <dx:GridViewDataTextColumn FieldName="CODTURMA" Caption="Turma" />
        </Columns>
    </dx:ASPxGridView>
    <div class="botoes">
        <dx:ASPxButton ID="btnIncluir" runat="server" Text="Incluir" OnClick="btnIncluir_Click" />
        <dx:ASPxButton ID="btnAlterar" runat="server" Text="Alterar" Enabled="False" OnClick="btnAlterar_Click" />
        <dx:ASPxButton ID="btnVisualizar" runat="server" Text="Visualizar" Enabled="False" OnClick="btnVisualizar_Click" />
    </div>
</asp:Content>
