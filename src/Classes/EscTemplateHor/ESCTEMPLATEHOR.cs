using System.Web.UI.WebControls;

namespace Configuracoes.Classes.EscTemplateHor
{
    /// <summary>Weekly schedule templates (table ESCTEMPLATEHOR): 21 day/period columns holding 0 or 1.</summary>
    public class ESCTEMPLATEHOR
    {
        /// <summary>Templates for a dropdown: empty item, then value IDTEMPLATE and text DESCRICAO.</summary>
        public ListItem[] GetListaEscTemplate(string idTemplate, string descricao, string situacao)
        {
            return AcessoDados.Lista(GetEscTemplateHor(idTemplate, descricao, situacao), "IDTEMPLATE", "DESCRICAO");
        }

        /// <summary>Null or empty filters are ignored; descricao is a part of the name.</summary>
        public DsESCTEMPLATEHOR.ESCTEMPLATEHORDataTable GetEscTemplateHor(string idTemplate, string descricao, string situacao)
        {
            return new AcessoDados("SELECT * FROM ESCTEMPLATEHOR")
                .Filtro("IDTEMPLATE = :IDTEMPLATE", idTemplate)
                .Filtro("DESCRICAO LIKE :DESCRICAO", descricao == null ? null : "%" + descricao + "%")
                .Filtro("SITUACAO = :SITUACAO", situacao)
                .Preencher(new DsESCTEMPLATEHOR.ESCTEMPLATEHORDataTable(), null, "DESCRICAO");
        }
    }
}
