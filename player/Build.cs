// Helpers that the scene builders use to lay out objects as the editor would: names, tags, Inspector values,
// UI in screen pixels, blank sprites and clips, prefabs kept as assets.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Static helpers that build scene objects the way the editor would lay them out. Plain objects are
/// placed in their parent's local space, while UI is placed in screen pixels; each helper returns
/// the new object or component so that callers can keep wiring it.
/// </summary>
public static class Build
{
    public static GameObject Obj(string name, Transform parent = null, float x = 0, float y = 0, float z = 0, string tag = null)
    {
        GameObject go = new GameObject(name);
        // The tag is set before parenting, so an unknown tag fails before the object is attached
        // anywhere.
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        // Scale, rotation and position are set after SetParent, so they are local to the parent.
        // When the parent is null, they match the world values.
        go.transform.localScale = Vector3.one;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Ui(string name, Transform parent, float x, float y, string tag = null, float size = 100)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (tag != null) go.tag = tag;
        if (parent != null) go.transform.SetParent(parent);
        // This sets the world position and not the local one, so x and y stay screen pixels
        // whatever the parent is. A label made at the same x and y as its parent button lands on
        // the button's centre.
        go.transform.position = new Vector3(x, y, 0);
        ((RectTransform)go.transform).sizeDelta = new Vector2(size, size);
        return go;
    }

    public static T Add<T>(this GameObject go) where T : Component => go.AddComponent<T>();

    public static Text Txt(string name, Transform parent, float x, float y, string text = "", string tag = null)
    {
        Text t = Ui(name, parent, x, y, tag).Add<Text>();
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent, float x, float y, string sprite = null, string tag = null)
    {
        Image i = Ui(name, parent, x, y, tag).Add<Image>();
        // A null name leaves the Image without a sprite. Any other name makes a new blank Sprite
        // carrying that name.
        i.sprite = sprite == null ? null : Sprite(sprite);
        return i;
    }

    /// <summary>A button with its image and a label child, wired as the editor's OnClick list would.</summary>
    public static Button Btn(string name, Transform parent, float x, float y, UnityAction onClick, string label = null, string tag = null)
    {
        GameObject go = Ui(name, parent, x, y, tag);
        // The button's sprite takes the button's own name, so each button points to its own
        // placeholder asset.
        go.Add<Image>().sprite = Sprite(name);
        Button b = go.Add<Button>();
        if (onClick != null) b.onClick.AddListener(onClick);
        // The label defaults to the button's name and is a child named name plus "Label". It is
        // drawn at the button's centre because Ui uses world coordinates.
        Txt(name + "Label", go.transform, x, y, label ?? name);
        return b;
    }

    public static GameObject Panel(string name, Transform parent, string tag = null, bool animated = true)
    {
        GameObject go = Ui(name, parent, 640, 360, tag, 600);
        go.Add<Image>().sprite = Sprite(name);
        // Prompt passes false here to get a static panel with no Animator.
        if (animated) go.Add<Animator>();
        return go;
    }

    public static AudioSource Audio(string name, Transform parent, string clip = null, bool loop = false)
    {
        AudioSource a = Obj(name, parent).Add<AudioSource>();
        a.clip = clip == null ? null : Clip(clip);
        a.loop = loop;
        return a;
    }

    /// <summary>Missing art: a blank placeholder with the asset's name.</summary>
    public static Sprite Sprite(string name) => new Sprite(name);
    /// <summary>
    /// Each name becomes a new Sprite, so two calls with the same name give two distinct objects.
    /// </summary>
    public static Sprite[] Sprites(params string[] names) => Array.ConvertAll(names, Sprite);
    public static AudioClip Clip(string name) => new AudioClip(name);

    public static SphereCollider Sphere(this GameObject go, float radius, bool trigger = true)
    {
        SphereCollider c = go.Add<SphereCollider>();
        c.radius = radius;
        // Spheres default to triggers, and boxes default to solid colliders.
        c.isTrigger = trigger;
        return c;
    }

    public static BoxCollider Box(this GameObject go, float sx, float sy, float sz, bool trigger = false)
    {
        BoxCollider c = go.Add<BoxCollider>();
        c.size = new Vector3(sx, sy, sz);
        c.isTrigger = trigger;
        return c;
    }

    public static Rigidbody Body(this GameObject go, bool gravity = false, bool kinematic = false)
    {
        Rigidbody rb = go.Add<Rigidbody>();
        rb.useGravity = gravity;
        // By default the body has no gravity and is not kinematic, so it stays where it is placed
        // until moved.
        rb.isKinematic = kinematic;
        return rb;
    }

    /// <summary>Prefabs are assets: out of the scene, never updated or found.</summary>
    public static GameObject Prefab(GameObject go)
    {
        Mark(go);
        return go;
    }

    static void Mark(GameObject go)
    {
        go.isPrefab = true;
        Engine.objects.Remove(go);
        // The recursion flags every descendant and takes each one out of Engine.objects, not just
        // the root.
        foreach (Transform child in go.transform) Mark(child.gameObject);
    }

