-- Stand-in schema, in plain SQLite DDL, of the Oracle host's tables and columns that the library's portable raw SQL reads or writes; applied after EnsureCreated() has made the mapped tables.
create table dual (dummy text);
insert into dual values ('X');

-- Host tables and columns shared by several repositories: tickets, bills, units, consumers.
create table atendimento (idatendimento integer primary key, idatendimento_pai integer, data_inicial text, data_final text, tipo_atend_web text, procedente text, classificacao integer, subclassificacao integer, detalhe integer, iduc integer, idconsumidor integer);
create table fatura (idcodfatura integer primary key, iduc integer, idconsumidor integer, numero_fiscal integer, ano_mes text, vcto text, valor_total numeric, pagto text, motivo_baixa integer, idcalculo integer, tipo_calculo integer, retificado text, refaturamento integer);
alter table UC add column FONE text;
alter table UC add column FONE_CELULAR text;
alter table UC add column EMAIL text;
alter table CONSUMIDOR add column NOME text;

-- RepUc: a unit's tickets, bills, nickname/contact/view data, scheduled shutdowns.
-- Tickets with attachments.
create table crm_desligamento (idatendimento integer, inscricao text);
create table crm_uc_autoleitura (idatendimento integer, inscricao text);
create table crm_troca_titularidade (idatendimento integer, inscricao_novo_consu text);
-- Restrictions on issuing a bill copy.
create table uc_trrestricao_corte (iduc integer, tipo text, permite_emissao_2via text);
create table consumidor_trrestricao_corte (idconsumidor integer, tipo text, permite_emissao_2via text);
create table fatura_restricao_corte (idcodfatura integer, situacao integer, permite_emissao_2via text);
create table atendimento_config_aviso (classificacao integer, subclassificacao integer, detalhe integer, bloquear_emissao_2via text);
-- Nickname and icon; the view V_ATENDIMENTO_UC stands here as a plain table.
create table av_uc (iduc integer primary key, icone integer, apelido text);
create table v_atendimento_uc (iduc integer, ruas_tipo text, ruas_nome text, numero_endereco integer, micro_geracao text, tem_auto_leitura text, ligado text, idgrupofat integer, idmotivodeslig integer);
-- Shutdown notice settings.
create table param_cod_sms (forma_envio_deslig integer, agrupa_envio_deslig text);

-- Chatbot (RepAtendChatBot): Pix, reconnection, tickets.
create table fatura_pix (idcodfatura integer, emvqrcode text);
create table calculo_dados (idcalculo integer primary key, tipo_calculo integer);
create table religacoes (iduc integer, data text, urgencia text, situacao integer);
create table param_atendimento (idparametros integer primary key, idpostoatendimento_web integer, idequipe_web integer);
create table crm_atend_chatbot_web (idatend_chatbot integer, idatendimento integer);
alter table SOLICITACOES add column IDPROCESSO integer;
alter table SOLICITACOES add column IDSERVICO integer;

-- RepUsuario.RecuperarUCsAntigaConsumidor, company data and switches, integration settings, notifications,
-- billing simulation, adhesion contracts.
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
