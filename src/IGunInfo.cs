/*
 * The player's ammunition as the fight HUD reads it.
 */
public interface IGunInfo
{
	int CurrentAmmoRemain { get; }
	int TotalAmmo { get; }
}