    /// <summary>The creatures, one prefab each, as both scenes use them: stats, model, sounds, catch collider.</summary>
    public static GameObject[] Creatures()
    {
        // Each row holds name, strength, resistance, attack, weight and attack type in that order.
        // All values stay strings because the Pixelmon fields receive them as they are.
        string[][] stats =
        {
            new[] { "Cubeling", "40", "30", "25", "12 kg", "Fire" },
            new[] { "Blokko", "55", "45", "35", "30 kg", "Rock" },
            new[] { "Pixie", "25", "20", "50", "4 kg", "Electric" },
            new[] { "Voxeel", "35", "60", "30", "20 kg", "Water" },
        };
        GameObject[] creatures = new GameObject[stats.Length];
        for (int i = 0; i < stats.Length; i++)
        {
            GameObject c = Obj(stats[i][0]);
            // Obj has already set the scale to one; this overrides it to 2.
            c.transform.localScale = new Vector3(2, 2, 2);
            c.Body();
            c.Sphere(1.5f);
            c.Add<Animator>();
            c.Add<AudioSource>();
            Pixelmon p = c.Add<Pixelmon>();
            // The clip names are built from the creature name, for example "Cubeling" gives
            // "CubelingVoice" and "CubelingSpell".
            p.sound_Default = Clip(stats[i][0] + "Voice");
            p.sound_CastSpell = Clip(stats[i][0] + "Spell");
            p.strength = stats[i][1];
            p.resistance = stats[i][2];
            p.attack = stats[i][3];
            p.weight = stats[i][4];
            p.typeAttack = stats[i][5];
            // The catch child sits at local height 0.5 and carries the tag EnemyColliderCatch as
            // both its name and its tag. Its trigger sphere has radius 0.6, separate from the
            // body's sphere of 1.5.
            GameObject hit = Obj("EnemyColliderCatch", c.transform, 0, 0.5f, 0, "EnemyColliderCatch");
            hit.Sphere(0.6f);
            // The prefab is marked only after all its children exist, so Mark reaches the catch
            // collider as well.
            creatures[i] = Prefab(c);
        }
        return creatures;
    }

    /// <summary>A shop panel: one offer button a price (ButtonBuy.valor), wired to shopBuy(i), and its close button.</summary>
    public static GameObject[] Shop(Transform panel, int[] prices, Action<int> shopBuy, UnityAction close)
    {
        GameObject[] offers = new GameObject[prices.Length];
        for (int i = 0; i < prices.Length; i++)
        {
            // The loop variable is copied because the lambda would otherwise capture the shared i
            // and see its final value. Without the copy, every button would call
            // shopBuy(prices.Length).
            int offer = i;
            // Offers are spaced 90 pixels apart from x 400, so offer 2 sits at 580.
            Button b = Btn("Btn_ShopBuy" + i, panel, 400 + i * 90, 400, () => shopBuy(offer));
            b.gameObject.Add<ButtonBuy>().valor = prices[i];
            offers[i] = b.gameObject;
        }
        // The close button is not part of the returned array, which holds only the offers.
        Btn("Btn_CloseShop", panel, 900, 600, close, "Close");
        return offers;
    }

    /// <summary>The buy panel's title, image, description, price image and text, with its confirm and close buttons.</summary>
    public static (Text title, Image image, Text description, Image priceImage, Text price, Button confirm) BuyPanel(Transform buy, UnityAction confirm, UnityAction close)
    {
        // The close button is made first. The tuple items are then evaluated left to right, which
        // fixes the order of the panel's children.
        Btn("Btn_CloseShopBuy", buy, 900, 560, close, "Close");
        return (Txt("TittleShop", buy, 640, 560), Img("ShopImage", buy, 640, 460), Txt("DescriptionShop", buy, 640, 360),
            Img("ImageConfirmBuy", buy, 600, 260), Txt("TextConfirmBuy", buy, 680, 260), Btn("Btn_ConfirmBuy", buy, 640, 160, confirm, "Buy"));
    }

    /// <summary>The inventory: balls by kind, keys and cash, each with its empty image, and the close button.</summary>
    public static (Image[] empty, Text[] counts) Inventory(Transform panel, UnityAction close)
    {
        string[] slots = { "Standard", "Energy", "Power", "Full", "Keys", "Cash" };
        Image[] empty = new Image[slots.Length];
        Text[] counts = new Text[slots.Length];
        for (int i = 0; i < slots.Length; i++)
        {
            // Every slot uses the sprite "Empty". The slot at index 5, Cash, ends up at x 850.
            empty[i] = Img("Empty" + slots[i], panel, 400 + i * 90, 400, "Empty");
            // Each count text sits 60 pixels below its image, in the same column.
            counts[i] = Txt("Txt" + slots[i], panel, 400 + i * 90, 340);
        }
        Btn("Btn_CloseInventory", panel, 900, 600, close, "Close");
        return (empty, counts);
    }

    /// <summary>The collection: one button a creature, named after it and wired to open(i), and the close button.</summary>
    public static Button[] Collection(Transform panel, GameObject[] creatures, Action<int> open, UnityAction close)
    {
        Button[] buttons = new Button[creatures.Length];
        for (int i = 0; i < creatures.Length; i++)
        {
            // This copy exists for the same reason as in Shop: each button must open its own
            // index.
            int select = i;
            // Buttons take the creature's name and are spaced 120 pixels apart, so the fourth
            // creature's button is at x 760.
            buttons[i] = Btn(creatures[i].name, panel, 400 + i * 120, 400, () => open(select));
        }
        Btn("Btn_CloseCubemons", panel, 900, 600, close, "Close");
        return buttons;
    }

    /// <summary>A prompt panel named Panel+name, its question, and the buttons Btn_+name+Yes and Btn_+name+No.</summary>
    public static GameObject Prompt(string name, Transform parent, string question, UnityAction yes, UnityAction no)
    {
        GameObject panel = Panel("Panel" + name, parent, null, false);
        Txt("Txt" + name, panel.transform, 640, 450, question);
        // Yes and No sit 100 pixels on either side of x 640, below the question.
        Btn("Btn_" + name + "Yes", panel.transform, 540, 300, yes, "Yes");
        Btn("Btn_" + name + "No", panel.transform, 740, 300, no, "No");
        return panel;
    }
}
