/*
 * Serializable pair of a JSON string and its signature, both plain text.
 */
using System;

namespace CalveNor.Shared.Store
{
  [Serializable]
  public class PayloadJson
  {
    public string json;
    public string signature;
  }
}
