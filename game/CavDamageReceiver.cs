/// <summary>
/// Cavalry lead and riders: take damage, die and score as an officer does.
/// </summary>
public class CavDamageReceiver : OfficerDamageReceiver
{
}
