/*
 * Serializable receipt wrapper whose only field is the Payload string.
 */
namespace CalveNor.Shared.Store
{
  [System.Serializable]
  public class ReceiptJson
  {
    public string Payload;
  }
}
