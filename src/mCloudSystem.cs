/*
 * Backs up the player's stats, store purchases and drop items to cloud storage and restores them.
 * The save and load buttons each open a confirm popup. On Yes, OnSaveGame gathers values from
 * PlayerPrefsSystem, ObscuredPrefs and DropItemSystem into one JSON object, encrypts its text and
 * passes the UTF-8 bytes to CloudSystem.Save. OnLoadGame calls CloudSystem.Load, whose success
 * callback decrypts and parses the bytes, then writes each key back using the same names and loop
 * ranges. Both key sets must stay in step, or a load will miss values.
 */
using UnityEngine;
using System;
using System.Linq;
using Boomlagoon.JSON;
using CodeStage.AntiCheat.ObscuredTypes;

public class mCloudSystem : MonoBehaviour {

    public void OnClickSave() {
        UIPopUp.ShowPopUp (Localization.Get ("Do you really want to save the game"), Localization.Get ("Yes"), OnSaveGame, Localization.Get ("No"), OnClosePopUp);
    }

    public void OnClickLoad() {
        UIPopUp.ShowPopUp (Localization.Get ("Do you really want load the game"), Localization.Get ("Yes"), OnLoadGame, Localization.Get ("No"), OnClosePopUp);
    }

    private void OnClosePopUp() {
        UIPopUp.HidePopUp ("Statistics");
    }

    private void OnSaveGame() {
        JSONObject jsonSave = new JSONObject ();
        jsonSave.Add ("Name", PlayerPrefsSystem.GetPlayerName ());
        jsonSave.Add ("Kills", PlayerPrefsSystem.GetKills ());
        jsonSave.Add ("Deaths", PlayerPrefsSystem.GetDeath ());
        jsonSave.Add ("Money", PlayerPrefsSystem.GetMoney ());
        jsonSave.Add ("Rounds", PlayerPrefsSystem.GetRounds ());
        jsonSave.Add ("WinRounds", PlayerPrefsSystem.GetWinRounds ());
        jsonSave.Add ("LostRounds", PlayerPrefsSystem.GetLostRounds ());
        jsonSave.Add ("Kicks", PlayerPrefsSystem.GetKicks ());
        // Writes keys Purchased0@1 to Purchased0@4, four flags in all; index 0 is never saved.
        for (int i = 1; i < 5; i++) {
            jsonSave.Add ("Purchased0@" + i, ObscuredPrefs.GetBool ("Purchased0@" + i));
        }
        jsonSave.Add ("SelectStore0", ObscuredPrefs.GetInt ("SelectStore0"));
        // Writes keys Purchased1@0 to Purchased1@10, eleven flags in all.
        for (int i = 0; i < 11; i++) {
            jsonSave.Add ("Purchased1@" + i, ObscuredPrefs.GetBool ("Purchased1@" + i));
        }
        // An unset SelectStore1 is saved as -1, while SelectStore0 above takes the library's
        // default.
        jsonSave.Add ("SelectStore1", ObscuredPrefs.GetInt ("SelectStore1", -1));
        // Item ids are joined with '|', so ids a, b and c become "a|b|c"; LoadingData splits on
        // the same character.
        string idDropItem = string.Join ("|", DropItemSystem.instance.LoadDropItem ().ToArray ());
        jsonSave.Add ("DropItem", idDropItem);
        string idSelectDropItem = string.Join ("|", DropItemSystem.instance.LoadSelectedDropItem ().ToArray ());
        jsonSave.Add ("SelectDropItem", idSelectDropItem);
        string data = EncryptDecryptSystem.encryptData (jsonSave.ToString ());
        System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding ();
        var dataSave = encoding.GetBytes (data);
        CloudSystem.Save (dataSave);
        mShowToast.ShowLabel (Localization.Get ("Saving") + "...", 5f);
        UIPopUp.HidePopUp ("Statistics");
    }

    private void OnLoadGame() {
        UIPopUp.ShowText (Localization.Get ("Please wait") + "...");
        // The wait text stays up until LoadFailed replaces it or LoadComplete switches scene.
        CloudSystem.Load (LoadComplete, LoadFailed);
    }

    private void LoadComplete(byte[] data) {
        LoadingData (data);
    }

    private void LoadFailed() {
        UIPopUp.ShowText (Localization.Get ("Saving not found"), 2f, "Statistics");
    }

    private void LoadingData(byte[] data) {
        string decryptData = EncryptDecryptSystem.decryptData (System.Text.Encoding.Default.GetString (data));
        JSONObject jsonSave = JSONObject.Parse (decryptData);
        PlayerPrefsSystem.SetPlayerName (jsonSave.GetString ("Name"));
        // JSON numbers are read as floating point and cast to int, which drops any fraction.
        PlayerPrefsSystem.SetKills ((int)jsonSave.GetNumber ("Kills"));
        PlayerPrefsSystem.SetDeath ((int)jsonSave.GetNumber ("Deaths"));
        PlayerPrefsSystem.SetMoney ((int)jsonSave.GetNumber ("Money"));
        PlayerPrefsSystem.SetRounds ((int)jsonSave.GetNumber ("Rounds"));
        PlayerPrefsSystem.SetWinRounds ((int)jsonSave.GetNumber ("WinRounds"));
        PlayerPrefsSystem.SetLostRounds ((int)jsonSave.GetNumber ("LostRounds"));
        PlayerPrefsSystem.SetKicks ((int)jsonSave.GetNumber ("Kicks"));
        for (int i = 1; i < 5; i++) {
            ObscuredPrefs.SetBool ("Purchased0@" + i, jsonSave.GetBoolean ("Purchased0@" + i));
        }
        ObscuredPrefs.SetInt ("SelectStore0", (int)jsonSave.GetNumber ("SelectStore0"));
        for (int i = 0; i < 11; i++) {
            ObscuredPrefs.SetBool ("Purchased1@" + i, jsonSave.GetBoolean ("Purchased1@" + i));
        }
        ObscuredPrefs.SetInt ("SelectStore1", (int)jsonSave.GetNumber ("SelectStore1"));
        // An empty saved string splits into a list holding one empty entry, not an empty list.
        DropItemSystem.instance.SaveDropItem (jsonSave ["DropItem"].Str.Split ('|').ToList ());
        DropItemSystem.instance.SaveSelectedDropItem (jsonSave ["SelectDropItem"].Str.Split ('|').ToList ());
        // This runs only after every value is written, so Menu starts from the restored data.
        Application.LoadLevel ("Menu");
    }
}
