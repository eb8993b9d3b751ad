/// <summary>
/// The project's hand: SteamVR's Hand, attached to the hand models.
/// </summary>
public class HackedHand : Valve.VR.InteractionSystem.Hand
{
}
