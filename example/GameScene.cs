/*
 * Makes every object through Add, which records it by name for lookups and in creation order for
 * the Awake and Start pass; top-level canvases go through Screen as well, so that Show can walk
 * them. Draggable items start 200 units left of their panel's origin and targets sit 200 units
 * right, so Drag only has to move the pointer onto a target's position. Drag then plays
 * begin-drag, drag, trigger enter, end-drag and trigger exit in that order, and Show prints the
 * active hierarchy as nested names.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part for the game: builds the scene as the editor would hold it, wires
/// GamePlay's fields, delivers Awake and Start, and delivers drags. The tests use it too.
/// </summary>
public class GameScene
{
    /// <summary>
    /// Keyed by object name. A later Add with the same name replaces the entry, so only the last
    /// object of a repeated name can be looked up here.
    /// </summary>
    public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
    public readonly GamePlay gamePlay;
    /// <summary>
    /// Top-level canvases in creation order. Show prints only these, each with its active
    /// descendants.
    /// </summary>
    readonly List<GameObject> screens = new List<GameObject>();
    /// <summary>
    /// Every object Add made, in creation order, including the repeated names that objects loses.
    /// </summary>
    readonly List<GameObject> all = new List<GameObject>();

    public GameScene()
    {
        // Destroys whatever an earlier GameScene left behind, so tag lookups and FindObjectsOfType
        // see only this scene's objects.
        EngineHost.NewScene();
        // The MainCamera tag is what Camera.main looks up, so the camera's ScreenToWorldPoint is
        // reachable during drags.
        Add("Main Camera", null, "MainCamera").AddComponent<Camera>();
        GameObject music = Add("SoundManager", null, "SoundManager");
        SoundManager soundManager = music.AddComponent<SoundManager>();
        music.AddComponent<AudioSource>();
        soundManager.Menu = new AudioClip { name = "Menu" };
        soundManager.GamePlay = new AudioClip { name = "GamePlay" };
        // One Sound per constant name, each with a clip of the same name; AudioManager's Awake
        // later gives each its own AudioSource.
        Add("AudioManager", null).AddComponent<AudioManager>().sounds =
            new[] { Constants.BUTTON_SOUND, Constants.FRY_SOUND }.Select(n => new Sound { name = n, clip = new AudioClip { name = n }, volume = 1f, pitch = 1f }).ToArray();
        MyAds ads = Add("MyAds", null).AddComponent<MyAds>();
        ads.admobInterstitialId = "admobInterstitial";
        ads.unityGameId = "unityGame";
        ads.unityPlacementId = "video";
        GamePlay g = gamePlay = Add("GamePlay", null).AddComponent<GamePlay>();

        g.levelCanvas = Screen("levelCanvas");
        g.LevelLoading = Screen("LevelLoading");
        // This Animator reports a 3-second state to GetCurrentAnimatorStateInfo, standing in for
        // the clip length the editor would hold.
        g.LevelLoading.AddComponent<Animator>().stateLength = 3f;
        g.shop1Loading = Screen("shop1Loading");
        g.shop2Loading = Screen("shop2Loading");
        g.serveLoading = Screen("serveLoading");
        g.servePanel = Screen("servePanel");
        // Saved hidden in the scene: GamePlay.Start does not hide it.
        g.servePanel.SetActive(false);
        // Creates servingItems[0] to servingItems[3] as children of servePanel.
        g.servingItems = Items("servingItems", 4, g.servePanel);

        g.shop1Canvas = Screen("shop1Canvas");
        g.menuPanel = Add("menuPanel", g.shop1Canvas);
        g.meatPanel = Add("meatPanel", g.shop1Canvas);
        g.cookPanel = Add("cookPanel", g.shop1Canvas);
        // The category is the same string that Target below uses as both the name and the tag of
        // the pan.
        g.nonFriedPatties = Items("nonFriedPatties", 2, g.cookPanel, "Pan");
        g.panNonFriedPatties = Items("panNonFriedPatties", 2, g.cookPanel);
        foreach (GameObject o in g.panNonFriedPatties) o.AddComponent<Animator>();
        g.panFriedPatties = Items("panFriedPatties", 2, g.cookPanel, "Plate");
        g.friedPatties = Items("friedPatties", 2, g.cookPanel);
        Target("Pan", g.cookPanel);
        Target("Plate", g.cookPanel);
        g.makePanel = Add("makePanel", g.shop1Canvas);
        Add("Next", g.makePanel, "Next").AddComponent<Button>();
        g.breadLowerSlice = Items("breadLowerSlice", 2, g.makePanel);
        g.breadUpperSlice = Items("breadUpperSlice", 2, g.makePanel);
        g.iceBurg = Add("iceBurg", g.makePanel);
        g.patties = Items("patties", 2, g.makePanel);
        // The layers field holds the Image components, not the objects, which is why Show can
        // print each layer's sprite.
        g.layers = Items("layers", 3, g.makePanel).Select(o => o.AddComponent<Image>()).ToArray();
        // Sprites live outside the scene; they only show up in Show as "=name" once an Image's
        // sprite is set to one.
        g.ingredients = Sprites("ingredients", 4);
        g.fryPanel = Add("fryPanel", g.shop1Canvas);
        g.frys = Draggable(Add("frys", g.fryPanel), "Machine");
        g.animatedFrys = Draggable(Add("animatedFrys", g.fryPanel), "FrysPlate");
        g.animatedFrys.AddComponent<Animator>().stateLength = 2f;
        g.friedFrys = Add("friedFrys", g.fryPanel);
        Target("Machine", g.fryPanel);
        Target("FrysPlate", g.fryPanel);
        // This second "Next" replaces the make panel's one in objects, so a lookup by that name
        // gives the fry panel's button.
        Add("Next", g.fryPanel, "Next").AddComponent<Button>();

        g.shop2Canvas = Screen("shop2Canvas");
        g.menu_Panel = Add("menu_Panel", g.shop2Canvas);
        g.hotDogPanel = Add("hotDogPanel", g.shop2Canvas);
        g.sauces = Items("sauces", 2, g.hotDogPanel);
        g.pizzaPanel = Add("pizzaPanel", g.shop2Canvas);
        g.ings = Items("ings", 3, g.pizzaPanel);
        foreach (GameObject o in g.ings) o.AddComponent<Image>();
        g.pizzaIngsImages = Sprites("pizzaIngsImages", 3);

        // Objects are kept in the order they were made, so SoundManager starts before GamePlay
        // reads its AudioSource.
        foreach (string message in new[] { "Awake", "Start" })
            foreach (GameObject o in all.ToArray()) o.SendMessage(message);
    }

    /// <summary>
    /// The default tag matches GameObject's own default, so untagged objects are never found by a
    /// tag lookup for MainCamera, SoundManager, Pan and the like.
    /// </summary>
    GameObject Add(string name, GameObject parent, string tag = "Untagged")
    {
        GameObject o = new GameObject(name) { tag = tag };
        // Without a parent the object stays at the top, which Screen relies on.
        if (parent != null) o.transform.SetParent(parent.transform);
        objects[name] = o;
        all.Add(o);
        return o;
    }

    GameObject Screen(string name)
    {
        GameObject o = Add(name, null);
        screens.Add(o);
        return o;
    }

    /// <summary>
    /// Names follow the field and index, so Items("patties", 2, p) makes "patties[0]" and
    /// "patties[1]" under p. With a category, each one is also made draggable toward targets of
    /// that category.
    /// </summary>
    GameObject[] Items(string field, int count, GameObject parent, string category = null)
    {
        return Enumerable.Range(0, count).Select(i => Add(field + "[" + i + "]", parent)).Select(o => category == null ? o : Draggable(o, category)).ToArray();
    }

    static Sprite[] Sprites(string field, int count)
    {
        return Enumerable.Range(0, count).Select(i => new Sprite { name = field + "[" + i + "]" }).ToArray();
    }

    static GameObject Draggable(GameObject o, string category)
    {
        // The RectTransform takes the place of the plain Transform, keeping its parent. This is
        // the slot position at x = -200 that a failed drop returns to.
        o.AddComponent<RectTransform>().localPosition = new Vector3(-200f, 0f, 0f);
        o.AddComponent<BoxCollider2D>();
        DragAndDrop drag = o.AddComponent<DragAndDrop>();
        drag.categroy = category;
        drag.enlargingVal = 0.25f;
        return o;
    }

    void Target(string name, GameObject parent)
    {
        // The name doubles as the tag, so a target named "Pan" carries the tag "Pan".
        Add(name, parent, name).AddComponent<BoxCollider2D>();
        // The lookup by name finds the object just added, unless another object of the same name
        // is created later.
        objects[name].transform.localPosition = new Vector3(200f, 0f, 0f);
    }

    /// <summary>
    /// Drags item and drops it on target, or away from every target when target is null, as the
    /// event system and physics deliver it. Returns false when the item can't be dragged.
    /// </summary>
    public static bool Drag(GameObject item, GameObject target)
    {
        DragAndDrop drag = item.GetComponent<DragAndDrop>();
        // An item in a hidden panel, without DragAndDrop, or with its script or collider switched
        // off counts as not draggable, and no drag event is sent.
        if (!item.activeInHierarchy || drag == null || !drag.enabled || !item.GetComponent<Collider2D>().enabled)
            return false;
        PointerEventData data = new PointerEventData();
        drag.OnBeginDrag(data);
        // A target that is hidden, or whose collider is off, is treated as a drop away from every
        // target.
        Collider2D hit = target != null && target.activeInHierarchy ? target.GetComponent<Collider2D>() : null;
        if (hit != null && !hit.enabled) hit = null;
        // A hit puts the pointer on the target's world position, for example (200, 0, 0) for Pan
        // under a panel at the origin. A miss puts it at (0, -500, 0), far from every target.
        Input.mousePosition = hit != null ? target.transform.position : new Vector3(0f, -500f, 0f);
        drag.OnDrag(data);
        // Trigger enter comes before OnEndDrag, so the drop is handled while the item is still
        // known to overlap the target.
        if (hit != null) item.SendMessage("OnTriggerEnter2D", hit);
        drag.OnEndDrag(data);
        // The item has left the target, back in its slot or hidden, so physics reports the exit.
        if (hit != null) item.SendMessage("OnTriggerExit2D", hit);
        return true;
    }

    /// <summary>What is on screen: each active object with its active children, and an image's sprite.</summary>
    public string Show()
    {
        // Screens are joined by newlines in creation order, giving for example
        // "levelCanvas\nLevelLoading" while a shop is loading.
        return string.Join("\n", screens.Where(o => o.activeSelf).Select(Describe));
    }

    static string Describe(GameObject o)
    {
        Image image = o.GetComponent<Image>();
        // An Image without a sprite prints just the object name.
        string text = o.name + (image != null && image.sprite != null ? "=" + image.sprite.name : "");
        List<string> children = Enumerable.Range(0, o.transform.childCount).Select(i => o.transform.GetChild(i).gameObject)
            .Where(c => c.activeSelf).Select(Describe).ToList();
        // Children are printed in the order they were parented, so a cook panel shows as
        // "cookPanel {nonFriedPatties[1] Pan Plate}".
        return children.Count == 0 ? text : text + " {" + string.Join(" ", children) + "}";
    }
}
