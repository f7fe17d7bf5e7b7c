// Stand-in for the access-control module: sign-in by login only (no password), hands the identity over
// to the Configuracoes module in the shared Forms authentication cookie.
using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Globalization;
using System.Web.UI.WebControls;

namespace ControleAcesso.WebForms.Login
{
    public class Login : System.Web.UI.Page
    {
        protected TextBox txtLogin;
        protected Button btnEntrar;
        protected Label lblMensagem;

        /// <summary>
        /// Showing the login ends any earlier sign-in (the module's Sair comes here).
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
                System.Web.Security.FormsAuthentication.SignOut();
        }

        protected void btnEntrar_Click(object sender, EventArgs e)
        {
            DataTable usuario = new DataTable();
            using (OracleConnection conn = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
            using (OracleCommand cmd = new OracleCommand(
                "SELECT U.IDUSUARIO, U.NOMECOMPLETO, U.ALTERASENHA, U.IDEMPRESA, E.NOMEEMPRESA FROM USUARIO U " +
                "JOIN EMPRESA E ON E.IDEMPRESA = U.IDEMPRESA WHERE U.LOGIN = :LOGIN AND U.SITUACAO = 1", conn))
            {
                cmd.Parameters.AddWithValue("LOGIN", txtLogin.Text.Trim());
                new OracleDataAdapter(cmd).Fill(usuario);
            }

            if (usuario.Rows.Count == 0)
            {
                lblMensagem.Text = "Usuário não encontrado!";
                return;
            }

            DataRow u = usuario.Rows[0];
            Utils.Classes.Seguranca.CriarCookieAutenticacao(Page, txtLogin.Text.Trim(), 80,
                "idModulo=CF&idUsuario=" + u["IDUSUARIO"] + "&NomeCompleto=" + u["NOMECOMPLETO"] +
                "&AlteraSenha=" + u["ALTERASENHA"] + "&idEmpresa=" + u["IDEMPRESA"] + "&nomeEmpresa=" + u["NOMEEMPRESA"] +
                "&dataHoraLogon=" + DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
            Response.Redirect("/Configuracoes/");
        }
    }
}
