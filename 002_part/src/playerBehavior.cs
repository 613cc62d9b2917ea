/// <summary>
/// Player behaviors numbered from zero; MAX_OF_BEHAVIOR, last, equals 12, the count before it.
/// </summary>
public enum playerBehavior
{
	DEATH,
	START,
	WEAKEN,
	RUN,
	DASH,
	JUMP,
	IDLE,
	HITSTH,
	SLIDE,
	HITTRASHCANWEAKEN,
	GOAL,
	CONTINUE,
	MAX_OF_BEHAVIOR
}
