/*
 * Fills a stats panel each time it is enabled. For stages 5, 6 and 7 and for the maze, it shows a
 * clear count and a best time read from encrypted prefs, plus the player's level and name. Each
 * key is PrefsManager.PrefsKey followed by a record name and, for stages, the stage number. For
 * example, the first count uses PrefsKey + "StageClear" + "5". Counts get the localized count
 * suffix and times the localized seconds suffix.
 */
using System.Text;
using UnityEngine;

public class MyInfo : MonoBehaviour
{
    public UILabel C1;
    public UILabel CT1;
    public UILabel C2;
    public UILabel CT2;
    public UILabel C3;
    public UILabel CT3;
    public UILabel C4;
    public UILabel CT4;
    public UILabel Level;
    public UILabel Name;

    /// <summary>
    /// Runs on every enable, so reopening the panel shows counts saved since it was last open.
    /// </summary>
    void OnEnable()
    {
        StringBuilder key = new StringBuilder();
        key.Append(PrefsManager.PrefsKey);
        key.Append("StageClear");
        key.Append("5");

        StringBuilder up = new StringBuilder();
        // A count that was never stored reads as 0 and is shown as 0 with the suffix.
        up.Append(AvoEx.EncryptPrefs.GetInt(key.ToString(), 0).ToString());
        up.Append(LangManager.LM.getLang("count"));
        C1.text = up.ToString();

        StringBuilder key2 = new StringBuilder();
        key2.Append(PrefsManager.PrefsKey);
        key2.Append("StageClear");
        key2.Append("6");

        StringBuilder up2 = new StringBuilder();
        up2.Append(AvoEx.EncryptPrefs.GetInt(key2.ToString(), 0).ToString());
        up2.Append(LangManager.LM.getLang("count"));
        C2.text = up2.ToString();

        StringBuilder key3 = new StringBuilder();
        key3.Append(PrefsManager.PrefsKey);
        key3.Append("StageClear");
        key3.Append("7");

        StringBuilder up3 = new StringBuilder();
        up3.Append(AvoEx.EncryptPrefs.GetInt(key3.ToString(), 0).ToString());
        up3.Append(LangManager.LM.getLang("count"));
        C3.text = up3.ToString();

        StringBuilder key4 = new StringBuilder();
        key4.Append(PrefsManager.PrefsKey);
        key4.Append("MazeClear");

        StringBuilder up4 = new StringBuilder();
        up4.Append(AvoEx.EncryptPrefs.GetInt(key4.ToString(), 0).ToString());
        up4.Append(LangManager.LM.getLang("count"));
        C4.text = up4.ToString();

        StringBuilder keyTIme1 = new StringBuilder();
        keyTIme1.Append(PrefsManager.PrefsKey);
        keyTIme1.Append("StageTime");
        keyTIme1.Append("5");
        // A time of 10000 or more means no record and is shown as a dash. This includes the 10000
        // default returned when the key is absent. Otherwise the value is read again and shown
        // with the seconds suffix.
        if (AvoEx.EncryptPrefs.GetInt(keyTIme1.ToString(), 10000) >= 10000)
        {
            CT1.text = "-";
        }
        else
        {
            StringBuilder up5 = new StringBuilder();
            // This re-read returns the stored value, since the check above found it below 10000.
            up5.Append(AvoEx.EncryptPrefs.GetInt(keyTIme1.ToString(), 0).ToString());
            up5.Append(LangManager.LM.getLang("sec"));
            CT1.text = up5.ToString();
        }

        StringBuilder keyTIme2 = new StringBuilder();
        keyTIme2.Append(PrefsManager.PrefsKey);
        keyTIme2.Append("StageTime");
        keyTIme2.Append("6");
        if (AvoEx.EncryptPrefs.GetInt(keyTIme2.ToString(), 10000) >= 10000)
        {
            CT2.text = "-";
        }
        else
        {
            StringBuilder up5 = new StringBuilder();
            up5.Append(AvoEx.EncryptPrefs.GetInt(keyTIme2.ToString(), 0).ToString());
            up5.Append(LangManager.LM.getLang("sec"));
            CT2.text = up5.ToString();
        }

        StringBuilder keyTIme3 = new StringBuilder();
        keyTIme3.Append(PrefsManager.PrefsKey);
        keyTIme3.Append("StageTime");
        keyTIme3.Append("7");
        if (AvoEx.EncryptPrefs.GetInt(keyTIme3.ToString(), 10000) >= 10000)
        {
            CT3.text = "-";
        }
        else
        {
            StringBuilder up5 = new StringBuilder();
            up5.Append(AvoEx.EncryptPrefs.GetInt(keyTIme3.ToString(), 0).ToString());
            up5.Append(LangManager.LM.getLang("sec"));
            CT3.text = up5.ToString();
        }

        StringBuilder keyTIme4 = new StringBuilder();
        keyTIme4.Append(PrefsManager.PrefsKey);
        keyTIme4.Append("MazeTime");
        // Uses the same 10000 threshold as the stage times, applied to the single maze record,
        // which has no number suffix.
        if (AvoEx.EncryptPrefs.GetInt(keyTIme4.ToString(), 10000) >= 10000)
        {
            CT4.text = "-";
        }
        else
        {
            StringBuilder up5 = new StringBuilder();
            up5.Append(AvoEx.EncryptPrefs.GetInt(keyTIme4.ToString(), 0).ToString());
            up5.Append(LangManager.LM.getLang("sec"));
            CT4.text = up5.ToString();
        }
        // The level is set only when a GameManager exists; otherwise the label keeps its previous
        // text. The name is always set.
        if (GameManager.GM != null)
        {
            Level.text = GameManager.GM.getLevel().ToString();
        }
        Name.text = PrefsManager.PlayerName;
    }
}
