/// <summary>
/// Player motions numbered from zero; MAX_OF_MOTION, last, equals 10, the count before it.
/// </summary>
public enum playerMotion
{
	DEATH,
	START,
	WEAKEN,
	RUN,
	DASH,
	JUMP,
	IDLE,
	BUMP,
	SLIDE,
	HALT,
	MAX_OF_MOTION
}
