/*
 * Common contract for controllers that show their UI via ShowUI.
 */
namespace BackendLauncher.Interfaces
{
	internal interface IController
	{
		void ShowUI();
	}
}
