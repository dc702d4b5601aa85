// Stand-in for I2 Localization (I2.Loc): src/ only imports the namespace and calls none of its members.
namespace I2.Loc
{
    public static class LocalizationManager
    {
    }
}
