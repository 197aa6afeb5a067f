/// <summary>
/// Int constants, not an enum: CustomGameMode compares and switches on an ObscuredInt difficulty.
/// </summary>
public static class CustomGameDifficulty
{
	public const int CasualMode = 0;
	public const int StandardMode = 1;
	public const int TurboMode = 2;
}
