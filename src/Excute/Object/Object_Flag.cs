/*
 * A rank flag spawned over the network with instantiation data: [0] is the player name, [1] the
 * rank, [2] the id, and [3] a timestamp stored as a double. Every flag calls GameEndCall and
 * reattaches itself to the map's rankflag parent once a second. The rank-0 flag also starts a
 * countdown from the timestamp. It then repeats an end-wait alert every 2 real-time seconds, 31
 * times in all, ending after count passes 30.
 */
using System.Collections;
using System.Text;
using UnityEngine;

public class Object_Flag : MonoBehaviour
{
    PhotonView pv;
    string name;
    public TextMesh TM;
    private int count;
    public int rank;
    public int id;
    void Start()
    {
        pv = GetComponent<PhotonView>();
        TM.text = (string)pv.instantiationData [0];

        if ((int)pv.instantiationData [1] == 0)
        {
            rank = (int)pv.instantiationData [1];
            // The countdown target is the timestamp plus 61, truncated to an int.
            ViewManager.VM.CountText.setCountTimestamp((int)((double)pv.instantiationData [3] + 61));
            StringBuilder name = new StringBuilder();
            name.Append(pv.instantiationData [0]);
            name.Append(LangManager.LM.getLang("endwait"));
            this.name = name.ToString();
            r = true;
            StartCoroutine("Startthread");
            // Non-owners destroy only the PhotonView component, not the flag itself.
            if (!pv.isMine)
            {
                Destroy(pv);
            }
        }

        id = (int)pv.instantiationData [2];

        GameManager.GM.GameEndCall();
        InvokeRepeating("Parent", 1f, 1f);
        transform.parent = GameManager.GM.MM.rankflag;
    }
    void Parent()
    {
        transform.parent = GameManager.GM.MM.rankflag;
    }
    bool r;
    IEnumerator Startthread()
    {
        while (r)
        {
            count++;
            if (count > 30)
            {
                r = false;
            }
            if (pv == null)
            {
                pv = GetComponent<PhotonView>();
            }
            if (name == null)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append((string)pv.instantiationData [0]);
                sb.Append(LangManager.LM.getLang("endwait"));
                name = sb.ToString();
                TM.text = (string)pv.instantiationData [0];
            }
            ViewManager.VM.AlertText2.addTextDonstart(name, 3f);
            yield return new WaitForSecondsRealtime(2f);
        }
    }
}
