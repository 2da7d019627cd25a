// Stand-in for the Unity engine's screen drawing, sound, animation and art (not Unity): nothing is
// rendered or heard; GUI calls are recorded as text, sounds print a line, and textures, clips and
// styles are blank placeholders with a name.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AnimationClip : Object
    {
        public AnimationClip(string name) { this.name = name; }
    }

    public class GUIStyle
    {
        public string name;
        public GUIStyle(string name) { this.name = name; }
        public override string ToString() => name;
    }

    /// <summary>Records the frame's drawing as lines `texture NAME x y w h` and `button STYLE x y w h`.</summary>
    public static class GUI
    {
        public static void DrawTexture(Rect position, Texture image) => Engine.Draw("texture " + image + " " + position);

        /// <summary>True when the frame's click lies inside; the first such button uses the click up.</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            Engine.Draw("button " + style + " " + position);
            if (Input.click is Vector2 click && position.Contains(click))
            {
                Input.click = null;
                return true;
            }
            return false;
        }
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Say("sound " + clip);
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Material
    {
        public Color color = Color.white;
        public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
        public void SetTextureOffset(string name, Vector2 offset) => mainTextureOffset = offset;
        public void SetTextureScale(string name, Vector2 scale) => mainTextureScale = scale;
    }

    public class Renderer : Component
    {
        Material own;
        public Material material => own ??= new Material();
    }

    public class GUIText : Component
    {
        public string text;
        public Material material = new Material();
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    /// <summary>Clips by name; Play remembers the clip that plays.</summary>
    public class Animation : Component
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        string playing;

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState state) ? state : null;
        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState();
        public bool IsPlaying(string name) => playing == name;

        public bool Play(string animation)
        {
            if (!states.ContainsKey(animation)) return false;
            playing = animation;
            return true;
        }
    }
}
