// Stand-in for the Unity engine, written from this project's calls. Not Unity's API: the host's
// side, what the editor and player do for a game: scenes, frames, keys, clicks and the screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// A scene is built by code: the builder creates its objects.
        /// </summary>
        public static void RegisterScene(string name, Action build)
        {
            Engine.scenes[name] = build;
        }

        public static void LoadScene(string name)
        {
            Engine.LoadScene(name);
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
                Engine.Frame();
        }

        /// <summary>
        /// A template that is not in the scene: no messages, no physics. Its Instantiate clones
        /// are live scene objects.
        /// </summary>
        public static GameObject Prefab(string name, params Type[] components)
        {
            Engine.buildingTemplate = true;
            try
            {
                return new GameObject(name, components);
            }
            finally
            {
                Engine.buildingTemplate = false;
            }
        }

        /// <summary>
        /// The key goes down in the next frame and is held for that many frames.
        /// </summary>
        public static void HoldKey(string name, int frames)
        {
            Input.Hold(Input.Parse(name), frames);
        }

        /// <summary>
        /// In the next frame, the n-th button or toggle drawn with this label is clicked.
        /// </summary>
        public static void Click(string label, int number)
        {
            GUI.clickLabel = label;
            GUI.clickNumber = number;
        }

        /// <summary>
        /// In the next frame, text fields hold this text.
        /// </summary>
        public static void Type(string text)
        {
            GUI.typed = text;
        }

        /// <summary>
        /// In the next frame, the n-th slider is set to this value.
        /// </summary>
        public static void Slide(float value, int number)
        {
            GUI.slide = value;
            GUI.slideNumber = number;
        }

        /// <summary>
        /// The resolutions that the display offers.
        /// </summary>
        public static Resolution[] Resolutions = {
            new Resolution { width = 800, height = 600 },
            new Resolution { width = 1024, height = 768 },
            new Resolution { width = 1280, height = 1024 },
            new Resolution { width = 1920, height = 1080 } };

        public static bool QuitRequested
        {
            get { return Application.quitRequested; }
        }

        /// <summary>
        /// What the last frame showed: the GUI lines in draw order, then each active object with
        /// a Renderer or a TextMesh: its name, x and z, alpha and text.
        /// </summary>
        public static string Screen()
        {
            StringBuilder screen = new StringBuilder();
            screen.AppendLine("scene " + Application.loadedLevelName + ", time " + Time.time.ToString("0.00", CultureInfo.InvariantCulture));
            foreach (string line in GUI.lastShown)
                screen.AppendLine("  " + line);
            foreach (GameObject go in Engine.objects)
            {
                Renderer renderer = go.GetComponent<Renderer>();
                TextMesh text = go.GetComponent<TextMesh>();
                if (!go.activeInHierarchy || (renderer == null && text == null))
                    continue;
                Vector3 position = go.transform.position;
                screen.AppendFormat(CultureInfo.InvariantCulture, "  object {0} at ({1:0.0}, {2:0.0})", go.name, position.x, position.z);
                if (renderer != null)
                    screen.AppendFormat(CultureInfo.InvariantCulture, " alpha {0:0.00}", renderer.color.a);
                if (text != null)
                    screen.Append(" text \"" + text.text + "\"");
                screen.AppendLine();
            }
            return screen.ToString();
        }
    }
}
