/*
 * Runs a countdown on the master client once per second. It shows a Ready alert on even ticks and
 * resets the local player's Playtime on every tick. At tick 10 it sends the Start alert to all
 * clients and removes the fence over the network.
 */
using UnityEngine;

public class Object_Fence : MonoBehaviour
{

    int i;
    private PhotonView pv;
    public Player_Controller PC;
    void Start()
    {
        pv = GetComponent<PhotonView>();
        PC = GameManager.GM.PlayerTransform;
        Invoke("Ref", 1f);
    }
    void Ref()
    {
        if (PhotonNetwork.isMasterClient)
        {
            if (i >= 10)
            {
                pv.RPC("AlertStart", PhotonTargets.All, null); PhotonNetwork.Destroy(gameObject);
            }
            else if (i % 2 == 0)
            {
                ViewManager.VM.AlertText2.addTextDonstart(LangManager.LM.getLang("Ready"), 2f);
            }
            if (PC != null)
            {
                PC.Playtime = 0f;
            }
        }
        // Reschedules itself every second on every client, but only the master client's ticks do
        // anything. i counts the ticks.
        Invoke("Ref", 1f); i++;
    }
    [PunRPC]
    void AlertStart()
    { ViewManager.VM.AlertText.addText(LangManager.LM.getLang("Start"), 4); }
}
