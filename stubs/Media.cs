// Stand-in for Unity and TextMeshPro, not the engine: sprites, sound, particles, video, canvas, cursor,
// assets, UI and text components that only hold what the game's scripts give them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder with a name.</summary>
    public class Sprite : Object { }

    /// <summary>A blank placeholder with a name.</summary>
    public class Texture2D : Object { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }
        /// <summary>
        /// Here isPlaying stays true after Play until Stop is called, while Unity's AudioSource
        /// turns it false by itself once a non-looping clip has finished.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class ParticleSystem : Component
    {
        public MainModule main = new MainModule();
        public class MainModule { public float duration; public MinMaxCurve startLifetime; }
        public struct MinMaxCurve { public float constantMax; }
    }

    public class Canvas : Behaviour
    {
        public Rect pixelRect;
    }

    public enum CursorMode { Auto, ForceSoftware }

    /// <summary>Keeps what it was given.</summary>
    public static class Cursor
    {
        public static Texture2D texture;
        public static Vector2 hotspot;
        public static CursorMode mode;

        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            Cursor.texture = texture;
            Cursor.hotspot = hotspot;
            mode = cursorMode;
        }
    }
}

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    /// <summary>While playing, time advances each frame; at the clip's end it stops and raises loopPointReached.</summary>
    public class VideoPlayer : Behaviour
    {
        public VideoClip clip;
        public double time;
        public bool isPlaying { get; private set; }
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;

        /// <summary>
        /// isPlaying turns true at once here, while Unity's VideoPlayer first prepares an
        /// unprepared clip before playback starts.
        /// </summary>
        public void Play() => isPlaying = true;

        internal void Advance(float dt)
        {
            if (!isPlaying || !enabled) return;
            time += dt;
            if (time < clip.length - 1e-4) return;
            time = clip.length;
            isPlaying = false;
            loopPointReached?.Invoke(this);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> calls = new List<Action>();
            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ForEach(call => call());
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour { }
    public class PointerEventData { }
    public interface IPointerEnterHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler { void OnPointerExit(PointerEventData eventData); }
}

namespace TMPro
{
    using UnityEngine;

    public enum FontStyles { Normal = 0, Strikethrough = 64 }

    public class TMP_Text : Behaviour
    {
        public string text = "";
        public Color color = Color.white;
        public FontStyles fontStyle;
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_Dropdown : Behaviour
    {
        /// <summary>
        /// A plain field: setting it raises no onValueChanged, unlike TextMeshPro's dropdown, whose
        /// value setter invokes it.
        /// </summary>
        public int value;
    }
}
