/// <summary>
/// Enemy cannon: takes damage, dies and scores as an officer does.
/// </summary>
public class CannonDamageReceiver : OfficerDamageReceiver
{
}
