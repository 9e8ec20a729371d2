/*
 * Entity for one calculation item with no logic of its own: the Valor, Tarifa, Aliq and Icms
 * amounts and Qtde are decimals, codes and types are ints, QtdeAbertura is an int, and AnoMes is
 * its only date.
 */
using System;
using Seldavio.NetCore.Domain.Base.Entidades;

namespace Dominio.ModuloGeral
{
    public class CalcItem : Entidade
    {
        public int Item { get; set; }
        public int TipoOutrascob { get; set; }
        public string PeriodoDicfic { get; set; }
        public int TipoItemDicfic { get; set; }
        public DateTime AnoMes { get; set; }
        public int QtdeAbertura { get; set; }
        public int TipoTusdTe { get; set; }
        public decimal IcmsDiferido { get; set; }
        /// <summary>
        /// The Te and Tusd item values sit beside the overall ValorItem, and nothing here derives
        /// one from the others.
        /// </summary>
        public decimal ValorItemTe { get; set; }
        public decimal ValorItemTusd { get; set; }
        public decimal TarifaTe { get; set; }
        public decimal TarifaTusd { get; set; }
        /// <summary>
        /// One of several string markers, along with ItemRecalculo, AtualizarMulta, BasePiscofins,
        /// JaCalculado and BaseIcms; tests on them are string comparisons.
        /// </summary>
        public string PodeExcluir { get; set; }
        public string ItemRecalculo { get; set; }
        public string AtualizarMulta { get; set; }
        /// <summary>
        /// Non-nullable int, so an unset value reads as 0.
        /// </summary>
        public int PkUcMultas { get; set; }
        public string BasePiscofins { get; set; }
        public decimal TarifaRes { get; set; }
        public decimal ValorCofins { get; set; }
        public decimal ValorPis { get; set; }
        public decimal TarifaIcms { get; set; }
        public decimal AliqIcms { get; set; }
        public int TipoItemAlta { get; set; }
        public string JaCalculado { get; set; }
        public int CodigoOutrascobcons { get; set; }
        public int Origem { get; set; }
        public string Acao { get; set; }
        public int Classificacao { get; set; }
        public int TipoItem { get; set; }
        public decimal ValorIcms { get; set; }
        public string BaseIcms { get; set; }
        public decimal ValorItem { get; set; }
        public decimal TarifaAplicada { get; set; }
        public string Referencia { get; set; }
        public decimal Qtde { get; set; }
    }
}
