-- Stand-in schema, in plain SQLite DDL, of the Oracle host's tables and columns that the library's portable raw SQL reads or writes; applied after EnsureCreated() has made the mapped tables.
create table dual (dummy text);
insert into dual values ('X');

-- Job 17 (chatbot, RepAtendChatBot): bills, Pix, units, reconnection, tickets.
create table fatura (idcodfatura integer primary key, iduc integer, idconsumidor integer, numero_fiscal integer, vcto text, valor_total numeric, motivo_baixa integer, idcalculo integer, tipo_calculo integer, retificado text, refaturamento integer, ano_mes integer);
create table fatura_pix (idcodfatura integer, emvqrcode text);
create table calculo_dados (idcalculo integer primary key, tipo_calculo integer);
create table religacoes (iduc integer, data text, urgencia text, situacao integer);
create table param_atendimento (idparametros integer primary key, idpostoatendimento_web integer, idequipe_web integer);
create table crm_atend_chatbot_web (idatend_chatbot integer, idatendimento integer);
alter table UC add column FONE text;
alter table UC add column FONE_CELULAR text;
alter table CONSUMIDOR add column NOME text;
alter table SOLICITACOES add column IDPROCESSO integer;
alter table SOLICITACOES add column IDSERVICO integer;
