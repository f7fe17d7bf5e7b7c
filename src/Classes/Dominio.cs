using System.Web.UI.WebControls;

namespace Configuracoes.Classes
{
    /// <summary>
    /// Fixed domains of the module: lists for radio buttons and dropdowns, and coded values.
    /// </summary>
    public static class Dominio
    {
        public enum Dominios { DomEsferaGoverno, DomUF, DomTipoEndereco }

        public enum DomOrigemCadastroEscLocal { Sistema_VTManager = 1 }

        public enum DomOrigemCadastroPessoa { Sistema_VTManager = 1 }

        public enum DomOrgaoEmissorRG { SSP = 1, SJ = 2, DETRAN = 3, OUTROS = 4 }

        private static readonly string[] UFs = { "AC", "AL", "AM", "AP", "BA", "CE", "DF", "ES", "GO", "MA", "MG", "MS", "MT", "PA",
                                                 "PB", "PE", "PI", "PR", "RJ", "RN", "RO", "RR", "RS", "SC", "SE", "SP", "TO" };

        /// <summary>
        /// New items on each call, so a list can add them to its Items without sharing.
        /// </summary>
        public static ListItem[] GetDominio(Dominios dominio)
        {
            switch (dominio)
            {
                case Dominios.DomEsferaGoverno:
                    return new[] { new ListItem("Federal", "1"), new ListItem("Estadual", "2"), new ListItem("Municipal", "3"), new ListItem("Privada", "4") };
                case Dominios.DomTipoEndereco:
                    return new[] { new ListItem("Residencial", "1"), new ListItem("Comercial", "2"), new ListItem("Correspondência", "3") };
                default:
                    ListItem[] itens = new ListItem[UFs.Length];
                    for (int i = 0; i < UFs.Length; i++)
                        itens[i] = new ListItem(UFs[i], UFs[i]);
                    return itens;
            }
        }
    }
}
