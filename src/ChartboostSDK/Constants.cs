/*
 * Declares three integer-backed enums for level categories, click failure reasons and status bar
 * handling, each with explicitly fixed values.
 */
namespace ChartboostSDK
{
	public enum CBLevelType
	{
		HIGHEST_LEVEL_REACHED = 1,
		CURRENT_AREA = 2,
		CHARACTER_LEVEL = 3,
		OTHER_SEQUENTIAL = 4,
		OTHER_NONSEQUENTIAL = 5
	};

	public enum CBClickError
	{
		UriInvalid = 0,
		UriUnrecognized = 1,
		AgeGateFailure = 2,
		Internal = 3
	};
	
	public enum CBStatusBarBehavior
	{
		Ignore		= 0,
		RespectButtons = 1,
		Respect = 2
	};
}
