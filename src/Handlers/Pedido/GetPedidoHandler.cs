namespace AlneVio.Application.Handlers.Pedido
{
    public partial class GetPedidoHandler
    {
        /// <summary>
        /// Held for the handler's lifetime; set only in the constructor, never reassigned.
        /// </summary>
        private readonly AlneVio.Application.Contracts.IPedidoRepository _repository;
        private object response;

        /// <summary>
        /// No null check: a null repository is stored as given.
        /// </summary>
        public GetPedidoHandler(AlneVio.Application.Contracts.IPedidoRepository repository)
        {
            _repository = repository;
        }
    }
}
