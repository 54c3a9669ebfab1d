/*
 * Holds one named clip with volume and pitch ranges for the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class Sound
{
    public AudioClip clip;
    public string name;
    [Range(0f,1f)]
    public float volume = 1f;
    [Range(0.1f,3f)]
    public float pitch = 1f;
    [HideInInspector]
    public AudioSource source;
}
