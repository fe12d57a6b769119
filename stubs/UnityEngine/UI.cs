// Stand-in for UnityEngine.UI: Graphic (colour and CrossFadeAlpha), Text, Image and Button, which
// keep their values for the host's screen listing and clicks.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        [NonSerialized] internal float fade_alpha = 1.0f;
        [NonSerialized] internal float fade_from, fade_to, fade_duration, fade_elapsed;
        [NonSerialized] internal bool fading;

        public RectTransform rectTransform { get { return (RectTransform)transform; } }

        /// <summary>
        /// ignoreTimeScale is not read, and the fade moves by whatever delta the host passes to
        /// StepFade, unlike Unity, where true makes the fade run in unscaled time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            fade_from = fade_alpha;
            fade_to = alpha;
            fade_duration = duration;
            fade_elapsed = 0.0f;
            fading = duration > 0.0f;
            if (!fading)
                fade_alpha = alpha;
        }

        internal void StepFade(float delta)
        {
            if (!fading)
                return;
            fade_elapsed += delta;
            float t = Math.Min(1.0f, fade_elapsed / fade_duration);
            fade_alpha = fade_from + (fade_to - fade_from) * t;
            fading = t < 1.0f;
        }
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action call) { listeners.Add(call); }

            public void Invoke()
            {
                foreach (Action call in listeners.ToArray())
                    call();
            }

            internal ButtonClickedEvent Copy()
            {
                var copy = new ButtonClickedEvent();
                copy.listeners.AddRange(listeners);
                return copy;
            }
        }
    }
}
