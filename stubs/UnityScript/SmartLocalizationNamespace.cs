// Part of the headless stand-in of the SmartLocalization kit (only its namespace is named by src).
namespace SmartLocalization
{
	internal static class SmartLocalizationNamespace
	{
	}
}
