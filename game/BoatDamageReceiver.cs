/// <summary>
/// Harbour boat (SeekerLoopingBoat): dies, scores and pays like a shark boat, throwing one half
/// body per man still aboard.
/// </summary>
public class BoatDamageReceiver : SharkBoatDamageReceiver
{
	public override int GetNumOfMen ()
	{
		return ((SeekerLoopingBoat)GetComponent(typeof(SeekerLoopingBoat))).GetNumOfMen();
	}
}
