/// <summary>
/// Boat guys and shark boat guys: take damage, die and score as an officer does.
/// </summary>
public class DamageReceiverBoatGuy : OfficerDamageReceiver
{
}
