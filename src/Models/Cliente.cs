/*
 * Holds one customer of an order. PedidoRepository.Save writes it to the cliente table with each
 * property name used as a column name, so adding or renaming a property needs the same change in
 * that table.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.Models
{
    /// <summary>
    /// Customer of an order, linked to it through CodigoPedido. Documents, CEP and phones stay
    /// strings.
    /// </summary>
    public class Cliente
    {
        public int Codigo { get; set; }
        public string Nome { get; set; }
        public string TelefoneResidencial { get; set; }
        public string TelefoneCelular { get; set; }
        public string TelefoneComercial { get; set; }
        public string CpfCnpj { get; set; }
        public string InscricaoEstadual { get; set; }
        public string Email { get; set; }
        public string DataNasc { get; set; }
        public string Cep { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Bairro { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        /// <summary>
        /// SavePedidos deletes cliente rows by this code before inserting, so an order saved again
        /// keeps a single customer row.
        /// </summary>
        public int CodigoPedido { get; set; }
    }
}
