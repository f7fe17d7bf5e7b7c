/*
 * Builds the DevExpress menu for the module whose code is "CF" and handles clicks on that menu. On
 * the first load it caches the user's full access list in session if it is missing. It then copies
 * the rows for this module into a new table and gives that table to MenuDx to fill ASPxMenu1. A
 * click on "Sair" clears the session and sends the user to the login page. A click on either
 * module item writes an authentication cookie from session values and redirects to that module.
 */
using System;
using ControleAcesso.Classes;
using ControleAcesso.Classes.Menu;
using ControleAcesso.Classes.Usuario;
using Configuracoes.Classes;

namespace Configuracoes.Library.UserControls
{
    public class UCMenuDevExpress : System.Web.UI.UserControl
    {
        /// <summary>
        /// Used both to filter the cached access rows and as the module argument to CarregarMenu,
        /// so the two always agree.
        /// </summary>
        private const string Modulo = "CF";  

        protected DevExpress.Web.ASPxMenu ASPxMenu1;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The menu is built only on the first request. Postbacks, such as item clicks, do not
            // rebuild it.
            if (!IsPostBack)
            {
                DsMENU.CarregaMenuDataTable menu = new DsMENU.CarregaMenuDataTable();

                MenuDx menuDx;

                // The access list is fetched once per session and reused by every later page load.
                // Convert.ToDecimal turns a missing user id into 0, but a missing company id makes
                // ToString throw.
                if (SessionsRep.GetSession(Page, Sessoes.Menu) == null)
                {
                    USUARIO usuario = new USUARIO();
                    SessionsRep.AddSession(
                        Page,
                        Sessoes.Menu,
                        usuario.GetItemAcessoByUsuario(
                            Convert.ToDecimal(SessionsRep.GetSession(Page, Sessoes.IdUsuario_Logado)),
                            SessionsRep.GetSession(Page, Sessoes.IdEmpresa_Logado).ToString(), null));
                }

                // The filter is built from the constant, so it returns only this module's rows. If
                // none match, the table below stays empty and the menu gets no items.
                System.Data.DataRow[] dadosModuloRow =
                    ((DsMENU.CarregaMenuDataTable)SessionsRep.GetSession(Page, Sessoes.Menu)).Select("SIGLAMODULO = '" + Modulo + "'");

                // BeginLoadData suspends notifications, index upkeep and constraints while the
                // rows are copied. EndLoadData turns them back on and applies the constraints.
                menu.BeginLoadData();

                foreach (System.Data.DataRow dadosMenu in dadosModuloRow)
                {
                    // Copying ItemArray by position works because source and target are both
                    // CarregaMenuDataTable with the same columns. Passing false leaves the copied
                    // rows with pending changes rather than accepted.
                    menu.LoadDataRow(dadosMenu.ItemArray, false);
                }

                menu.EndLoadData();

                // Besides the menu control, MenuDx receives the home page path and the
                // password-change page path.
                menuDx = new MenuDx(ASPxMenu1, null, "~/Default.aspx", "/ControleAcesso/WebForms/Senha/ManutencaoSenha.aspx");
                menuDx.CarregarMenu(menu, Page, Modulo, null);
            }
        }

        protected void ASPxMenu1_ItemClick(object source, DevExpress.Web.MenuItemEventArgs e)
        {
            // Branches are chosen by the item's visible text, so renaming a menu item changes
            // which branch runs, or leaves it with no action.
            if (e.Item.Text == "Sair")
            {
                // Clearing the session also drops the cached menu, so the next login loads the
                // access list again.
                Session.Clear();
                // Response.Redirect with only a URL ends the current response, so no code after
                // this call runs.
                Response.Redirect("/ControleAcesso/Login/Login.aspx");
            }
            else
            {
                if (e.Item.Text == "CONTROLE DE ACESSO")
                {
                    // Passes the session identity to the other module through an authentication
                    // cookie. Each branch sets idModulo to the module it opens, and all the
                    // listed session values must be present or ToString throws.
                    Utils.Classes.Seguranca.CriarCookieAutenticacao(Page, SessionsRep.GetSession(Page, Sessoes.LoginUsuario_Logado).ToString(), 80, "idModulo=ControleAcesso&idUsuario=" + SessionsRep.GetSession(Page, Sessoes.IdUsuario_Logado).ToString() + "&NomeCompleto=" + SessionsRep.GetSession(Page, Sessoes.NomeUsuario_Logado).ToString() + "&AlteraSenha=" + SessionsRep.GetSession(Page, Sessoes.AlteraSenha_Login).ToString() + "&idEmpresa=" + SessionsRep.GetSession(Page, Sessoes.IdEmpresa_Logado).ToString() + "&nomeEmpresa=" + SessionsRep.GetSession(Page, Sessoes.NomeEmpresa_Logado).ToString() + "&dataHoraLogon=" + SessionsRep.GetSession(Page, Sessoes.DataHora_Logon).ToString());
                    Response.Redirect("/ControleAcesso/");
                }
                else if (e.Item.Text == "VT MANAGER")
                {
                    Utils.Classes.Seguranca.CriarCookieAutenticacao(Page, SessionsRep.GetSession(Page, Sessoes.LoginUsuario_Logado).ToString(), 80, "idModulo=VTManager&idUsuario=" + SessionsRep.GetSession(Page, Sessoes.IdUsuario_Logado).ToString() + "&NomeCompleto=" + SessionsRep.GetSession(Page, Sessoes.NomeUsuario_Logado).ToString() + "&AlteraSenha=" + SessionsRep.GetSession(Page, Sessoes.AlteraSenha_Login).ToString() + "&idEmpresa=" + SessionsRep.GetSession(Page, Sessoes.IdEmpresa_Logado).ToString() + "&nomeEmpresa=" + SessionsRep.GetSession(Page, Sessoes.NomeEmpresa_Logado).ToString() + "&dataHoraLogon=" + SessionsRep.GetSession(Page, Sessoes.DataHora_Logon).ToString());
                    Response.Redirect("/VTManager/");
                }
            }
        }
    }
}
