-- Access-control module (stand-in): companies, users, menu items with per-user rights, audit trail.
CREATE TABLE EMPRESA (
  IDEMPRESA INTEGER PRIMARY KEY,
  NOMEEMPRESA TEXT NOT NULL
);

CREATE TABLE USUARIO (
  IDUSUARIO INTEGER PRIMARY KEY,
  IDEMPRESA INTEGER NOT NULL REFERENCES EMPRESA (IDEMPRESA),
  LOGIN TEXT NOT NULL UNIQUE,
  NOMECOMPLETO TEXT NOT NULL,
  CPF TEXT,
  EXTERNO INTEGER NOT NULL DEFAULT 0,      -- 1: user outside the company (related to schools)
  ALTERASENHA INTEGER NOT NULL DEFAULT 0,
  SITUACAO INTEGER NOT NULL DEFAULT 1      -- 1 active, 0 inactive
);

-- Menu of every module; VISIVEL 0 marks pages reached from another page (rights only, not in the menu).
CREATE TABLE ITEMMENU (
  IDITEM INTEGER PRIMARY KEY,
  IDITEMPAI INTEGER REFERENCES ITEMMENU (IDITEM),
  SIGLAMODULO TEXT NOT NULL,
  TEXTO TEXT NOT NULL,
  URL TEXT,
  ORDEM INTEGER NOT NULL,
  VISIVEL INTEGER NOT NULL DEFAULT 1
);

-- A user sees an item only with a row here.
CREATE TABLE USUARIOITEMMENU (
  IDUSUARIO INTEGER NOT NULL REFERENCES USUARIO (IDUSUARIO),
  IDITEM INTEGER NOT NULL REFERENCES ITEMMENU (IDITEM),
  INCLUIR INTEGER NOT NULL DEFAULT 0,
  ALTERAR INTEGER NOT NULL DEFAULT 0,
  EXCLUIR INTEGER NOT NULL DEFAULT 0,
  VISUALIZAR INTEGER NOT NULL DEFAULT 0,
  BOTOESACAOESPECIFICA TEXT,               -- ';'-separated ids of special buttons allowed
  PRIMARY KEY (IDUSUARIO, IDITEM)
);

CREATE TABLE AUDITORIA (
  IDAUDITORIA INTEGER PRIMARY KEY,
  IDEMPRESA INTEGER NOT NULL REFERENCES EMPRESA (IDEMPRESA),
  IDUSUARIO INTEGER NOT NULL REFERENCES USUARIO (IDUSUARIO),
  SIGLAMODULO TEXT NOT NULL,
  HOST TEXT,
  URL TEXT,
  FUNCIONALIDADE INTEGER NOT NULL,
  DATAHORA TEXT NOT NULL,                  -- 'yyyy-MM-dd HH:mm:ss'
  ID1 INTEGER,                             -- the record saved, as the history buttons pass it (Id1, Id2):
  ID2 INTEGER                              -- keyed by the triggers of the module's tables
);
CREATE INDEX IX_AUDITORIA_FUNC ON AUDITORIA (SIGLAMODULO, FUNCIONALIDADE);

INSERT INTO EMPRESA VALUES (1, 'EMPRESA PADRAO');

INSERT INTO USUARIO (IDUSUARIO, IDEMPRESA, LOGIN, NOMECOMPLETO, CPF, EXTERNO) VALUES
  (1, 1, 'admin', 'ADMINISTRADOR', NULL, 0),
  (2, 1, 'externo', 'USUARIO EXTERNO', '52998224725', 1),
  (3, 1, 'externo2', 'USUARIO EXTERNO 2', NULL, 1);

-- The search pages open with acao=7 (Cancelar): a fresh search table, not the one another search page left.
INSERT INTO ITEMMENU (IDITEM, IDITEMPAI, SIGLAMODULO, TEXTO, URL, ORDEM, VISIVEL) VALUES
  (1, NULL, 'CF', 'CADASTROS', NULL, 1, 1),
  (2, 1, 'CF', 'Instituições de Ensino', '~/WebForms/EscLocal/ConsEscLocal.aspx?acao=7', 1, 1),
  (3, 1, 'CF', 'Turmas', '~/WebForms/EscTurma/ConsEscTurma.aspx?acao=7', 2, 1),
  (4, 1, 'CF', 'Parâmetros do Sistema', '~/WebForms/Parametro/CadParametro.aspx', 3, 1),
  (5, 1, 'CF', 'Confirmação de Pré-Cadastro', '~/WebForms/Cartao/ConfirmPreCadastro.aspx', 4, 1),
  (6, NULL, 'CF', 'CONTROLE DE ACESSO', NULL, 2, 1),
  (7, NULL, 'CF', 'VT MANAGER', NULL, 3, 1),
  (8, NULL, 'CF', 'Sair', NULL, 4, 1),
  (9, 2, 'CF', 'Instituição de Ensino', '~/WebForms/EscLocal/CadEscLocal.aspx', 1, 0),
  (10, 2, 'CF', 'Usuários da Instituição', '~/WebForms/EscLocal/CadEscLocalUsuario.aspx', 2, 0),
  (11, 3, 'CF', 'Turma', '~/WebForms/EscTurma/CadEscTurma.aspx', 1, 0),
  (12, 9, 'CF', 'Endereço', '~/WebForms/PopUp/PopUpCadEndereco.aspx', 1, 0),
  (13, 9, 'CF', 'Telefone', '~/WebForms/PopUp/PopUpCadTelefone.aspx', 2, 0),
  (14, 9, 'CF', 'Endereço Eletrônico', '~/WebForms/PopUp/PopUpCadEnderecoEletronico.aspx', 3, 0);

-- admin: every CF right; the external users may only sign out.
INSERT INTO USUARIOITEMMENU (IDUSUARIO, IDITEM, INCLUIR, ALTERAR, EXCLUIR, VISUALIZAR, BOTOESACAOESPECIFICA)
  SELECT 1, IDITEM, 1, 1, 1, 1, CASE IDITEM WHEN 2 THEN 'btnRelUsuario' END FROM ITEMMENU WHERE SIGLAMODULO = 'CF';
INSERT INTO USUARIOITEMMENU (IDUSUARIO, IDITEM) VALUES (2, 8), (3, 8);
