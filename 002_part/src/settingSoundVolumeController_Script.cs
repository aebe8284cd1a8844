/*
 * Shows the settings screen for music and effects volume as two bars whose fill width is the
 * stored value, from 0 to 300 in steps of 30. Start loads both widths from PlayerPrefs and falls
 * back to 300 when a key is missing. Each plus or minus press changes a width and saves it at once
 * under the same key, so the next Start reads it back. A back button loads the main menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class settingSoundVolumeController_Script : MonoBehaviour
{
    private float originalWidth;
    private float originalHeight;
    private Vector3 scale;
    public GUISkin skin;
    public StartUpSoundController_Script startUpSoundController;
    public Texture progressBarTexture;
    public Texture settingsTexture;
    public Texture progressBarBGTexture;
    public int progressBarWidth_Sound;
    public int progressBarWidth_FX;

    public GUIStyle bgLayerStyle;
    public GUIStyle plusButtonStyle;
    public GUIStyle minusButtonStyle;
    public GUIStyle backButtonStyle;
    public GUIStyle musicLabelStyle;
    public GUIStyle fxLabelStyle;

    public settingSoundVolumeController_Script()
    {
        originalWidth = 1024f;
        originalHeight = 768f;
        // 300 matches the width of the background bar, so the default is a full bar.
        progressBarWidth_Sound = 300;
        progressBarWidth_FX = 300;
    }

    public virtual void Start()
    {
        if (PlayerPrefs.HasKey("progressBarWidth_Sound"))
        {
            progressBarWidth_Sound = PlayerPrefs.GetInt("progressBarWidth_Sound");
        }
        else {
            // A missing key means no press has saved a value yet, so the full width is used.
            progressBarWidth_Sound = 300;
        }
        if (PlayerPrefs.HasKey("progressBarWidth_FX"))
        {
            progressBarWidth_FX = PlayerPrefs.GetInt("progressBarWidth_FX");
        }
        else {
            progressBarWidth_FX = 300;
        }
    }

    public virtual void OnGUI()
    {
        // Same 1024x768 scaling as the race HUD; the background box spans the whole reference
        // layout, so it fills the screen at any resolution.
        scale.x = Screen.width / originalWidth;
        scale.y = Screen.height / originalHeight;
        scale.z = 1f;
        Matrix4x4 matrix = GUI.matrix;
        GUI.skin = skin;
        GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, scale);
        GUI.skin.label.fontSize = 30;

        GUI.Box(new Rect(0f, 0f, originalWidth, originalHeight), string.Empty, bgLayerStyle);

        GUI.DrawTexture(new Rect(650f, 90f, 272f, 30f), settingsTexture);

        if (GUI.Button(new Rect(80f, 626f, 400f, 90f), string.Empty, backButtonStyle)) {
               Application.LoadLevel("mainMenuScene");
        }

        GUI.DrawTexture(new Rect(550f, 220f, 300f, 27f), progressBarBGTexture);
        // The fill is drawn over the 300-wide background from the same origin, so width/300 is the
        // fraction shown; for example, 210 shows 70 percent.
        GUI.DrawTexture(new Rect(550f, 220f, progressBarWidth_Sound, 27f), progressBarTexture);
        if (GUI.Button(new Rect(860f, 202f, 52f, 60f), string.Empty, plusButtonStyle))
        {
            soundProgressInc();
            // The value is saved right after the change, so leaving by the back button keeps it.
            PlayerPrefs.SetInt("progressBarWidth_Sound",progressBarWidth_Sound);
        }
        if (GUI.Button(new Rect(488f, 202f, 52f, 60f),string.Empty, minusButtonStyle))
        {
            soundProgressDec();
            PlayerPrefs.SetInt("progressBarWidth_Sound",progressBarWidth_Sound);
        }

        GUI.DrawTexture(new Rect(550f, 335f, 300f, 27f), progressBarBGTexture);
        GUI.DrawTexture(new Rect(550f, 335f, progressBarWidth_FX, 27f), progressBarTexture);
        if (GUI.Button(new Rect(860f, 317f, 52f, 60f), string.Empty, plusButtonStyle))
        {
            FXProgressInc();
            PlayerPrefs.SetInt("progressBarWidth_FX",progressBarWidth_FX);
        }
        if (GUI.Button(new Rect(488f, 317f, 52f, 60f),string.Empty, minusButtonStyle))
        {
            FXProgressDec();
            PlayerPrefs.SetInt("progressBarWidth_FX",progressBarWidth_FX);
        }

        GUI.Label(new Rect(650f, 170f, 200f, 200f), "MUSIC",musicLabelStyle);
        GUI.Label(new Rect(595f, 285f, 200f, 200f), "SOUNDS FX",musicLabelStyle);

        GUI.matrix = matrix;
    }

    /// <summary>
    /// Grows by 30 only while below 300, so from 270 it reaches 300 and further presses do nothing.
    /// </summary>
    public virtual void soundProgressInc()
    {
        if(progressBarWidth_Sound < 300){
            progressBarWidth_Sound +=30;
        }
    }

    public virtual void soundProgressDec()
    {
        // Shrinks by 30 only while above 0. Starting from a multiple of 30, it stops at 0, which
        // gives 11 levels in all.
        if(progressBarWidth_Sound > 0){
            progressBarWidth_Sound -=30;
        }
    }

    /// <summary>
    /// Uses the same steps and limits as the music bar, applied to the effects width.
    /// </summary>
    public virtual void FXProgressInc()
    {
        if(progressBarWidth_FX < 300){
            progressBarWidth_FX +=30;
        }
    }

    public virtual void FXProgressDec()
    {
        if(progressBarWidth_FX > 0){
            progressBarWidth_FX -=30;
        }
    }
}
