using System.Data;
using System.Web.UI.WebControls;

namespace Configuracoes.Classes.Pais
{
    /// <summary>Countries (table PAIS).</summary>
    public class PAIS
    {
        /// <summary>Countries for a dropdown: empty item, then value IDPAIS and text NOME, by name.</summary>
        public ListItem[] GetListaPaises(string idPais, string nome, string situacao)
        {
            DataTable dt = new AcessoDados("SELECT IDPAIS, NOME, SITUACAO FROM PAIS")
                .Filtro("IDPAIS = :IDPAIS", idPais)
                .Filtro("NOME LIKE :NOME", nome == null ? null : "%" + nome + "%")
                .Filtro("SITUACAO = :SITUACAO", situacao)
                .Preencher(new DataTable("PAIS"), null, "NOME");
            return AcessoDados.Lista(dt, "IDPAIS", "NOME");
        }
    }
}
