/// <summary>
/// Transition orders; NONE is 0, so a default-initialized field of this type holds NONE.
/// </summary>
public enum transitOrderEnum
{
	NONE,
	GOTO_RUN_MODE,
	GOTO_DASH_MODE,
	GOTO_DEATH_MODE,
	GOTO_WEAKEN_MODE,
	GOTO_A_MODE_TO_UPGRADE
}
