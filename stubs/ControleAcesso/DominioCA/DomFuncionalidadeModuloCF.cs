// Stand-in for the access-control module (ControleAcesso.Classes): audited features of the CF module.
namespace ControleAcesso.Classes.DominioCA
{
    public enum DomFuncionalidadeModuloCF
    {
        INSTITUICAO_ENSINO_INFORMACOES_GERAIS = 1,
        INSTITUICAO_ENSINO_ENDERECO = 2,
        INSTITUICAO_ENSINO_TELEFONE = 3,
        INSTITUICAO_ENSINO_ENDERECO_ELETRONICO = 4,
        USUARIO_EXTERNO_LOCAIS_INSTIT_ENSINO = 5,
        ESC_TURMA = 6,
        ESC_TURMAHOR = 7
    }
}
