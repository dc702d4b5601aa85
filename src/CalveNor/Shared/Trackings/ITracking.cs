/*
 * Contract for a tracking service: an Initialize call and a trackIfSandboxBroken flag.
 */
namespace CalveNor.Shared.Trackings
{
  public interface ITracking
  {
    bool trackIfSandboxBroken { get; }
    void Initialize();
  }
}
