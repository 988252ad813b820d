// Stand-in for the Play services plug-in that JSUseExample messages (a sign-in service, not
// rebuilt): asked to connect, it answers at once that the player is connected, on the same
// GameObject.
public class CSharpAPIHelper : UnityEngine.MonoBehaviour
{
	public void ConnectToPlaySertivce() { gameObject.SendMessage("PlayerConnectd"); }
}
