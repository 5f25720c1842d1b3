/// <summary>
/// What a Weapon fires: a Light bullet takes a part of a letter's life points, a Heavy one all of
/// them.
/// </summary>
public enum WeaponType {
	Light,
	Heavy
}
