namespace Wl.Domain
{
    /// <summary>
    /// One payment of a sale; TipoPagamento is the code that AuxiliarSAT maps to the SAT payment method.
    /// </summary>
    public class ModelPagamentoDomain
    {
        public int TipoPagamento { get; set; }
        public decimal Valor { get; set; }
    }
}
