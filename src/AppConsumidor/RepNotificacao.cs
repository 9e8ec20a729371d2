/*
 * Returns the push notifications stored for one consumer unit. Each row carries the device's
 * operating system, token and device id from the unit's push configuration. The query runs as raw
 * SQL through MultiBancoRepositorioBase.SqlQuery on the Contexto given to the constructor. Its
 * rows are read directly into NotificacoesPush with no further mapping.
 */
using Dominio.AppConsumidor.Notificacoes;
using System.Collections.Generic;
using System.Linq;
using Seldavio.NetCore.Repositorio.Base;
using Seldavio.NetCore.Repositorio.Base.Contextos;
using Seldavio.NetCore.Repositorio.Base.Repositorios;

namespace Repositorio.AppConsumidor
{
    public class RepNotificacao : RepCon<NotificacoesPush>, IRepNotificacoes
    {

        private readonly Contexto _contexto;

        public RepNotificacao(Contexto contexto) : base(contexto) 
        {
            _contexto = contexto;
        }



        public List<NotificacoesPush> RecuperaNotificacoes(long codigoUc)
        {

            // The inner join keeps only notifications whose IDSEQUENCIAL_CFG_UC matches a
            // CRM_CONFIG_UC_PUSH row. ORIGEM 10, 20 and 30 get named descriptions, and any other
            // value, null included, becomes 'Genérico'.
            string aux = string.Format(@"SELECT 
                                    CRM_NOTIFICACOES.IDSEQNOTIFICACOES,
                                    CRM_NOTIFICACOES.TEXTO,
                                    CRM_NOTIFICACOES.STATUS,
                                    CRM_NOTIFICACOES.IDSEQUENCIAL_CFG_UC,
                                    CRM_NOTIFICACOES.ORIGEM,
                                    CASE CRM_NOTIFICACOES.ORIGEM
                                        WHEN 10 THEN 'Agência'
                                        WHEN 20 THEN 'Desligamentos programados'
                                        WHEN 30 THEN 'Aviso de Falta de Energia'
                                        ELSE 'Genérico'
                                    END AS descricao_origem,
                                    CRM_CONFIG_UC_PUSH.IDUC,
                                    CRM_CONFIG_UC_PUSH.SISTEMA_OPERACIONAL,
                                    CRM_CONFIG_UC_PUSH.TOKEN,
                                    CRM_CONFIG_UC_PUSH.IDDISPOSITIVO
                                FROM 
                                    CRM_NOTIFICACOES
                                JOIN 
                                    CRM_CONFIG_UC_PUSH
                                ON 
                                    CRM_CONFIG_UC_PUSH.IDSEQUENCIAL = CRM_NOTIFICACOES.IDSEQUENCIAL_CFG_UC
                                WHERE 
                                    iduc = {0}"
                                , codigoUc);

            // This method has no try/catch, so database errors reach the caller unchanged; a unit
            // with no notifications yields an empty list.
            return MultiBancoRepositorioBase.SqlQuery<NotificacoesPush>(_contexto, aux).ToList();
        }
    }
}
