/// <summary>
/// The screen's walls as bit flags, so that Steer.WallsToAvoid can hold several of them.
/// </summary>
[System.Flags]
public enum WallCollison {
	NoWallCollision = 0,
	LeftWall = 1,
	RightWall = 2,
	BottomWall = 4,
	TopWall = 8
}
