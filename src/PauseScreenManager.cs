/*
 * Runs the pause overlay. Start finds the SFX and music icons, three mission check boxes, three
 * mission texts and the soul counter under the PauseBg child, and loads the icon textures. Every
 * frame, Update re-syncs the icons with the saved sound settings, the boxes and texts with
 * MissionManager's current three missions, and the counter with StatsManager. It then handles
 * Escape to resume the game. Textures are compared by name before assignment, so frames with no
 * change leave the materials alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseScreenManager : MonoBehaviour {

    private bool IsStoreClosed = true;
    private GameObject _sfxObj;
    private GameObject _musicObj;
    private GameObject _mission1Obj;
    private GameObject _mission2Obj;
    private GameObject _mission3Obj;

    private GameObject _mission1TextObj;
    private GameObject _mission2TextObj;
    private GameObject _mission3TextObj;
    private GameObject _soulCountTextObj;

    private Texture _sfxMuteTex;
    private Texture _sfxOnTex;
    private Texture _musicMuteTex;
    private Texture _musicOnTex;
    private Texture _tickTex;
    private Texture _crossTex;
    /// <summary>
    /// The starting mission whose texts were last written. UpdateMissionDiscription compares
    /// against it so the texts are rewritten only when the set of three missions changes.
    /// </summary>
    private int prevStartMission;
    private Animation _anim;

	void Start () {

        GameObject pauseBgObj = this.gameObject.transform.FindChild("PauseBg").gameObject;
        _sfxObj = pauseBgObj.transform.FindChild("SFX").gameObject;
        _musicObj = pauseBgObj.transform.FindChild("Music").gameObject;

        _sfxMuteTex = Resources.Load("Pause_sfx_off") as Texture;
        _sfxOnTex = Resources.Load("Pause_sfx_on") as Texture;
        _musicMuteTex = Resources.Load("Pause_music_off") as Texture;
        _musicOnTex = Resources.Load("Pause_music_on") as Texture;
        _tickTex = Resources.Load("Tick") as Texture;
        _crossTex = Resources.Load("Cross") as Texture;

        _mission1Obj = pauseBgObj.transform.FindChild("Mission1").transform.FindChild("CheckBox1").gameObject;
        _mission2Obj = pauseBgObj.transform.FindChild("Mission2").transform.FindChild("CheckBox2").gameObject;
        _mission3Obj = pauseBgObj.transform.FindChild("Mission3").transform.FindChild("CheckBox3").gameObject;
        _mission1TextObj = pauseBgObj.transform.FindChild("Mission1").transform.FindChild("Mission1Text").gameObject;
        _mission2TextObj = pauseBgObj.transform.FindChild("Mission2").transform.FindChild("Mission2Text").gameObject;
        _mission3TextObj = pauseBgObj.transform.FindChild("Mission3").transform.FindChild("Mission3Text").gameObject;
        _soulCountTextObj = pauseBgObj.transform.FindChild("Souls").transform.FindChild("SoulCount").gameObject;
    
        UpdateSoundStatus();
        prevStartMission = 0;
        IsStoreClosed = true;
        // Update reads _anim without a null check, so this object needs an Animation component.
        _anim=GetComponent<Animation>();
	}

    void Update() 
    {
        UpdateSoundStatus();
        UpdateMissionStatus();
        UpdateMissionDiscription();
        string tmpStr=string.Empty;
        // Appending the int to an empty string turns it into its decimal text. The counter is
        // refreshed every frame.
        tmpStr+=StatsManager._instance._soulsCollectedTotal;
        _soulCountTextObj.transform.GetComponent<TextMesh>().text=tmpStr;

        // Escape is ignored while the screen's animation is playing.
        if (!_anim.isPlaying)
        {
            // Trace: while the store is open, IsStoreClosed becomes false. The first Escape
            // released after the store closes only sets it back to true. The next Escape sets
            // timeScale to 1, resumes the game and hides this screen.
            if (!GlobalVariables._instance.IsQuitScreenActive && !GlobalVariables._instance.IsStoreActive && Input.GetKeyUp(KeyCode.Escape))
            {
                if (IsStoreClosed)
                {
                    Time.timeScale = 1;
                    GameManager._manager.Resume();
                    UIManager._instance.DeactivatePauseScreen();
                }
                IsStoreClosed = true;
            }
            if (GlobalVariables._instance.IsStoreActive)
            {
                IsStoreClosed = false;
            }
        }
    }

    private void UpdateSoundStatus()
    {
        // A true saved status means muted here. The mute icon is shown and the volume is set to 0,
        // but only on the frame the icon switches, because of the name check.
        if (GlobalVariables._instance.GetSavedSFXStatus())
        {
            if (_sfxObj.renderer.material.mainTexture.name != _sfxMuteTex.name)
            {
                GlobalVariables._instance._soundManagerInst.SetSFXVolume(0);
                _sfxObj.renderer.material.mainTexture = _sfxMuteTex;
            }
        }
        else
        {
            // This branch only swaps the icon back and does not touch the volume.
            if (_sfxObj.renderer.material.mainTexture.name != _sfxOnTex.name)
                _sfxObj.renderer.material.mainTexture = _sfxOnTex;
        }

        if (GlobalVariables._instance.GetSavedMusicStatus())
        {
            if (_musicObj.renderer.material.mainTexture.name != _musicMuteTex.name)
            {
                GlobalVariables._instance._soundManagerInst.SetMusicVolume(0);
           
                _musicObj.renderer.material.mainTexture = _musicMuteTex;
            }
        }
        else
        {
            if (_musicObj.renderer.material.mainTexture.name != _musicOnTex.name)
                _musicObj.renderer.material.mainTexture = _musicOnTex;
        }
    }

    private void UpdateMissionStatus()
    {
        // missionIndex 1 to 3 pairs each consecutive mission id with its check box. Example: with
        // _startingMission 4, ids 4, 5 and 6 go to boxes 1, 2 and 3.
        int missionIndex = 1;
        int startingMission = MissionManager._instance._startingMission;
       
        Dictionary<int, bool> missionStatus = MissionManager._instance.IsMissionCompleted_D;
        for (int i = startingMission; i < startingMission + 3; i++)
        {
            // IsMissionCompleted_D must hold all three ids. A missing key makes the indexer throw
            // KeyNotFoundException, which ends the rest of this Update call.
            if (missionStatus[i] == true)
            {
                if (missionIndex == 1)
                {
                    if (_mission1Obj.renderer.material.mainTexture.name != _tickTex.name)
                        _mission1Obj.renderer.material.mainTexture = _tickTex;
                }
                else if (missionIndex == 2)
                {
                    if (_mission2Obj.renderer.material.mainTexture.name != _tickTex.name)
                        _mission2Obj.renderer.material.mainTexture = _tickTex;
                }
                else if (missionIndex == 3)
                {
                    if (_mission3Obj.renderer.material.mainTexture.name != _tickTex.name)
                        _mission3Obj.renderer.material.mainTexture = _tickTex;
                }
            }
            else
            {
                if (missionIndex == 1)
                {
                    if (_mission1Obj.renderer.material.mainTexture.name != _crossTex.name)
                        _mission1Obj.renderer.material.mainTexture = _crossTex;
                }
                else if (missionIndex == 2)
                {
                    if (_mission2Obj.renderer.material.mainTexture.name != _crossTex.name)
                        _mission2Obj.renderer.material.mainTexture = _crossTex;
                }
                else if (missionIndex == 3)
                {
                    if (_mission3Obj.renderer.material.mainTexture.name != _crossTex.name)
                        _mission3Obj.renderer.material.mainTexture = _crossTex;
                }
            }
            missionIndex++;
        }
    }

    private void UpdateMissionDiscription()
    {
        int startingMission = MissionManager._instance._startingMission;
        if (prevStartMission != startingMission)
        {
            // The same key rule as the completion map applies: ids startingMission to
            // startingMission + 2 must be present.
            Dictionary<int, string> missionText = MissionManager._instance._missionText_D;
            for (int i = 0; i < 3; i++)
            {
                if (i == 0)
                {
                    _mission1TextObj.transform.GetComponent<TextMesh>().text = missionText[startingMission + i];
                }
                else if (i == 1)
                {
                    _mission2TextObj.transform.GetComponent<TextMesh>().text = missionText[startingMission + i];
                }
                else if (i == 2)
                {
                    _mission3TextObj.transform.GetComponent<TextMesh>().text = missionText[startingMission + i];
                }
            }
            // Recorded only after all three texts are set, so if an indexer throws above, the next
            // frame tries again.
            prevStartMission = startingMission;
        }
    }
}
