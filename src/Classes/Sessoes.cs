/*
 * Names per-login values: user, company, logon time, search state, menu and messages.
 */
namespace Configuracoes.Classes {

	/// <summary>
	/// Implicit values run 0 to 12, so reordering members renumbers them.
	/// </summary>
	public enum Sessoes : int {
		IdUsuario_Logado,
		NomeUsuario_Logado,
		LoginUsuario_Logado,
		IdEmpresa_Logado,
		NomeEmpresa_Logado,
		DataHora_Logon,
		Dados_Pesquisa,
		Filtros_Pesquisa,
		Menu,
		NumDias_Expiracao,
		AlteraSenha_Login,
		Sigla_Modulo,
		Mensagem_Usuario
	}
}
