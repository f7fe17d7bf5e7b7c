using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using Configuracoes.Classes;

namespace Configuracoes.Library.MasterPages
{
    /// <summary>
    /// Master of the search pages; Cadastro and PopUpCadastro share its title and save notice.
    /// </summary>
    public partial class Consulta : MasterPage
    {
        protected Label lblTitulo;

        public string Titulo
        {
            get { return lblTitulo.Text; }
            set { lblTitulo.Text = value; Page.Title = value; }
        }

        /// <summary>
        /// Kept in the session so it survives the redirect that follows a save.
        /// </summary>
        public bool? Salvo
        {
            get { return Session["Salvo"] as bool?; }
            set { Session["Salvo"] = value; }
        }

        /// <summary>
        /// Tells the user once about a save made before the redirect, and about a message left in
        /// the session (such as a denied access).
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            string mensagem = (string)SessionsRep.GetSession(Page, Sessoes.Mensagem_Usuario);
            if (Salvo == true && !IsPostBack)
            {
                mensagem = "Registro salvo com sucesso!";
                Salvo = null;
            }
            if (!String.IsNullOrEmpty(mensagem))
            {
                SessionsRep.AddSession(Page, Sessoes.Mensagem_Usuario, null);
                ScriptManager.RegisterStartupScript(Page, GetType(), "MensagemUsuario", "alert('" + mensagem.Replace("'", "\\'") + "');", true);
            }
        }
    }
}
