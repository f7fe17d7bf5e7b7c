namespace Configuracoes.Library.MasterPages
{
    /// <summary>
    /// Master of the edit pages: the same menu, timer, title and save notice as Consulta.
    /// </summary>
    public partial class Cadastro : Consulta
    {
    }
}
