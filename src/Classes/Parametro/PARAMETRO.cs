namespace Configuracoes.Classes.Parametro
{
    /// <summary>System parameters (table PARAMETRO), one value per company, module, group and name.</summary>
    public class PARAMETRO
    {
        /// <summary>Null or empty filters are ignored.</summary>
        public DsPARAMETRO.PARAMETRODataTable GetParametro(string idEmpresa, string sigla, string idParametro, string grupo, string nome, string ano)
        {
            return new AcessoDados("SELECT IDPARAMETRO, IDEMPRESA, SIGLA, GRUPOPARAMETRO, NOMEPARAMETRO, VALORPARAMETRO, ANO FROM PARAMETRO")
                .Filtro("IDEMPRESA = :IDEMPRESA", idEmpresa)
                .Filtro("SIGLA = :SIGLA", sigla)
                .Filtro("IDPARAMETRO = :IDPARAMETRO", idParametro)
                .Filtro("GRUPOPARAMETRO = :GRUPOPARAMETRO", grupo)
                .Filtro("NOMEPARAMETRO = :NOMEPARAMETRO", nome)
                .Filtro("ANO = :ANO", ano)
                .Preencher(new DsPARAMETRO.PARAMETRODataTable(), null, "IDPARAMETRO");
        }

        /// <summary>VALORPARAMETRO of the first matching row; null when there is none.</summary>
        public string GetValorParametro(string idEmpresa, string sigla, string idParametro, string grupo, string nome, string ano)
        {
            DsPARAMETRO.PARAMETRODataTable dt = GetParametro(idEmpresa, sigla, idParametro, grupo, nome, ano);
            return dt.Count == 0 || dt[0].IsVALORPARAMETRONull() ? null : dt[0].VALORPARAMETRO;
        }
    }
}
