// Stand-in for the Unity engine's assets, media components and inspector attributes (UnityEngine.Sprite,
// Texture2D, AudioClip, Animator, AudioSource, ParticleSystem, Canvas, CanvasGroup, Gizmos, HeaderAttribute,
// SpaceAttribute, HideInInspector, TextAnchor). Nothing is drawn or heard; the components keep the state they
// are put in (the Animator the state it was told to play, AudioSource/ParticleSystem whether they play).
using System;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class Texture2D : Object { }
    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        public float speed = 1;
        /// <summary>Stand-in extra: the state last given to Play or CrossFade.</summary>
        public string CurrentStateName { get; private set; }
        public void Play(string stateName) => CurrentStateName = stateName;
        public void CrossFade(string stateName, float normalizedTransitionDuration) => CurrentStateName = stateName;
    }

    /// <summary>Plays until Stop (clips have no length here).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class ParticleSystem : Component
    {
        [NonSerialized] bool playing;
        public bool isPlaying => playing;
        public void Play() => playing = true;
        public void Stop() => playing = false;
    }

    public class Canvas : Behaviour { }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }

    /// <summary>Editor drawing: nothing to draw on here.</summary>
    public static class Gizmos
    {
        public static Color color { get; set; }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) => this.header = header;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute { }

    public class HideInInspector : Attribute { }
}
