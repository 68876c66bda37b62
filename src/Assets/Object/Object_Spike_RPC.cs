/*
 * Handles HittingPlayer3 from Object_Spike. Only on the client that owns the view, it shows the
 * victim's name followed by the localized damage text for 3.3 seconds. The view is fetched on the
 * first call.
 */
using UnityEngine;

public class Object_Spike_RPC : MonoBehaviour {
	PhotonView pv;
	[PunRPC]
	public void HittingPlayer3(string names)
	{
		if (pv == null) {
			pv = GetComponent<PhotonView>();
		}
		if (pv.isMine) {
			System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder ();
			stringBuilder.Append (names);
			stringBuilder.Append (LangManager.LM.getLang ("damage"));
			ViewManager.VM.AlertText2.addText (stringBuilder.ToString (), 3.3f);
		}
	}
}
