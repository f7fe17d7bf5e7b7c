/*
 * Reads the series a school offers, joined with their level, modality and shift names, and turns
 * them into dropdown items. GetEscLocalSerie builds the query from Consulta through AcessoDados,
 * adding one AND condition for each non-empty argument. Both list methods call it and hand the
 * result to AcessoDados.Lista, which puts an empty item first.
 */
using System.Data;
using System.Web.UI.WebControls;

namespace Configuracoes.Classes.EscLocalSerie
{
    /// <summary>Series (with level, modality and shift) that a school offers (table ESCLOCALSERIE).</summary>
    public class ESCLOCALSERIE
    {
        /// <summary>
        /// Consulta has no WHERE or ORDER BY because Preencher appends both. The aliases name the
        /// columns that the list methods read and that an ordem argument may name.
        /// </summary>
        private const string Consulta =
            "SELECT ELS.IDLOCAL, S.IDNIVEL AS IDNIVEL, N.DESCRICAO AS DESCRICAONIVEL, ELS.IDSERIE AS IDSERIE, S.DESCRICAO AS DESCRICAOSERIE, " +
            "ELS.IDMODALIDADE AS IDMODALIDADE, M.DESCRICAO AS DESCRICAOMODALIDADE, ELS.IDTURNO AS IDTURNO, T.DESCRICAO AS DESCRICAOTURNO, " +
            "S.DESCRICAO || ' - ' || M.DESCRICAO || ' - ' || T.DESCRICAO AS DESCRICAODETALHADA, ELS.SITUACAO, ELS.ATVSAB, ELS.ATVDOM " +
            "FROM ESCLOCALSERIE ELS JOIN ESCSERIE S ON S.IDSERIE = ELS.IDSERIE JOIN ESCNIVEL N ON N.IDNIVEL = S.IDNIVEL " +
            "JOIN ESCMODALIDADE M ON M.IDMODALIDADE = ELS.IDMODALIDADE JOIN ESCTURNO T ON T.IDTURNO = ELS.IDTURNO";

        /// <summary>Distinct levels the school offers: empty item, then value IDNIVEL and text DESCRICAONIVEL.</summary>
        public ListItem[] GetListaEscNivelByLocal(string idLocal, string situacao)
        {
            // ToTable(true, ...) keeps one row per distinct level, so a level offered with several
            // series, modalities or shifts is listed once. Rows keep the query's IDNIVEL-first
            // order.
            DataTable niveis = GetEscLocalSerie(idLocal, null, null, null, null, null, situacao, null, null)
                .DefaultView.ToTable(true, "IDNIVEL", "DESCRICAONIVEL");
            return AcessoDados.Lista(niveis, "IDNIVEL", "DESCRICAONIVEL");
        }

        /// <summary>Series of a level at the school: value "IDLOCAL;IDSERIE;IDMODALIDADE;IDTURNO", text DESCRICAODETALHADA.</summary>
        public ListItem[] GetListaEscLocalSerieByLocal(string idLocal, string idNivel, string situacao)
        {
            // Only idLocal, idNivel and situacao filter here; the other nulls add no condition.
            DsESCLOCALSERIE.ESCLOCALSERIE_CONSULTADataTable dt = GetEscLocalSerie(idLocal, idNivel, null, null, null, null, situacao, null, null);
            // The expression column is added to this freshly filled table only and is computed
            // from each row's four key columns. It gives every item the composite value that the
            // caller splits on ';'.
            DataColumn chave = dt.Columns.Add("CHAVE", typeof(string), "IDLOCAL + ';' + IDSERIE + ';' + IDMODALIDADE + ';' + IDTURNO");
            return AcessoDados.Lista(dt, chave.ColumnName, "DESCRICAODETALHADA");
        }

        /// <summary>Null or empty filters are ignored; descricao is a part of the series name; ordem a column.</summary>
        public DsESCLOCALSERIE.ESCLOCALSERIE_CONSULTADataTable GetEscLocalSerie(string idLocal, string idNivel, string idEmpresa, string idSerie,
            string idModalidade, string idTurno, string situacao, string descricao, string ordem)
        {
            // The IDEMPRESA condition goes through ESCLOCAL, so it matches the series of every
            // school of that company. The default order sorts by the four key columns.
            return new AcessoDados(Consulta)
                .Filtro("ELS.IDLOCAL = :IDLOCAL", idLocal)
                .Filtro("S.IDNIVEL = :IDNIVEL", idNivel)
                .Filtro("ELS.IDLOCAL IN (SELECT L.IDLOCAL FROM ESCLOCAL L WHERE L.IDEMPRESA = :IDEMPRESA)", idEmpresa)
                .Filtro("ELS.IDSERIE = :IDSERIE", idSerie)
                .Filtro("ELS.IDMODALIDADE = :IDMODALIDADE", idModalidade)
                .Filtro("ELS.IDTURNO = :IDTURNO", idTurno)
                .Filtro("ELS.SITUACAO = :SITUACAO", situacao)
                .Filtro("S.DESCRICAO LIKE :DESCRICAO", descricao == null ? null : "%" + descricao + "%")
                .Preencher(new DsESCLOCALSERIE.ESCLOCALSERIE_CONSULTADataTable(), ordem, "IDNIVEL, IDSERIE, IDMODALIDADE, IDTURNO");
        }
    }
}
