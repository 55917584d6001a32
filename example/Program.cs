// Does the engine's part and no more: loads the scene stand-in, puts GameUIRoot and UIManager on
// the UI root and starts them, then reads commands from standard input, one a line:
//   click NAME               NGUI's OnClick on the object of that name
//   drag DX DY               NGUI's OnDrag over the main page's drag area
//   message METHOD ARGUMENT  the platform's message to UnityHandler
// After the start and after each command it runs one frame and prints the active objects under
// the UI root, with a label's text or a sprite's name beside them.
using System;
using System.Globalization;
using belviren;
using UnityEngine;

GameObject root = GameScene.Load();
root.AddComponent<GameUIRoot>();
root.AddComponent<UIManager>();
root.SendMessage("Start");
Frame(root);
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    Console.WriteLine("> " + line);
    if (words[0] == "click" && words.Length == 2 && Find(root.transform, words[1]) != null)
    {
        Find(root.transform, words[1]).gameObject.SendMessage("OnClick");
    }
    else if (words[0] == "drag" && words.Length == 3)
    {
        Vector2 delta = new Vector2(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
        root.transform.Find("UIMainPage").gameObject.SendMessage("OnDrag", delta);
        Console.WriteLine("garage camera angle " + SingletonObject<CameraControlGarage>.Instance.angle);
    }
    else if (words[0] == "message" && words.Length == 3)
    {
        SingletonObject<UnityHandler>.Instance.gameObject.SendMessage(words[1], words[2]);
    }
    else
    {
        Console.WriteLine("unknown command or object: " + line);
        continue;
    }
    Frame(root);
}

static void Frame(GameObject root)
{
    root.SendMessage("Update");
    Print(root.transform, string.Empty);
    Console.WriteLine("--");
}

static void Print(Transform node, string path)
{
    foreach (Transform child in node.children)
    {
        if (!child.gameObject.active)
        {
            continue;
        }
        string name = path + child.gameObject.name;
        UILabel label = child.GetComponent<UILabel>();
        UISprite sprite = child.GetComponent<UISprite>();
        Console.WriteLine(label != null ? name + " \"" + label.text + "\"" : sprite != null ? name + " [" + sprite.spriteName + "]" : name);
        Print(child, name + "/");
    }
}

static Transform Find(Transform node, string name)
{
    foreach (Transform child in node.children)
    {
        Transform found = child.gameObject.name == name ? child : Find(child, name);
        if (found != null)
        {
            return found;
        }
    }
    return null;
}
