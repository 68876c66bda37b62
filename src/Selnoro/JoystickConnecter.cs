/*
 * Forwards joystick movement, stop, death and chat calls to the assigned Player_Controller; calls
 * made while PC is null do nothing. Chat goes to all clients as an RPC.
 */
using UnityEngine;

public class JoystickConnecter : MonoBehaviour {
    public Player_Controller PC;

    public void Move(Vector2 vec) {
        if(PC != null) {
            PC.Control(vec);
        }
    }
    public void MoveEnd() {
        if(PC != null) {
            PC.Controld();
        }
    }
    public void Dead() {
        if(PC != null) {
            PC.Dead();
        }
    }
    public void ChatSend(string s) {
        if(PC != null) {
            PC.pv.RPC("Chat", PhotonTargets.All, s);
        }
    }
}
