/*
 * Holds the delivery data of one order. PedidoRepository.Save inserts it into dados_entrega with
 * one column for each property name, so the class and the table must keep the same fields.
 */
using Newtonsoft.Json;

namespace AlneVio.Application.Models
{
    /// <summary>
    /// Delivery recipient and address of an order, linked to it through CodigoPedido.
    /// </summary>
    public class DadosEntrega
    {
        public string Nome { get; set; }
        public string Rg { get; set; }
        public string Endereco { get; set; }
        public string Numero { get; set; }
        public string Complemento { get; set; }
        public string Instrucoes { get; set; }
        public string Bairro { get; set; }
        public string Cep { get; set; }
        public string Cidade { get; set; }
        public string Estado { get; set; }
        public string Email { get; set; }
        public string TelefoneResidencial { get; set; }
        public string TelefoneCelular { get; set; }
        public string TelefoneComercial { get; set; }
        /// <summary>
        /// Rows are deleted by this code before the insert, so fetching an order twice does not
        /// duplicate its delivery row.
        /// </summary>
        public int CodigoPedido { get; set; }
    }
}
