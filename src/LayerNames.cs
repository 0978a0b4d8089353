/// <summary>
/// The names of the cannonball layers, as the scene names them. The projectile, the bullseye and
/// the ragdoll tell what they hit by these.
/// </summary>
public class LayerNames
{
	public const string LAYERNAME_GAMEFINISHED = "GameFinished";
	public const string LAYERNAME_PLAYER = "Player";
	public const string LAYERNAME_PLAYERFINAL = "PlayerFinal";
	public const string LAYERNAME_WOODENCRATE = "WoodenCrate";
	public const string LAYERNAME_PLAYERRAGDOLL = "PlayerRagdoll";
	public const string LAYERNAME_PROJECTILEBOB = "ProjectileBob";
}
