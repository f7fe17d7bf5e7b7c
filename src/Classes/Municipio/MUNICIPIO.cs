using System.Web.UI.WebControls;

namespace Configuracoes.Classes.Municipio
{
    /// <summary>Municipalities (table MUNICIPIO); UF is null outside Brazil.</summary>
    public class MUNICIPIO
    {
        /// <summary>Municipalities for a dropdown: empty item, then value IDMUNICIPIO and text NOME.</summary>
        public ListItem[] GetListaMunicipio(string idMunicipio, string nome, string idPais, string uf, string situacao, string ordem)
        {
            return AcessoDados.Lista(GetMunicipio(idMunicipio, nome, idPais, uf, situacao, ordem), "IDMUNICIPIO", "NOME");
        }

        /// <summary>Null or empty filters are ignored; nome is a part of the name; ordem a column (default NOME).</summary>
        public DsMUNICIPIO.MUNICIPIODataTable GetMunicipio(string idMunicipio, string nome, string idPais, string uf, string situacao, string ordem)
        {
            return new AcessoDados("SELECT IDMUNICIPIO, IDPAIS, UF, NOME, SITUACAO FROM MUNICIPIO")
                .Filtro("IDMUNICIPIO = :IDMUNICIPIO", idMunicipio)
                .Filtro("NOME LIKE :NOME", nome == null ? null : "%" + nome + "%")
                .Filtro("IDPAIS = :IDPAIS", idPais)
                .Filtro("UF = :UF", uf)
                .Filtro("SITUACAO = :SITUACAO", situacao)
                .Preencher(new DsMUNICIPIO.MUNICIPIODataTable(), ordem, "NOME");
        }
    }
}
