// Stands in for the Spine runtime: only the namespace that ShopManager imports; nothing of it is used.
namespace Spine.Unity
{
	internal class Unused { }
}
