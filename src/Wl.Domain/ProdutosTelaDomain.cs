namespace Wl.Domain
{
    /// <summary>
    /// A product as listed on the sale screen.
    /// </summary>
    public class ProdutosTelaDomain
    {
        public int ID { get; set; }
        public string LbText { get; set; }
        public string NCM { get; set; }
        public int qtd { get; set; }
        public decimal LbPreco { get; set; }
        public string IdExterno { get; set; }
    }
}
