/*
 * Popup that collects level feedback from a difficulty slider, an optional emotion toggle and free
 * text. Submitting sends these to the tracker, appends the last played level id to a JSON list
 * kept in PlayerPrefs, and closes the popup. The close button and the background close it without
 * tracking or saving.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using System;
using Newtonsoft.Json;
using NLog;

public class FeedbackPopupController : UIScreen
{
    const string PLAYERPREFS_FEEDBACK_KEY = "sagaadventure_feedback";

    public Slider difficultySlider;
    public ToggleGroup emotionsGroup;
    public InputField remarks;
    public Button submitButton;
    public Button closeButton;
    public PointerListenerBehaviour background;

    string _levelId;
    List<string> _feedbacks;

    public override bool isPopup
    {
        get
        {
            return true;
        }
    }

    public override void Init()
	{
        // The level id is read once in Init, so a submit records the level that was last played
        // when the popup opened.
        _levelId = Pools.meta.playerStateService.instance.GetPlayerState().lastPlayedLevelId;
        _feedbacks = ReadPlayerPrefs();

        submitButton.onClick.AddListener(HandleSubmit);
        closeButton.onClick.AddListener(ClosePopup);

        if (background)
            background.onClick.AddListener(a =>{ ClosePopup(); });
    }

    void HandleSubmit()
    {
        SendTrackingCall();

        // There is no duplicate check, so submitting again for the same level appends the id
        // again.
        _feedbacks.Add(_levelId);
        SavePlayerPrefs(_feedbacks);

        ClosePopup();
    }

    public void SendTrackingCall()
    {
        float difficultyValue = difficultySlider.value;
        FeedbackEmotions emotion = FeedbackEmotions.Neutral;
        if(emotionsGroup.AnyTogglesOn())
        {
            // The first active toggle's GameObject name must match a FeedbackEmotions member
            // exactly, or Enum.Parse throws; when no toggle is on, Neutral is sent.
            var name = emotionsGroup.ActiveToggles().First().name;
            emotion = (FeedbackEmotions)Enum.Parse(typeof(FeedbackEmotions), name);
        }
        string feedback = remarks.text;

        Log.Info(difficultyValue.ToString());
        Log.Info(emotion.ToString());
        Log.Info(feedback);

        Tracker.instance.TrackLevelFeedback(difficultyValue, emotion, feedback);
    }

    public void ClosePopup()
    {
        CloseScreen();
    }

    public static List<string> ReadPlayerPrefs()
    {
        if(PlayerPrefs.HasKey(PLAYERPREFS_FEEDBACK_KEY))
        {
            var dataString = PlayerPrefs.GetString(PLAYERPREFS_FEEDBACK_KEY);

            // A missing key or an empty string yields a new empty list.
            if (!dataString.IsNullOrEmpty())
                return JsonConvert.DeserializeObject<List<string>>(dataString);
        }

        return new List<string>();
    }

    public static void SavePlayerPrefs(List<string> list)
    {
        var valGameList = JsonConvert.SerializeObject(list);
        PlayerPrefs.SetString(PLAYERPREFS_FEEDBACK_KEY, valGameList);
    }

    public enum FeedbackEmotions
    {
        Neutral,
        Frustrated,
        Bored,
        Fun,
    }
}
