/*
 * Reasons an in-app purchase can fail, with implicit values 0 to 4.
 */
namespace CalveNor.Shared.Store
{
  enum IapFailure
  {
    Deferred,
    Other,
    PurchasingUnavailable,
    SignatureInvalid,
    UserCancelled
  }
}
