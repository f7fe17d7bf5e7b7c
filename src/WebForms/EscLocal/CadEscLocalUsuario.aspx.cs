/*
 * Lets the user attach users to the place identified by the query-string Id and detach them, and
 * change each link's SITUACAO. All edits are staged in a typed DataTable kept in Session, so they
 * survive postbacks. On first load, Page_Load fills the user combobox and loads the existing
 * links. Postbacks only rebind the grid from that table. Adding, deleting and editing change the
 * in-memory rows only. Salvar then writes the pending deletions, modifications and additions in
 * one Oracle transaction, after setting audit parameters, and redirects to the consultation page.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes;
using Utils.Classes;
using DevExpress.Web;
using DevExpress.Data;
using System.Collections;
using System.Data;
using Configuracoes.Classes.EscLocalUsuario;
using Configuracoes.Classes.EscLocal;
using System.Configuration;
using System.Data.OracleClient;
using ControleAcesso.Classes.Usuario;
using Utils.Controls;
using ControleAcesso.Classes.DominioCA;

namespace Configuracoes.WebForms.EscLocal
{
    public partial class CadEscLocalUsuario : CadastroBase
    {
        /// <summary>
        /// Target of both close and save. The "Id" passed along lets the consultation page refocus
        /// the same record.
        /// </summary>
        public const string PaginaConsulta = "/WebForms/EscLocal/ConsEscLocal.aspx";

        #region Propriedades

        /// <summary>
        /// Staging table stored in Session under "escLocalUsuario". It keeps row states (Added,
        /// Modified, Deleted) between postbacks until Salvar writes them.
        /// </summary>
        private DsESCLOCALUSUARIO.ESCLOCALUSUARIO_CONSULTADataTable dados
        {
            set
            {
                Utilitarios.AddSession<DsESCLOCALUSUARIO.ESCLOCALUSUARIO_CONSULTADataTable>(Page, "escLocalUsuario", value);
            }
            get
            {
                return Utilitarios.GetSession<DsESCLOCALUSUARIO.ESCLOCALUSUARIO_CONSULTADataTable>(Page, "escLocalUsuario", false);
            }
        }

        #endregion

        #region [ Eventos ]

        protected void Page_Load(object sender, EventArgs e)
        {
            ((Library.MasterPages.Cadastro)Master).Titulo = "Relacionar Usuários a Instituição de Ensino [" + Convert.ToString(Request.QueryString["Desc"]) + "]";

            // The first request builds the combobox and loads the table. Later requests only
            // rebind, because the grid needs its DataSource again on each request for selection
            // and row updates to work.
            if (!IsPostBack)
            {
                CarregarUsuarios();

                //carrega lista pela 1a vez
                AtualizarItens();
                
                ScriptManager.GetCurrent(Page).SetFocus(ddlUsuario);
            }
            else
            {
                BindItens();
            }
        }

        protected void btnSalvarFechar_Click(object sender, EventArgs e)
        {
            Salvar();
        }

        protected void btnFechar_Click(object sender, EventArgs e)
        {
            Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Atualizar, "Id", Request.QueryString["Id"]));
        }

        protected void btnAddUsuario_Click(object sender, EventArgs e)
        {
            if (!String.IsNullOrEmpty(ddlUsuario.SelectedValue))
            {
                // The item value is the user id. The text is "name | CPF: ..." as built in
                // CarregarUsuarios, and AdicionarUsuario splits it back apart.
                AdicionarUsuario(decimal.Parse(ddlUsuario.SelectedValue), ddlUsuario.SelectedItem.Text); 
                
            }
            else
            {
                Utilitarios.Alerta(ddlUsuario, "Selecione o Usuário !");
            }
        }

        protected void btnExcluir_Click(object sender, EventArgs e)
        {
            ExcluiItemListagem();
        }

        protected void grdItem_RowUpdating(object sender, DevExpress.Web.Data.ASPxDataUpdatingEventArgs e)
        {
            // KEYFIELD is the composite key (place id text followed by user id text) set as the
            // grid's KeyFieldName in BindItens.
            EditarLinha(e.Keys["KEYFIELD"].ToString(), Convert.ToDecimal(e.NewValues["SITUACAO"]));
            // Cancelling stops the grid from running its own update, since the change has already
            // been applied to the session table.
            e.Cancel = true;
        }

        protected void btnHistorico_Click(object sender, EventArgs e)
        {
            ChamaPopupHistorico(DomFuncionalidadeModuloCF.USUARIO_EXTERNO_LOCAIS_INSTIT_ENSINO, "Usuários da Instituição");
        }

        #endregion

        #region [ Métodos ]

        /// <summary>
        /// Atualiza a lista de itens da Grid
        /// </summary>
        private void AtualizarItens()
        {
            try
            {
                string idLocal = Request.QueryString["Id"];

                ESCLOCALUSUARIO escLocalUsuario = new ESCLOCALUSUARIO();
                // Replaces the session table with database rows, which discards any unsaved staged
                // changes. It is only called on the first request.
                dados = escLocalUsuario.GetEscLocalUsuario(idLocal, null, null);

                BindItens();
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(btnExcluir, Utilitarios.MensagemErro(ex));
            }
        }

        private void AdicionarUsuario(decimal idUsuario, string nomeCompleto)
        {
            // decimal.Parse throws on a missing or non-numeric Id, and this method catches
            // nothing.
            decimal idLocal = decimal.Parse(Request.QueryString["Id"]);

            // Builds the key the same way as the row key below. For example, place 12 and user 345
            // give "12345".
            if (dados.FindByKEYFIELD(idLocal.ToString()+idUsuario.ToString()) != null)
            {
                //existe no datasource
                Utilitarios.Alerta(ddlUsuario, "Usuário já Relacionado na Instituição de Ensino !");
                return;
            }

            // The separator " | CPF: " is 8 characters long. For "Nome X | CPF: 123" the index is
            // 6, Remove(0, 14) leaves "123" and Substring(0, 6) gives "Nome X". A user without a
            // CPF yields the text "NÃO CADASTRADO".
            int index = nomeCompleto.IndexOf(" | CPF: ");

            string CPF = nomeCompleto.Remove(0, index + 8);
            nomeCompleto = nomeCompleto.Substring(0, index);

            // The new row is in the Added state, so Salvar's Added pass inserts it. Desc from the
            // query string is stored in the row as given.
            dados.AddESCLOCALUSUARIO_CONSULTARow(idLocal,
                                                 idUsuario,
                                                 1,
                                                 nomeCompleto,
                                                 CPF,
                                                 Request.QueryString["Desc"].ToString(),
                                                 idLocal.ToString()+idUsuario.ToString(),
                                                 1,
                                                 1);

            // Clears the selection so the same user is not added twice by accident. A repeat would
            // be caught by the key check anyway.
            ddlUsuario.SelectedIndex = -1;

            BindItens();
        }

        /// <summary>
        /// Atualiza a Grid com os itens que estão no dataset
        /// </summary>
        private void BindItens()
        {
            try
            {
                // The key field must be set before DataBind so that selection and RowUpdating's
                // e.Keys use the composite key.
                grdItem.KeyFieldName = "KEYFIELD";
                grdItem.DataSource = dados;
                grdItem.DataBind();
                // Rows.Count also counts rows marked Deleted that are not yet saved. A null table
                // leaves the button disabled.
                btnExcluir.Enabled = (dados != null && dados.Rows.Count > 0);
            }
            catch (Exception ex)
            {
                Utils.Classes.Utilitarios.Alerta(ddlUsuario, Utils.Classes.Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// Carregar Combobox de Usuários
        /// </summary>
        private void CarregarUsuarios()
        {
            try
            {
                USUARIO usuario = new USUARIO();
                // The list is queried with the logged company id.
                DsUSUARIO.USUARIODataTable dadosUsuario = usuario.GetUsuarioExternoNaoRelacionado(IdEmpresaLogada.ToString());

                ddlUsuario.Items.Clear();
                // The blank first item has an empty value, which btnAddUsuario_Click rejects with
                // an alert.
                ddlUsuario.Items.Add(new ListItem("", ""));

                foreach (DsUSUARIO.USUARIORow drUsuario in dadosUsuario)
                {
                    // Both branches use the same " | CPF: " separator, which AdicionarUsuario
                    // relies on when splitting the text.
                    if (!drUsuario.IsCPFNull())
                    {
                        ddlUsuario.Items.Add(new ListItem(drUsuario.NOMECOMPLETO + " | CPF: " + drUsuario.CPF, drUsuario.IDUSUARIO.ToString()));
                    }
                    else
                    {
                        ddlUsuario.Items.Add(new ListItem(drUsuario.NOMECOMPLETO + " | CPF: " + "NÃO CADASTRADO", drUsuario.IDUSUARIO.ToString()));
                    }
                }
            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(ddlUsuario, Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// Salva os dados informados pelo usuário
        /// </summary>
        private void Salvar()
        {
            // GetChanges returns null when nothing is staged. In that case the database is skipped
            // and the method goes straight to the redirect.
            DataTable dataTable = dados.GetChanges();

            if (dataTable != null)
            {
                DsESCLOCALUSUARIO.ESCLOCALUSUARIODataTable escLocalUsuario = new DsESCLOCALUSUARIO.ESCLOCALUSUARIODataTable();
                // Copies the staged rows into the table type that Gravar receives. Columns not in
                // its schema are ignored. The state-filtered passes below depend on the merged
                // rows keeping their row states.
                escLocalUsuario.Merge(dataTable, true, MissingSchemaAction.Ignore);

                using (OracleConnection cn = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
                {
                    OracleTransaction tran = null;
                    try
                    {
                        cn.Open();
                        // Audit parameters are set on the same connection and transaction before
                        // any write.
                        tran = cn.BeginTransaction();

                        //Auditoria
                        int funcionalidade;
                        funcionalidade = (int)DomFuncionalidadeModuloCF.USUARIO_EXTERNO_LOCAIS_INSTIT_ENSINO;

                        ControleAcesso.Classes.Auditoria.AUDITORIA auditoria = new ControleAcesso.Classes.Auditoria.AUDITORIA();
                        auditoria.SetarParametrosAuditoriaOracle(IdEmpresaLogada.ToString(),
                                                                 IdUsuarioLogado.ToString(),
                                                                 SiglaModulo,
                                                                 Page.Request.UserHostName,
                                                                 Page.Request.Url.ToString(),
                                                                 "s",
                                                                 cn,
                                                                 funcionalidade,
                                                                 tran);

                        ESCLOCALUSUARIO esclocalusuario = new ESCLOCALUSUARIO();

                        // Each pass hands Gravar only the rows of one state: deletions first, then
                        // modifications, then additions. All passes share one transaction, so a
                        // failure in any of them undoes all of them.
                        DataTable dataTableItem = escLocalUsuario.GetChanges(DataRowState.Deleted);
                        if (dataTableItem != null)
                            esclocalusuario.Gravar(dataTableItem, cn, tran);

                        dataTableItem = escLocalUsuario.GetChanges(DataRowState.Modified);
                        if (dataTableItem != null)
                            esclocalusuario.Gravar(dataTableItem, cn, tran);

                        dataTableItem = escLocalUsuario.GetChanges(DataRowState.Added);
                        if (dataTableItem != null)
                            esclocalusuario.Gravar(dataTableItem, cn, tran);

                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // tran stays null if Open or BeginTransaction failed. Returning early
                        // keeps the user on the page with the session table intact for another
                        // try.
                        if (tran != null)
                            tran.Rollback();
                        Utilitarios.Alerta(ddlUsuario, Utils.Classes.Utilitarios.MensagemErro(ex));
                        return;
                    }
                }
            }

            ((Library.MasterPages.Cadastro)Master).Salvo = null;
            // Reached only after a commit or when nothing changed. The session table is not
            // cleared here.
            Response.Redirect(Utilitarios.Redirecionar(PaginaConsulta, AcoesPagina.Atualizar, "Id", Request.QueryString["Id"]));
        }

        /// <summary>
        /// Exclui item da grid.
        /// </summary>
        private void ExcluiItemListagem()
        {
            try
            {
                String keys = null;

                for (int i = 0; i < grdItem.VisibleRowCount; i++)
                {
                    if (grdItem.Selection.IsRowSelected(i))
                    {
                        // The keys collect as ";34;56", with a leading separator. The empty first
                        // piece from Split is skipped by the Trim check below.
                        keys = keys + ";" + grdItem.GetRowValues(i, "IDUSUARIO");
                    }
                }

                if (keys != null)
                {
                    string[] splits = keys.Split(';');
                    foreach (string split in splits)
                    {
                        if (split.Trim() != "")
                        {
                            // Rebuilds the composite key as in AdicionarUsuario. Delete marks a
                            // loaded row as Deleted, but removes a row added in this session
                            // outright, so it never reaches the database. If no row is found,
                            // FindByKEYFIELD returns null and the exception is caught below.
                            this.dados.FindByKEYFIELD(Request.QueryString["Id"] + split).Delete();
                        }
                    }
                }
                BindItens();

            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(ddlUsuario, Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// Edita a linha
        /// </summary>
        private void EditarLinha(String compositeKey, decimal situacao)
        {
            try
            {
                // A loaded row becomes Modified, while an unsaved new row stays Added. A key with
                // no match throws and is caught below.
                dados.FindByKEYFIELD(compositeKey).SITUACAO = situacao;
                // Closes the grid's edit form, because RowUpdating cancelled the grid's own
                // update.
                grdItem.CancelEdit();

                BindItens();

            }
            catch (Exception ex)
            {
                Utilitarios.Alerta(ddlUsuario, Utilitarios.MensagemErro(ex));
            }
        }

        /// <summary>
        /// Chama o popup
        /// </summary>
        /// <param name="funcionalidade">Funcionalidade</param>
        private void ChamaPopupHistorico(DomFuncionalidadeModuloCF funcionalidade, string tituloPopup)
        {
            ///sigla modulo
            ///funcionalidade
            ///id de consulta
            ///Pagina de volta
            Hashtable parametros = new Hashtable();

            parametros.Add("Sigla", SiglaModulo);
            // GetHashCode on this enum gives its integer value, the same number Salvar obtains by
            // casting.
            parametros.Add("Func", funcionalidade.GetHashCode().ToString());
            // Id1 is the place id, so the audit history is filtered to this record.
            parametros.Add("Id1", Request.QueryString["Id"]);
            parametros.Add("Titulo", tituloPopup);
            parametros.Add("GeraPostBackVolta", "n");
            // The popup hosts the audit query page of another module, at the URL built with these
            // parameters.
            Lib.PopUpModalDX.CriarPopupModal(popUp,
                450,
                770,
                true,
                true,
                DevExpress.Web.PopupVerticalAlign.WindowCenter,
                "Histórico",                
                Utilitarios.RedirecionarOutroModulo("/ControleAcesso/WebForms/Auditoria/ConsAuditoria.aspx", AcoesPagina.Atualizar, parametros));                        

        }

        #endregion

    }
}
