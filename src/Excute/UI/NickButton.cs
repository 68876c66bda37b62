/*
 * Registers a nickname with a web service in two POSTs: a check request, then an add request if
 * the reply is not "exist". OnClicked and OnChanged validate the text first. OnChanged also
 * requires 300 gold and charges it only after the add succeeds. The click flag stops a new request
 * from starting until the current one ends, and dis clears it when the panel closes.
 */
using System.Collections;
using UnityEngine;

public class NickButton : MonoBehaviour
{
    public GameObject Nick;
    public string url = "http://game.example/miro.php";
    string n;
    IEnumerator Add()
    {
        WWWForm sendForm = new WWWForm();
        sendForm.AddField("type", "check");
        sendForm.AddField("name", n);
        WWW www = new WWW(url, sendForm);
        // Waits for the check reply. A transport error or an "exist" reply ends the attempt and
        // clears click so the user can try again.
        yield return www;

        if (!www.isDone)
        {
            yield return null;
        }
        if (www.error != null)
        {
            ViewManager.VM.AlertText.addText("NickName Error", 2f);
            click = false;
        }
        else if (www.text.Trim().Equals("exist"))
        {
            ViewManager.VM.AlertText.addText(LangManager.LM.getLang("nickexist"), 3);
            click = false;
        }
        else
        {
            WWWForm s = new WWWForm();
            s.AddField("type", "add");
            s.AddField("name", n);
            WWW w = new WWW(url, s);
            yield return w;
            if (w.error != null)
            {
                ViewManager.VM.AlertText.addText("NickName Error", 2f);
                click = false;
                www.Dispose();
                yield break;
            }
            w.Dispose();
            // Gold is charged only for a rename, and only after the server has accepted the add.
            if (change)
            {
                GameManager.GM.addGold(-300);
            }

            ViewManager.VM.AlertText.addText(n + LangManager.LM.getLang("nickcreate"), 3);
            // The name is saved under both the bare Nick key and the PrefsKey-prefixed key, and
            // PlayerName is updated for the current session.
            AvoEx.EncryptPrefs.SetString("Nick", n);
            AvoEx.EncryptPrefs.Save();
            ViewManager.VM.inMenu();
            PrefsManager.PlayerName = n;
            AvoEx.EncryptPrefs.SetString(PrefsManager.PrefsKey + "Nick", n);
            Nick.SetActive(false);
            click = false;
        }
        www.Dispose();
    }
    public void OnClicked(string nick)
    {
        if (!click)
        {
            // Rejects names of two characters or fewer, names with a leading space, and names
            // containing "["; each case shows its own localized message.
            if (nick.Length <= 2)
            {
                ViewManager.VM.AlertText.addText(LangManager.LM.getLang("nick3"), 2);
            }
            else if (nick.StartsWith(" "))
            {
                ViewManager.VM.AlertText.addText(LangManager.LM.getLang("nickn"), 2);
            }
            else if (nick.Contains("["))
            {
                ViewManager.VM.AlertText.addText(LangManager.LM.getLang("nickx"), 2);
            }
            else
            {

            n = nick;
            StartCoroutine("Add");
            // Blocks further submissions until Add finishes and clears the flag.
            click = true;
        }
    }
    }
    /// <summary>
    /// click guards against overlapping requests, and change marks a paid rename.
    /// </summary>
    bool click, change;
    public void OnChanged(string nick)
    {
        // The gold check comes first, so a user with less than 300 gold sees the money message
        // even for an invalid name.
        if (GameManager.GM.getGold() >= 300)
        {
            if (!click)
            {
                if (nick.Length <= 2)
                {
                    ViewManager.VM.AlertText.addText(LangManager.LM.getLang("nick3"), 2);
                }
                else if (nick.StartsWith(" "))
                {
                    ViewManager.VM.AlertText.addText(LangManager.LM.getLang("nickn"), 2);
                }
                else if (nick.Contains("["))
                {
                    ViewManager.VM.AlertText.addText(LangManager.LM.getLang("nickx"), 2);
                }
                else
                {

                n = nick;
                change = true;
                StartCoroutine("Add");
                click = true;
                }
            }
        }
        else
        {
            ViewManager.VM.AlertText.addText(LangManager.LM.getLang("menu_needmoney"), 3);
        }
    }
    /// <summary>
    /// Closes the nickname panel and clears click so a later submission is accepted.
    /// </summary>
    public void dis()
    {
        click = false;
        Nick.SetActive(false);
    }
}
