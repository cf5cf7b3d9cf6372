/*
 * Stock of one size at one stock location of an establishment, with total, reserved and unreserved
 * quantities and extra lead time.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.Models
{
    public class Estoque
    {
        public long Id { get; set; }
        public int Estabelecimento { get; set; }
        public int LocalEstoque { get; set; }
        public string LocalEstoqueDescricao { get; set; }
        public int QuantidadeEstoque { get; set; }
        public int QuantidadeReservas { get; set; }
        /// <summary>
        /// Set on its own; nothing here computes it from the total minus the reserves.
        /// </summary>
        public int QuantidadeDeEstoqueSemReservas { get; set; }
        public string Tamanho { get; set; }
        public string TamanhoDescricao { get; set; }
        public int Acao { get; set; }
        public int PrazoExtra { get; set; }
    }
}
