/*
 * Maps sound event types to audio clips through GetSound and marks itself to survive scene loads.
 * Events backed by a clip list return a random entry on each call, while the rest return a single
 * assigned clip. Values outside the enum's named cases get null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SoundLIB : MonoBehaviour {

    public enum SoundEventType { Hit, Fail, LevelComplete, FingerDown, FingerUp, LevelChangeButton, LevelChange, ProjectileDie, DetonatorBurst, PortalCreated, PortalDeleted }

    public AudioClip levelComleteSound;
    public AudioClip fingerDown;
    public AudioClip fingerUp;
    public AudioClip levelButton;
    public AudioClip levelChange;

    /// <summary>
    /// Each list needs at least one clip before its event is requested. With an empty list,
    /// Random.Range returns 0, and indexing that list throws.
    /// </summary>
    public List<AudioClip> failSounds;
    public List<AudioClip> hitSounds;
    public List<AudioClip> projectileDieSounds;
    public List<AudioClip> detonatorBurstSounds;

    public List<AudioClip> portalCreatedSounds;
    public List<AudioClip> portalDeletedSounds;

    public AudioClip orgelSound;
    public AudioClip introSwishSound;

    void Start() {
        DontDestroyOnLoad(this);
    }

    private AudioClip GetHitClip() {
        // The int overload of Random.Range excludes its upper bound, so every index from 0 to
        // Count - 1 can be picked; for example, Count 3 gives 0, 1 or 2.
        return hitSounds[UnityEngine.Random.Range(0, hitSounds.Count)];
    }

    private AudioClip GetFailClip() {
        int randomIndex = UnityEngine.Random.Range(0, failSounds.Count);
        return failSounds[randomIndex];
    }

    private AudioClip GetProjectileDieClip() {
        return projectileDieSounds[UnityEngine.Random.Range(0, projectileDieSounds.Count)];
    }

    private AudioClip GetDetonatorBurstClip() {
        return detonatorBurstSounds[UnityEngine.Random.Range(0, detonatorBurstSounds.Count)];
    }

    private AudioClip GetPortalCreatedClip() {
        return portalCreatedSounds[UnityEngine.Random.Range(0, portalCreatedSounds.Count)];
    }

    private AudioClip GetPortalDeletedClip() {
        return portalDeletedSounds[UnityEngine.Random.Range(0, portalDeletedSounds.Count)];
    }

    private AudioClip GetLevelCompleteClip() {
        return levelComleteSound;
    }

    /// <summary>
    /// The switch covers every named event, so default is reached only for an integer cast outside
    /// the enum. Single-clip events still return null if their field is unassigned.
    /// </summary>
    public AudioClip GetSound(SoundEventType _type) {
        AudioClip clip;
        switch (_type) {

            case SoundEventType.Hit:
            clip = GetHitClip();
            break;

            case SoundEventType.Fail:
            clip = GetFailClip();
            break;

            case SoundEventType.LevelComplete:
            clip = GetLevelCompleteClip();
            break;

            case SoundEventType.FingerDown:
            clip = fingerDown;
            break;

            case SoundEventType.FingerUp:
            clip = fingerUp;
            break;

            case SoundEventType.LevelChangeButton:
            clip = levelButton;
            break;

            case SoundEventType.LevelChange:
            clip = levelChange;
            break;

            case SoundEventType.DetonatorBurst:
            clip = GetDetonatorBurstClip();
            break;

            case SoundEventType.ProjectileDie:
            clip = GetProjectileDieClip();
            break;

            case SoundEventType.PortalCreated:
            clip = GetPortalCreatedClip();
            break;

            case SoundEventType.PortalDeleted:
            clip = GetPortalDeletedClip();
            break;

            default:
            return null;

        }
        return clip;
    }




}
