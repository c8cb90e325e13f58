/*
 * Runs a food-shop game across three canvases: a level screen, shop 1 (burger and fries) and shop
 * 2 (hot dog and pizza), each ending at a shared serve panel and a way home. Button handlers and
 * DragAndDrop drops start coroutines that wait behind a loading overlay, may show an interstitial
 * through MyAds, then switch panels and sprites on or off. The player's choices live in static
 * fields shared by all instances, and later steps index arrays with them. So SetItemIndex,
 * SelectBread and SelectPatti must run before the steps that read them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
public class GamePlay : MonoBehaviour
{
    public GameObject levelCanvas;
    public GameObject shop1Canvas;
    public GameObject shop2Canvas;
    public GameObject shop2Loading;
    public GameObject shop1Loading;
    public GameObject LevelLoading;
    public GameObject serveLoading;
    public Button next;
    [Header("Burger Elements")]
    public GameObject menuPanel;
    public GameObject meatPanel;
    public GameObject cookPanel;
    public GameObject makePanel;
    public GameObject servePanel;
    public GameObject fryPanel;
    public GameObject iceBurg;
    public GameObject[] servingItems;
    public GameObject[] breadLowerSlice;
    public GameObject[] breadUpperSlice;
    public GameObject[] friedPatties;
    public GameObject[] panNonFriedPatties;
    public GameObject[] panFriedPatties;
    public GameObject[] nonFriedPatties;
    public Sprite[] ingredients;
    public GameObject[] patties;
    public Image[] layers;
    /// <summary>
    /// One entry per layer, recording which ingredient sprite went in; it is rebuilt each time the
    /// make panel opens.
    /// </summary>
    public int[] ingredientsIndex;
    /// <summary>
    /// currentPatti indexes the patty arrays, currentBread the bread slices, currentItem
    /// servingItems, and currentLayer the next empty entry of layers.
    /// </summary>
    public static int currentPatti;
    public static int currentBread;
    public static int currentItem;
    public static int currentLayer = 0;
    [Header("Fries Shop Elements")]
    public GameObject animatedFrys;
    public GameObject frys;
    public GameObject friedFrys;
    [Header("HotDog Elements")]
    public GameObject menu_Panel;
    public GameObject hotDogPanel;
    public GameObject[] sauces;
    [Header("Pizza Elements")]
    public GameObject pizzaPanel;
    public GameObject[] ings;
    public Sprite[] pizzaIngsImages;


    private SoundManager mSoundManager;


    // Start is called before the first frame update
    void Start()
    {
        // Needs an active object tagged SoundManager that carries a SoundManager component; the
        // menu music starts with the scene.
        mSoundManager = GameObject.FindGameObjectWithTag("SoundManager").GetComponent<SoundManager>();
        mSoundManager.setMenuClip();
        mSoundManager.playAudio();



        // Both shop canvases and every direct child start hidden, so a shop later shows only the
        // panels its coroutines switch on.
        shop1Canvas.SetActive(false);
        shop2Canvas.SetActive(false);
        for (int i = 0; i < shop1Canvas.transform.childCount; i++)
        {
            shop1Canvas.transform.GetChild(i).gameObject.SetActive(false);

        }
        for (int i = 0; i < shop2Canvas.transform.childCount; i++)
        {
            shop2Canvas.transform.GetChild(i).gameObject.SetActive(false);

        }
        levelCanvas.SetActive(true);
        LevelLoading.SetActive(false);
        shop2Loading.SetActive(false);
        shop1Loading.SetActive(false);
        serveLoading.SetActive(false);

    }
    public void Shop1()
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        // The coroutine waits for the length of the animator's current layer-0 state, so the
        // loading animation plays once before the shop appears.
        Animator an=LevelLoading.GetComponent<Animator>();
        LevelLoading.SetActive(true);
        StartCoroutine(asyncLoading(an));

    }
    public void Shop2()
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        // Shop 2 reuses the same LevelLoading overlay as shop 1.
        Animator an = LevelLoading.GetComponent<Animator>();
        LevelLoading.SetActive(true);
        StartCoroutine(asyncLoadingShop2(an));


    }
    /// <summary>
    /// These coroutines wait with WaitForSecondsRealtime, which ignores Time.timeScale.
    /// </summary>
    IEnumerator asyncLoading(Animator an)
    {
       
        yield return new WaitForSecondsRealtime(an.GetCurrentAnimatorStateInfo(0).length);
        // An ad is tried only when MyAds exists and the device reports some network. Here only the
        // AdMob interstitial is offered, and the shop opens either way.
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();
            }
        }
        LevelLoading.SetActive(false);
        shop1Canvas.SetActive(true);
        levelCanvas.SetActive(false);
        menuPanel.SetActive(true);
    }
    IEnumerator asyncLoadingShop2(Animator an)
    {
        
        yield return new WaitForSecondsRealtime(an.GetCurrentAnimatorStateInfo(0).length);
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();
            }
        }
        LevelLoading.SetActive(false);
        shop2Canvas.SetActive(true);
        levelCanvas.SetActive(false);
        menu_Panel.SetActive(true);
    }
    public void SetItemIndex(int i)
    {
        // For example, SetItemIndex(2) makes servingItems[2] the only item visible at serve time;
        // i must lie within that array.
        currentItem = i;
    }
    public void SelectBread(int b)
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        menuPanel.SetActive(false);
        // Later picks the lower bun in asyncLoadPreparing and the upper bun when serving.
        currentBread = b;
        shop1Loading.SetActive(true);
        StartCoroutine(asyncLoadMeat());
    }
    IEnumerator asyncLoadMeat()
    {
        yield return new WaitForSecondsRealtime(2.0f);
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();
            }
        }
        shop1Loading.SetActive(false);
        meatPanel.SetActive(true);
    }
    public void SelectPatti(int p)
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        // p must be valid for nonFriedPatties, friedPatties, panNonFriedPatties, panFriedPatties
        // and patties.
        currentPatti = p;

        meatPanel.SetActive(false);

        shop1Loading.SetActive(true);
        StartCoroutine(asyncLoadCooking());

    }
    IEnumerator asyncLoadCooking()
    {
        yield return new WaitForSecondsRealtime(2.0f);
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();
            }
        }

        shop1Loading.SetActive(false);
        cookPanel.SetActive(true);
        // Clearing first hides patties from an earlier order, so only the newly chosen raw patty
        // shows.
        ResetCookPanel();
        nonFriedPatties[currentPatti].SetActive(true);


    }
    public void ResetCookPanel()
    {
        // Loops by nonFriedPatties.Length but uses the same i on the other three arrays, so each
        // must be at least as long.
        for (int i = 0; i < nonFriedPatties.Length; i++)
        {
            nonFriedPatties[i].SetActive(false);
            friedPatties[i].SetActive(false);
            panNonFriedPatties[i].SetActive(false);
            panFriedPatties[i].SetActive(false);
        }
    }
    public void CookPatti()
    {
        // Reached by a drop on a Pan target. The frying patty's animation length sets how long the
        // fry sound runs.
        nonFriedPatties[currentPatti].SetActive(false);
        FindObjectOfType<AudioManager>().Play(Constants.FRY_SOUND);

        panNonFriedPatties[currentPatti].SetActive(true);
        Animator an=panNonFriedPatties[currentPatti].GetComponent<Animator>();
        StartCoroutine(asyncFryPatti(an));
        
    }

    IEnumerator asyncFryPatti(Animator an)
    {
        yield return new WaitForSecondsRealtime(an.GetCurrentAnimatorStateInfo(0).length);
        FindObjectOfType<AudioManager>().Stop(Constants.FRY_SOUND);
        panNonFriedPatties[currentPatti].SetActive(false);
        // A drop on a Plate target then calls PlacePatti, which swaps this pan patty for the
        // plated one.
        panFriedPatties[currentPatti].SetActive(true);
    }
    public void PlacePatti()
    {
        panFriedPatties[currentPatti].SetActive(false);
        friedPatties[currentPatti].SetActive(true);
        StartCoroutine(asyncLoadPreparing());
    }
    IEnumerator asyncLoadPreparing()
    {
        // The plated patty stays in view for two seconds, then the overlay shows for two more, so
        // four seconds pass before the make panel.
        yield return new WaitForSecondsRealtime(2.0f);
        shop1Loading.SetActive(true);
        yield return new WaitForSecondsRealtime(2.0f);
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();
            }
        }
        shop1Loading.SetActive(false);
        cookPanel.SetActive(false);
        currentLayer = 0;
        for (int i = 0; i < breadLowerSlice.Length; i++)
        {
            breadLowerSlice[i].gameObject.SetActive(false);
            breadUpperSlice[i].gameObject.SetActive(false);
        }
        makePanel.SetActive(true);
        // FindGameObjectWithTag only returns active objects, so a button tagged Next must be
        // active here. It is then hidden until the first ingredient is added.
        next = GameObject.FindGameObjectWithTag("Next").GetComponent<Button>();
        next.gameObject.SetActive(false);
        breadLowerSlice[currentBread].SetActive(true);
        iceBurg.SetActive(true);
        // A fresh array each round, holding zeros until ShowIngredient fills it.
        ingredientsIndex = new int[layers.Length];

        for (int i = 0; i < layers.Length; i++)
        {
            layers[i].gameObject.SetActive(false);
        }
        for (int i = 0; i < patties.Length; i++)
        {
            patties[i].gameObject.SetActive(false);
        }
        // All patties are hidden first, so only the chosen one sits on the bun.
        patties[currentPatti].SetActive(true);
    }

    public void ShowIngredient(int i)
    {
        // Once every layer is filled, further taps do nothing.
        if (currentLayer < layers.Length)
        {
            FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

            // With three layers, three calls fill layers 0, 1 and 2. After the third, currentLayer
            // equals 3, so the top bun appears and serving starts on its own.
            ingredientsIndex[currentLayer] = i;
            layers[currentLayer].GetComponent<Image>().sprite = ingredients[i];
            layers[currentLayer].gameObject.SetActive(true);
            // Resizes the Image to the chosen sprite's own pixel size.
            layers[currentLayer].GetComponent<Image>().SetNativeSize();
            currentLayer++;
            // Shown from the first layer on, so the player can serve before all layers are filled.
            next.gameObject.SetActive(true);
            if (currentLayer == layers.Length)
            {
                breadUpperSlice[currentBread].SetActive(true);

                StartCoroutine(asyncServe());

            }

        }
    }
    IEnumerator asyncServe()
    {
        breadUpperSlice[currentBread].SetActive(true);
        yield return new WaitForSecondsRealtime(2.0f);
        shop1Loading.SetActive(true);
        yield return new WaitForSecondsRealtime(2.0f);
        // At serve time the Unity interstitial comes first and AdMob is the fallback; the prints
        // trace which branch ran.
        if (MyAds.Instance != null)
        {
            print("My ads found");
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                print("net found");
                if (MyAds.Instance.IsUnityInterstitalAvailable())
                {
                    print("unity ad found");
                    MyAds.Instance.UnityInterstitial();
                }
                else if (MyAds.Instance.IsAdmobInterstitalAvailable())
                {
                    print("admob ad found");
                    MyAds.Instance.AdmobInterstitial();

                }
                else
                {
                    print("no ad found");

                }
            }


        }
     shop1Loading.SetActive(false);
        servePanel.SetActive(true);
        // Hides all serving items, then shows only the one chosen by SetItemIndex.
        for (int i = 0; i < servingItems.Length; i++)
        {

            servingItems[i].SetActive(false);
        }
        print("current item is:" + currentItem);
        servingItems[currentItem].SetActive(true);

    }
    /// <summary>
    /// Restarts stacking from the bottom bun: the layers hide and currentLayer goes back to 0. Old
    /// ingredientsIndex entries stay until they are overwritten, and patties and Next are left as
    /// they are.
    /// </summary>
    public void ResetMakePanel()
    {
        for (int i = 0; i < breadLowerSlice.Length; i++)
        {
            breadLowerSlice[i].gameObject.SetActive(false);
            breadUpperSlice[i].gameObject.SetActive(false);
        }
        makePanel.SetActive(true);
        breadLowerSlice[currentBread].SetActive(true);
        for (int i = 0; i < layers.Length; i++)
        {
            layers[i].gameObject.SetActive(false);
        }
        currentLayer = 0;



    }
    public void Next()
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        // Serves with however many layers are filled; asyncServe shows the top bun itself.
        StartCoroutine(asyncServe());
    }
    public void MakeFrys()
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        shop1Loading.SetActive(true);
        StartCoroutine(asyncFryAd());

    }
    IEnumerator asyncFryAd()
    {
        yield return new WaitForSecondsRealtime(2.0f);
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsUnityInterstitalAvailable())
            {
                MyAds.Instance.UnityInterstitial();
            }
            else if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();

            }

        }
        shop1Loading.SetActive(false);
        // The fries station starts with the raw fries visible and the animated fries hidden, with
        // dragging off. Next stays hidden until the fries are plated.
        menuPanel.SetActive(false);
        frys.SetActive(true);
        friedFrys.SetActive(false);
        animatedFrys.GetComponent<DragAndDrop>().enabled = false;
        animatedFrys.SetActive(false);
        fryPanel.SetActive(true);
        // Same Next lookup as the burger flow, so the tagged button must be active at this point.
        next = GameObject.FindGameObjectWithTag("Next").GetComponent<Button>();
        next.gameObject.SetActive(false);


    }
    public void Fry()
    {
        // Reached by a drop on a Machine target.
        FindObjectOfType<AudioManager>().Play(Constants.FRY_SOUND);

        frys.SetActive(false);
        animatedFrys.SetActive(true);
        // Dragging and the trigger collider stay off while the frying animation plays, so the
        // fries cannot be moved or dropped during it.
        animatedFrys.GetComponent<DragAndDrop>().enabled = false;
        animatedFrys.GetComponent<BoxCollider2D>().enabled = false;
        Animator an = animatedFrys.GetComponent<Animator>();
        // asyncFry turned the animator off after the last round; it plays again for this one.
        an.enabled = true;

        StartCoroutine(asyncFry(an));
    }
    IEnumerator asyncFry(Animator an)
    {
        yield return new WaitForSecondsRealtime(an.GetCurrentAnimatorStateInfo(0).length);
        FindObjectOfType<AudioManager>().Stop(Constants.FRY_SOUND);

        // Once the animation ends, the animator is stopped and the collider and dragging come back
        // on, so the fries can be dropped on a FrysPlate target.
        an.enabled = false;
        animatedFrys.GetComponent<BoxCollider2D>().enabled = true;
        animatedFrys.GetComponent<DragAndDrop>().enabled = true;
    }
    public void FrysPlate()
    {
        // Last fries step: the plated fries show and Next appears.
        friedFrys.SetActive(true);
        animatedFrys.SetActive(false);
        next.gameObject.SetActive(true);
    }

    public void HotDogPanel()
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        shop2Loading.SetActive(true);
        StartCoroutine(asyncHotDogAd());

    }
    IEnumerator asyncHotDogAd()
    {
        yield return new WaitForSecondsRealtime(2.0f);
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsUnityInterstitalAvailable())
            {
                MyAds.Instance.UnityInterstitial();
            }
            else if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();

            }

        }
        shop2Loading.SetActive(false);
        menu_Panel.SetActive(false);
        // Every sauce starts hidden on each visit.
        for (int i = 0; i < sauces.Length; i++)
        {
            sauces[i].SetActive(false);
        }
        hotDogPanel.SetActive(true);
    }
    public void ShowSauce(int i)
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        // ShowSauce only turns sauces on; tapping one again leaves it shown until the panel is
        // next opened.
        sauces[i].SetActive(true);
    }
    public void PizzaPanel()
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);

        shop2Loading.SetActive(true);
        StartCoroutine(asyncPizzaAd());
    }
    IEnumerator asyncPizzaAd()
    {
        yield return new WaitForSecondsRealtime(2.0f);
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsUnityInterstitalAvailable())
            {
                MyAds.Instance.UnityInterstitial();
            }
            else if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();

            }

        }
        shop2Loading.SetActive(false);
        menu_Panel.SetActive(false);
        // All pizza ingredients hide on each visit.
        for (int i = 0; i < ings.Length; i++)
        {
            ings[i].SetActive(false);
        }
        pizzaPanel.SetActive(true);

    }
    public void ShowPizzaIngs(int i)
    {
        // ings and pizzaIngsImages run in parallel: ingredient i always gets sprite i, so both
        // need at least i+1 entries.
        ings[i].GetComponent<Image>().sprite = pizzaIngsImages[i];
        ings[i].SetActive(true);
    }
    public void NextShop2()
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);


        shop2Loading.SetActive(true);
        StartCoroutine(asyncServeShop2Ad());

    }
    IEnumerator asyncServeShop2Ad()
    {
        // Serves for shop 2 with the same ad order and servingItems logic as asyncServe, but
        // behind the shop 2 overlay and with no bun.
        yield return new WaitForSecondsRealtime(2.0f);

        if (MyAds.Instance != null)
        {
            print("My ads found");
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                print("net found");
                if (MyAds.Instance.IsUnityInterstitalAvailable())
                {
                    print("unity ad found");
                    MyAds.Instance.UnityInterstitial();
                }
                else if (MyAds.Instance.IsAdmobInterstitalAvailable())
                {
                    print("admob ad found");
                    MyAds.Instance.AdmobInterstitial();

                }
                else
                {
                    print("no ad found");

                }
            }
        }


        shop2Loading.SetActive(false);
        servePanel.SetActive(true);
        for (int i = 0; i < servingItems.Length; i++)
        {

            servingItems[i].SetActive(false);
        }
        print("current item is:" + currentItem);
        servingItems[currentItem].SetActive(true);
    }
    public void Home()
    {
        FindObjectOfType<AudioManager>().Play(Constants.BUTTON_SOUND);


        serveLoading.SetActive(true);
        StartCoroutine(asyncHomeAd());
    }
    IEnumerator asyncHomeAd()
    {
        yield return new WaitForSecondsRealtime(2.0f);
        if (MyAds.Instance != null && Application.internetReachability != NetworkReachability.NotReachable)
        {
            if (MyAds.Instance.IsUnityInterstitalAvailable())
            {
                MyAds.Instance.UnityInterstitial();
            }
            else if (MyAds.Instance.IsAdmobInterstitalAvailable())
            {
                MyAds.Instance.AdmobInterstitial();

            }

        }
        // Restores what Start set up: every shop child hidden, the level canvas shown and all four
        // overlays off. The music is not restarted.
        servePanel.SetActive(false);
        for (int i = 0; i < shop1Canvas.transform.childCount; i++)
        {
            shop1Canvas.transform.GetChild(i).gameObject.SetActive(false);

        }
        for (int i = 0; i < shop2Canvas.transform.childCount; i++)
        {
            shop2Canvas.transform.GetChild(i).gameObject.SetActive(false);

        }
      
        levelCanvas.SetActive(true);

        LevelLoading.SetActive(false);
        shop2Loading.SetActive(false);
        shop1Loading.SetActive(false);
        serveLoading.SetActive(false);

    }
}
