// Part of the headless stand-in of the UnityScript/Boo runtime.
namespace Boo.Lang
{
	internal static class BooLangNamespace
	{
	}
}
