// The host: plays Unity's part. Takes SDK settings as FIELD=VALUE (fields of welvabex.SdkSettings, promo1= and
// promo2= with comma-separated icon paths), runs as an Android phone, starts the first scene (a GameObject with
// AppStart), runs one second of frames, then reads one command a line and runs a frame after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using welvabex;

static class Program
{
    static void Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        foreach (string[] pair in args.Select(a => a.Split('=', 2)))
        {
            if (pair[0].StartsWith("promo"))
            {
                SdkSettings.current.promoApps[pair[0].Substring(5)] = pair[1].Split(',').ToList();
                continue;
            }
            FieldInfo field = typeof(SdkSettings).GetField(pair[0]);
            field.SetValue(SdkSettings.current, Convert.ChangeType(pair[1], field.FieldType));
        }
        Application.platform = RuntimePlatform.Android;
        bool quit = false;
        Application.quitting += () => quit = true;
        SceneManager.LoadScene("Main");
        new GameObject("AppStart").AddComponent<AppStart>();
        PlayerLoop.Run(60);
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', 2);
            string arg = words.Length > 1 ? words[1] : "";
            switch (words[0])
            {
                case "click":
                    Transform target = UnityEngine.Object.FindObjectsOfType<Transform>().FirstOrDefault(t => PathOf(t) == arg);
                    if (target == null)
                    {
                        Console.WriteLine("no active object " + arg);
                        break;
                    }
                    target.gameObject.SendMessage("OnClick");
                    break;
                case "back":
                    Input.PressKey(KeyCode.Escape);
                    break;
                case "wait":
                    PlayerLoop.Run((int)Math.Round(double.Parse(arg) * 60));
                    break;
                case "look":
                    Look();
                    break;
                default:
                    Console.WriteLine("commands: click PATH, back, wait SECONDS, look");
                    break;
            }
            PlayerLoop.Run(1);
        }
    }

    static string PathOf(Transform t)
    {
        return t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;
    }

    // The screen: each active object with its position and scale, and its widget's text, sprite, alpha or texture.
    static void Look()
    {
        Console.WriteLine("scene " + SceneManager.GetActiveScene().name);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            string line = PathOf(t) + " pos " + t.localPosition + " scale " + t.localScale;
            UILabel label = t.GetComponent<UILabel>();
            UISprite sprite = t.GetComponent<UISprite>();
            UITexture texture = t.GetComponent<UITexture>();
            if (label != null)
            {
                line += " text " + label.text;
            }
            if (sprite != null)
            {
                line += " sprite " + sprite.spriteName + " alpha " + sprite.alpha;
            }
            if (texture != null && texture.mainTexture != null)
            {
                line += " texture of " + ((Texture2D)texture.mainTexture).GetRawTextureData().Length + " bytes";
            }
            Console.WriteLine(line);
        }
    }
}
