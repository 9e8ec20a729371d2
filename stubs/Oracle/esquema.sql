-- Stand-in schema, in plain SQLite DDL, of the Oracle host's tables and columns that the library's portable raw SQL reads or writes; applied after EnsureCreated() has made the mapped tables.
create table dual (dummy text);
insert into dual values ('X');

-- Jobs 5 (RepUsuario.RecuperarUCsAntigaConsumidor), 6, 7, 8, 9, 11: company data and switches, integration settings,
-- notifications, billing simulation. fatura and atendimento hold only the columns these queries read.
create table empresas (idempresa integer primary key, idcidade integer, nome text, inscricao text, cep text,
                       bairro text, endereco text, numero_end text);
create table cidades (idcidade integer primary key, nome text, uf text);
create table param_com_outros (usa_digito_uc text);
alter table PARAM_CRM add column USA_DENUNCIA_IRREG_AV_LOGIN text;
alter table PARAM_CRM add column USA_DESLIGAMENTO_AV_LOGIN text;
alter table PARAM_CRM add column USA_FALTA_ENERGIA_AV_LOGIN text;
alter table PARAM_CRM add column USA_EXTRATO_LEITURAS_GD_AV text;
alter table PARAM_CRM add column USA_TROCA_TITULARIDADE text;
create table use_configuracaoservicodocs (hash text);
create table use_usuarios (idusuario integer primary key, usuario text);
create table use_usuarios_token_relatorio (idusuario integer, token text, datahora text);
create table crm_config_uc_push (idsequencial integer primary key, iduc integer, sistema_operacional text, token text,
                                 iddispositivo text);
create table crm_notificacoes (idseqnotificacoes integer primary key, texto text, status text,
                               idsequencial_cfg_uc integer, origem integer);
alter table UC add column TIPO_MED_QH text;
alter table UC add column COBRAR_QH text;
alter table UC add column TRIBUTADO text;
alter table FECHAMENTO_FATURAMENTO add column FECHADO text;
create table fatura (iduc integer, idconsumidor integer, numero_fiscal integer, retificado text);
create table atendimento (iduc integer, idconsumidor integer, procedente text);
