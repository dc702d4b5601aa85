/*
 * Plain product record holding the price both as formatted text and as a decimal.
 */
namespace CalveNor.Shared.Store
{
  public class IapProduct
  {
    public string id;
    public bool isConsumable;
    public string title;
    public string formattedPrice;
    public decimal price;
    public string currencyCode;
  }
}
