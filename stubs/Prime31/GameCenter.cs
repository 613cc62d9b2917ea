// Stand-in for Prime31's Game Center (iOS) plugin: the two types the scripts name; nothing of them is used.
public class GameCenterLeaderboard {}

public class GameCenterAchievementMetadata {}
