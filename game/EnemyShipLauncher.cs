/// <summary>
/// Harbour and shark ships' guns: fire at the target like an enemy cannon.
/// </summary>
public class EnemyShipLauncher : EnemyCannonLauncher
{
}
