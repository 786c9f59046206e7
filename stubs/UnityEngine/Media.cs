// Stand-in for Unity's engine (not Unity's code): camera, renderers, animator and sound. The art and sounds
// are missing, so sprites and clips are named blank placeholders, an animator keeps only its parameters, and
// a clip that is played is recorded by name in Engine.sounds.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float orthographicSize = 5, aspect = 16f / 9;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        // Orthographic: the camera's centre is (0.5, 0.5); z is the distance along z.
        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            var p = position - transform.position;
            return new Vector3(p.x / (2 * orthographicSize * aspect) + 0.5f, p.y / (2 * orthographicSize) + 0.5f, p.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) => transform.position +
            new Vector3((position.x - 0.5f) * 2 * orthographicSize * aspect, (position.y - 0.5f) * 2 * orthographicSize, position.z);
    }

    public class Renderer : Component
    {
        public bool active = true;
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
    }

    public class Animator : Behaviour
    {
        internal Dictionary<string, int> integers = new Dictionary<string, int>();
        public float stateLength; // the length of the current state's animation, given by the scene

        public void SetInteger(string name, int value) => integers[name] = value;
        public int GetInteger(string name) => integers.GetValueOrDefault(name);
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { length = stateLength };
    }

    public struct AnimatorStateInfo
    {
        public float length;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.sounds.Add(clip.name);
    }
}
