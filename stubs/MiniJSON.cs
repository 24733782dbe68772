// Stands in for MiniJSON: only the namespace that MainMenuManager imports; nothing of it is used.
namespace MiniJSON
{
	internal class Unused { }
}
