// Stand-in for Unity's UI components that the scripts use: texts and images, whose cross fade sets
// their alpha at once. Nothing is rendered.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour {
        public float alpha = 1;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            this.alpha = alpha;
        }
    }

    public class Text : Graphic {
        public string text = "";
    }

    public class RawImage : Graphic {
        public Texture texture;
    }

    public class Image : Graphic { }
}
