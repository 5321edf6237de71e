/*
 * Share panel with Twitter, Facebook and close buttons. Each click plays the select sound and
 * invokes the matching Action, leaving the outcome to the owner. UI_RANK instantiates and
 * activates a copy and assigns all three actions; they are called without a null check, so each
 * must be set.
 */
using System;
using UnityEngine;

public class PresentSnsButton : MonoBehaviour
{
    [SerializeField]
    private UIButton TwitterButton;
    [SerializeField]
    private UIButton FaceBookButton;
    [SerializeField]
    private UIButton CloseButton;

    public Action OnTwitter;
    public Action OnFaceBook;
    public Action OnClose;

    /// <summary>
    /// Start runs when the copy first becomes active, so the listeners are attached then. Clearing
    /// onClick first leaves each button with only the handler added here.
    /// </summary>
    void Start()
    {
        TwitterButton.onClick.Clear();
        TwitterButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            OnTwitter();
        }));

        FaceBookButton.onClick.Clear();
        FaceBookButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            OnFaceBook();
        }));

        CloseButton.onClick.Clear();
        CloseButton.onClick.Add(new EventDelegate(() =>
        {
            SoundManager.main.Play(SoundManager.SOUND_TYPE.select, false, 1.0f, 0.8f);
            OnClose();
        }));       
    }
}
