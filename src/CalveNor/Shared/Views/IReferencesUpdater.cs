/*
 * Contract for objects that refresh their references when UpdateReferences is called.
 */
namespace CalveNor.Shared.Views
{
	public interface IReferencesUpdater
	{
		void UpdateReferences();
	}
}
