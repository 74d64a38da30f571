// Stand-in for the Unity engine: the built-in components the scripts touch, plain holders of their fields.
using System.Collections.Generic;
using System.Net.Http;

namespace UnityEngine
{
    public class Sprite : Object
    {
        /// <summary>
        /// Unity has no public Sprite constructor; here a sprite holds only its name.
        /// </summary>
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public bool played;
        /// <summary>
        /// Only records the call; no sound is played.
        /// </summary>
        public void Play() { played = true; }
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour
    {
        /// <summary>
        /// In Unity Collider2D is abstract and size belongs to BoxCollider2D; here every collider
        /// is a box.
        /// </summary>
        public Vector2 size = new Vector2(1, 1);
    }

    public class WWWForm
    {
        internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }

    // done in its constructor; goes through the http_proxy setting, as HttpClient does
    public class WWW
    {
        public string text = "", error;
        public bool isDone = true;

        public WWW(string url, WWWForm form = null)
        {
            using (var client = new HttpClient { Timeout = System.TimeSpan.FromSeconds(10) })
                try
                {
                    var response = form == null ? client.GetAsync(url).Result
                        : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
                    if (response.IsSuccessStatusCode) text = response.Content.ReadAsStringAsync().Result;
                    else error = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (System.Exception e)
                {
                    error = (e.InnerException ?? e).Message;
                }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0, 1);
    }

    public class Image : Behaviour
    {
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
    }
}

namespace UnityEngine.EventSystems
{
    // sends its method (Pad.Drag) to its object while a finger is down
    public class EventTrigger : MonoBehaviour
    {
        public string method;
        void Update() { if (Input.touchCount > 0) SendMessage(method); }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class Blur : UnityEngine.Behaviour { }
}
