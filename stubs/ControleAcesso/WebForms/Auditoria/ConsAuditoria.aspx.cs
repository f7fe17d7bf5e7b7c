// Stand-in for the access-control module: audit history of one record of a module feature (query string Sigla, Func,
// Id1 and, where given, Id2, Titulo).
using System;
using System.Configuration;
using System.Data;
using System.Data.OracleClient;
using System.Web.UI.WebControls;

namespace ControleAcesso.WebForms.Auditoria
{
    public class ConsAuditoria : System.Web.UI.Page
    {
        protected Label lblTitulo;
        protected GridView grdAuditoria;

        protected void Page_Load(object sender, EventArgs e)
        {
            if (IsPostBack)
                return;

            lblTitulo.Text = Request.QueryString["Titulo"];

            int funcionalidade;
            int.TryParse(Request.QueryString["Func"], out funcionalidade);
            string id2 = Request.QueryString["Id2"];

            DataTable dados = new DataTable();
            using (OracleConnection conn = new OracleConnection(ConfigurationManager.ConnectionStrings["ConnectionStringOracleProvider"].ConnectionString))
            using (OracleCommand cmd = new OracleCommand(
                "SELECT strftime('%d/%m/%Y %H:%M:%S', A.DATAHORA) AS DATAHORA, U.NOMECOMPLETO, A.HOST, A.URL " +
                "FROM AUDITORIA A JOIN USUARIO U ON U.IDUSUARIO = A.IDUSUARIO " +
                "WHERE A.SIGLAMODULO = :SIGLA AND A.FUNCIONALIDADE = :FUNC AND A.ID1 = :ID1" +
                (id2 == null ? "" : " AND A.ID2 = :ID2") + " ORDER BY A.DATAHORA DESC, A.IDAUDITORIA DESC", conn))
            {
                cmd.Parameters.AddWithValue("SIGLA", Request.QueryString["Sigla"]);
                cmd.Parameters.AddWithValue("FUNC", funcionalidade);
                cmd.Parameters.AddWithValue("ID1", Request.QueryString["Id1"]);
                if (id2 != null)
                    cmd.Parameters.AddWithValue("ID2", id2);
                new OracleDataAdapter(cmd).Fill(dados);
            }

            grdAuditoria.DataSource = dados;
            grdAuditoria.DataBind();
        }
    }
}
