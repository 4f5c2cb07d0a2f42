using System;
using UnityEngine;

// a part of a boss fight: its music clips for each behaviour type, its tempo and its attacks
[Serializable]
public class BossBehaviourSection {

    [Header("Clips")]
    public AudioClip[] regularClips;
    public AudioClip[] breakClips;
    public AudioClip[] transitionClips;

    [Header("Tempo")]
    public float bpm = 120f;
    public int beatsPerMeasure = 4;

    [Header("Attacks")]
    // seconds from the start of a regular clip, in order of time
    public BossBehaviourTime[] timeline;

    // seconds in one measure; a clip holds clip.length / MeasureLength measures
    public float MeasureLength {
        get { return beatsPerMeasure * 60f / bpm; }
    }

    public AudioClip[] GetClips(BossBehaviourType type) {
        switch (type) {
            case BossBehaviourType.Regular:
                return regularClips;
            case BossBehaviourType.Break:
                return breakClips;
            default:
                return transitionClips;
        }
    }
}
