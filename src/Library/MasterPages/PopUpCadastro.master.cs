namespace Configuracoes.Library.MasterPages
{
    /// <summary>
    /// Master of the pop-up pages: title and save notice, no menu.
    /// </summary>
    public partial class PopUpCadastro : Consulta
    {
    }
}
