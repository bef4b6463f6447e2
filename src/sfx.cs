/// <summary>
/// Sound ids for playSound3DbyID; switchWeapon picks clips[0].
/// </summary>
public class sfx {
	public const int switchWeapon = 0;
}
