/// <summary>
/// Four pattern names, numbered from zero in declared order, so HIGHT_FIX is 0.
/// </summary>
public enum patternEnum
{
	HIGHT_FIX,
	LOOKAT,
	SMOOTH_1,
	SMOOTH_2
}
